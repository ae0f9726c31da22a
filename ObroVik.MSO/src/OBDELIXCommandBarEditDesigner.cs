/*
 * Design-time support for OBDELIXCommandBarEdit. Initialize only allows it on designers rooted in
 * an OBDELIXAddinModule or OBDELIXAddinAdditionalModule and throws otherwise. It then listens to
 * ComponentChanged and increments the edit's UpdateCounter whenever the change service reports a
 * change to that component. Dispose removes the listener.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXCommandBarEdit"/> component.
	/// </summary>
	internal class OBDELIXCommandBarEditDesigner : ComponentDesigner
	{
		#region Fields (2) 
    
		private OBDELIXCommandBarEdit commandBarEdit = null;
		private IComponentChangeService iComponentChangeService = null;

		#endregion Fields 

		#region Constructors (1) 

		public OBDELIXCommandBarEditDesigner(){}

		#endregion Constructors 

		#region Methods (4) 

		// Public Methods (3) 

		public override void Initialize(IComponent component)
		{
			// Runs first so that GetService can reach the design host through the bound component.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBarEdit = component as OBDELIXCommandBarEdit;
			// Rejects any root other than the two add-in module types by throwing.
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXCommandBarEdit component here!");

			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentPropertyChanged);
		}

		public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e)
		{
			// Changes to unrelated components are skipped by comparing references. For example,
			// two edits to this control raise UpdateCounter by two.
			if (this.commandBarEdit == e.Component)
				this.commandBarEdit.UpdateCounter++;
		}

		// Protected Methods (1) 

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
