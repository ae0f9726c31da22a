using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// A class that represents an additional module embedded into the main add-in module.
	/// </summary>
	[DesignTimeVisibleAttribute(false), ToolboxItemAttribute(false), ComVisible(false)]
	public sealed class OBDELIXAddinAdditionalModuleItem : System.ComponentModel.Component
	{
		private bool disposed = false;
		private OBDELIXAddinAdditionalModuleCollection collection = null;
		private string moduleProgId = "";
		private bool enabled = true;
		private OBDELIXAddinAdditionalModule module = null;

		/// <summary>
		/// Creates an instance and adds it to the specified container.  
		/// </summary>
		/// <param name="container">The container of this component.</param>
		public OBDELIXAddinAdditionalModuleItem(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Creates an instance.  
		/// </summary>
		public OBDELIXAddinAdditionalModuleItem()
		{
			InitializeComponent();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && !disposed )
			{
				disposed = true;
				// The item removes itself from its collection and disposes the module it holds, so
				// the item owns that module's lifetime.
				if (collection != null)
					collection.Remove(this);
				if (module != null)
					module.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Component Designer generated code
		private void InitializeComponent()
		{
		}
		#endregion Component Designer generated code

		#region Properties
		/// <summary>
		/// Specifies the additional module ProgID. Use this property to set or obtain the additional module's ProgID.
		/// </summary>
		[DescriptionAttribute("Gets a ProgID of an additional module."), DefaultValue(""), Browsable(true)]
		public string ModuleProgID 
		{
			get 
			{
				return moduleProgId;
			}
			set 
			{
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null)
					moduleProgId = string.Empty;
				else
					moduleProgId = value;
			}
		}

		/// <summary>
		/// Specifies wether the add-in module is used. Use this property to turn the module on and off.
		/// </summary>
		[DescriptionAttribute("Gets or sets whether a module is used."), DefaultValue(true), Browsable(true)]
		public bool Enabled 
		{
			get 
			{
				return enabled;
			}
			set 
			{
				enabled = value;
			}
		}
		#endregion

		#region Properties that hidden from the Object Browser and IntelliSense
		/// <summary>
		/// Specifies the additional module's extensibility object. Normally, it is an instance of a <see cref="ObroVik.MSO.OBDELIXAddinAdditionalModule"/> inherited class.
		/// Internal code use only.
		/// </summary>
		[Browsable(false)]
		public OBDELIXAddinAdditionalModule Module
		{
			get {return module;}
		}

		/// <summary>
		/// This replaces the held module without disposing the previous one.
		/// </summary>
		internal void SetModule(OBDELIXAddinAdditionalModule module)
		{
			this.module = module;
		}

		/// <summary>
		/// Specifies an instance of a collection that contains the additional module items.
		/// Internal code use only.
		/// </summary>
		[Browsable(false)]
		public OBDELIXAddinAdditionalModuleCollection Collection
		{
			get {return collection;}
		}

		/// <summary>
		/// This only records the collection; it does not add the item to it.
		/// </summary>
		internal void SetCollection(OBDELIXAddinAdditionalModuleCollection collection)
		{
			this.collection = collection;
		}
		#endregion
	}
}
