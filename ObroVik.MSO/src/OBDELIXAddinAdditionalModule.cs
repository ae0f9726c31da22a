using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	/// <summary>
	/// A base class that contains a COM add-in's command bar definitions.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("987EF6B9-91B0-4717-B6D8-5EE5AC658FD1")]
	[ToolboxItemAttribute(false), DesignerAttribute(typeof(AddinContainerDesigner), typeof(IRootDesigner))]
	public class OBDELIXAddinAdditionalModule : System.ComponentModel.Component
	{
		private IContainer obdelixComponents;
		private SortedList cmdByName;
		private SortedList cmdByIndex;
		
		private bool disposed = false;
				private string description = "";
				private string moduleName = "";

		#region Constructor
		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		public OBDELIXAddinAdditionalModule()
		{
			InitializeComponent();
		}

		~OBDELIXAddinAdditionalModule()
		{
			Dispose(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Both lookups are cleared only once, on the first disposing call.
			if( disposing && !disposed)
			{
				disposed = true;
				if (cmdByIndex != null)
					cmdByIndex.Clear();
				if (cmdByName != null)
					cmdByName.Clear();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			obdelixComponents = GetContainer ();
			
			cmdByName = new SortedList ();
			cmdByIndex = new SortedList ();
		}
		#endregion

		#region Container utilities
		internal void InitializeComponents ()
		{
			// Both lookups are rebuilt from scratch, so entries from an earlier call are dropped.
			obdelixComponents = GetContainer ();
			
			cmdByName = new SortedList ();
			cmdByIndex = new SortedList ();
			
			System.ComponentModel.IComponent comp;
			// When GetContainer returns null, as the base implementation does, both lookups stay
			// empty.
			if (obdelixComponents != null)
			for (int i=0; i < obdelixComponents.Components.Count; i++) 
			{
				comp = obdelixComponents.Components[i];
				if (comp is OBDELIXCommandBar) 
				{
					// The key is the count before insertion, so keys run 0..n-1 in container
					// order. For example, bars at container positions 1 and 3 get keys 0 and 1.
					cmdByIndex[cmdByIndex.Count] = comp;
					// If two bars share a CommandBarName, the later one overwrites the earlier one
					// in cmdByName, while both stay in cmdByIndex. A null name makes SortedList
					// throw ArgumentNullException.
					cmdByName[(comp as OBDELIXCommandBar).CommandBarName] = comp;
				}
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the description of the add-in module.
		/// See also: <see cref='ObroVik.MSO.OBDELIXAddinAdditionalModule.ModuleName'>ObroVik.MSO.OBDELIXAddinAdditionalModule.ModuleName</see> property.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(""), 
		DescriptionAttribute("An add-in module description."), Browsable(true)]
		public string Description 
		{
			get 
			{
				return description;
			}
			set 
			{
				description = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the add-in module.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), DefaultValue(""), 
		DescriptionAttribute("An add-in module name."), Browsable(true)]
		public string ModuleName 
		{
			get 
			{
				return moduleName;
			}
			set 
			{
				moduleName = value;
			}
		}
		#endregion
		 
		#region Overridable methods
		/// <summary>
		/// Specifies the components' container. Do not call this method. It is overridden by an ObroVik Add-in Module wizard.
		/// </summary>
		/// <returns>A container with components.</returns>
		public virtual IContainer GetContainer()
		{
			return null;
		}
		#endregion

		#region Properties and methods hidden from the IntelliSense
		/// <summary>
		/// Specifies how many objects are stored in a component's container. Refers to <see cref="ObroVik.MSO.OBDELIXCommandBar"/> objects only.
		/// </summary>
		/// <value>Read-Only. Returns an Integer that contains the number of <see cref="ObroVik.MSO.OBDELIXCommandBar"/>s in a component's container.</value>
		[Browsable(false)]
		public int CommandBarsCount
		{
			// The count comes from cmdByIndex, which may be larger than cmdByName when names
			// repeat.
			get {return cmdByIndex.Count;}
		}

		/// <summary>
		/// Specifies a command bar by its index in a component's container. Internal code use only.
		/// </summary>
		/// <param name="index">An index of an object in a container.</param>
		/// <returns>A reference to the <see cref="ObroVik.MSO.OBDELIXCommandBar"/> object.</returns>
		public OBDELIXCommandBar CommandBars(int index)
		{
			// This returns null when there is no container or when index is outside
			// 0..CommandBarsCount-1.
			if (obdelixComponents != null && index >= 0 && index < cmdByIndex.Count)
				return cmdByIndex[index] as OBDELIXCommandBar;
			else
				return null;
		}

		/// <summary>
		/// Retrieves the index of a command bar by the command bar's caption.
		/// </summary>
		/// <param name="commandBarName">A caption of an object.</param>
		/// <returns>Returns an index of a command bar / -1 if no object is found.</returns>
		public int CommandBarIndexByName(string commandBarName)
		{
			// An empty name returns -1. An unknown name yields null, which CommandBarIndexOf turns
			// into -1. A null name passes this check and makes the SortedList indexer throw.
			if (obdelixComponents != null && commandBarName != string.Empty)
				return CommandBarIndexOf(cmdByName[commandBarName] as OBDELIXCommandBar);
			else		
				return -1;
		}

		/// <summary>
		/// Retrieves a command bar by the command bar's name.
		/// </summary>
		/// <param name="commandBarName">A name of an object.</param>
		/// <returns>Returns the instance of <see cref="ObroVik.MSO.OBDELIXCommandBar"/> class if successful/null otherwise.</returns>
		public OBDELIXCommandBar CommandBarByName(string commandBarName)
		{
			// An empty or unknown name returns null. A null name throws from the SortedList
			// indexer.
			if (obdelixComponents != null && commandBarName != string.Empty)
				return cmdByName[commandBarName] as OBDELIXCommandBar;
			else
				return null;
		}

		/// <summary>
		/// Retrieves the index of a command bar in a container.
		/// </summary>
		/// <param name="commandBar">An instance of a command bar.</param>
		/// <returns>Returns the index if successful/-1 otherwise.</returns>
		public int CommandBarIndexOf(OBDELIXCommandBar commandBar)
		{
			if (obdelixComponents != null && commandBar != null)
			{
				for (int i = 0; i < cmdByIndex.Count; i++)
				{
					// This is a linear scan using Equals, so the cost grows with the number of
					// command bars.
					if (cmdByIndex[i].Equals(commandBar))
						return i;
				}
			}
			return -1;
		}
		#endregion
	}
}
