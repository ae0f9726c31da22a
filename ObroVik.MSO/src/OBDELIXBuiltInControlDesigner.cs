/*
 * Design-time support for OBDELIXBuiltInControl. Initialize refuses any design surface whose root
 * is not an OBDELIXAddinModule or OBDELIXAddinAdditionalModule, then listens for component
 * removals through the change service. When the command bar the control points to is deleted, the
 * control's CommandBar is cleared. The handler is attached in Initialize and detached in Dispose
 * through the same stored service.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXBuiltInControl"/> component.
	/// </summary>
	internal class OBDELIXBuiltInControlDesigner : ComponentDesigner
	{
		#region Fields (2) 

		/// <summary>
		/// Assigned in Initialize by an as-cast, so it is null if the designed component is not an
		/// OBDELIXBuiltInControl.
		/// </summary>
		private OBDELIXBuiltInControl control = null;
		private IComponentChangeService iComponentChangeService = null;

		#endregion Fields 

		#region Constructors (1) 

		public OBDELIXBuiltInControlDesigner(){}

		#endregion Constructors 
    
		#region Methods (4) 

		// Public Methods (3) 
    
		public override void Initialize(IComponent component)
		{
			// The base call must run first: it binds the component, and the GetService calls below
			// resolve services through it.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.control = component as OBDELIXBuiltInControl;
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXBuiltInControl component here!");

			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentRemoved += new ComponentEventHandler(this.ComponentRemoved);
		}

		public void ComponentRemoved(object sender, ComponentEventArgs e)
		{
			// The service reports every removal in the designer. Only a removed OBDELIXCommandBar
			// that is the very instance this control references clears CommandBar, so the control
			// is not left pointing at a deleted command bar. Any other removal is ignored.
			if (e.Component is OBDELIXCommandBar && this.control.CommandBar == e.Component )
				this.control.CommandBar = null;
		}
			
		// Protected Methods (1) 

		protected override void Dispose(bool disposing) 
		{
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentRemoved -= new ComponentEventHandler(this.ComponentRemoved);
			//Disconnect handles
			base.Dispose(disposing);
		}

		#endregion Methods  
	}
}
