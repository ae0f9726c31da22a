using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of the command bars (<see cref="OBDELIXOlExplorerCommandBar"/>,
	/// <see cref="OBDELIXOlInspectorCommandBar"/>) as OBDELIXCommandBarPopupDesigner does for a popup:
	/// the bar's controls go with it, and its property edits raise its UpdateCounter.
	/// </summary>
	internal class OBDELIXCommandBarDesigner : ComponentDesigner
	{
		#region Fields (2) 

		private OBDELIXCommandBar commandBar = null;
		private IComponentChangeService iComponentChangeService = null;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Created by the designer host.
		/// </summary>
		public OBDELIXCommandBarDesigner(){}

		#endregion Constructors 

		#region Methods (5) 

		// Private Methods (1) 

		/// <summary>
		/// Adds the controls of a bar or popup to the list, each popup directly followed by its
		/// own controls.
		/// </summary>
		private void AddControls(OBDELIXBaseControlCollection controls, ArrayList components)
		{
			foreach (OBDELIXCommandBarControl control in controls)
			{
				components.Add(control);
				if (control is OBDELIXCommandBarPopup)
					this.AddControls((control as OBDELIXCommandBarPopup).Controls, components);
			}
		}

		// Public Methods (3) 

		/// <summary>
		/// The bar's controls, nested popups' controls included, so that copying or deleting the
		/// bar takes them along.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList components = new ArrayList();
				this.AddControls(this.commandBar.Controls, components);
				return components;
			}
		}

		/// <summary>
		/// Command bars may only be placed on add-in modules. Any other root throws.
		/// </summary>
		public override void Initialize(IComponent component)
		{
			// The base call must come first so that GetService can reach the host.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBar = component as OBDELIXCommandBar;
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the " + component.GetType().Name + " component here!");

			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentPropertyChanged);
		}

		/// <summary>
		/// Only changes to this bar raise its UpdateCounter. As for a popup, changes of the Controls
		/// member are not counted.
		/// </summary>
		public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e)
		{
			if ((this.commandBar == e.Component) && (e.Member == null || !Globals.CompareOBDELIXStrings(e.Member.Name, "Controls")))
				this.commandBar.UpdateCounter++;
		}

		// Protected Methods (1) 

		/// <summary>
		/// Unhooks the handler so the shared service no longer references this designer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(this.ComponentPropertyChanged);
			//Disconnect handles
			base.Dispose(disposing);
		}

		#endregion Methods 
	}
}
