/*
 * Design-time support for OBDELIXCommandBarDropDownList. Initialize throws unless the designer's
 * root is an OBDELIXAddinModule or OBDELIXAddinAdditionalModule. Otherwise it subscribes to
 * ComponentChanged, and each change reported for its own drop-down list increments that list's
 * UpdateCounter. Dispose detaches the handler from the same stored service.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXCommandBarDropDownList"/> component.
	/// </summary>
	internal class OBDELIXCommandBarDropDownListDesigner : ComponentDesigner
	{
		#region Fields (2) 
    
		private OBDELIXCommandBarDropDownList commandBarDropDownList = null;
		private IComponentChangeService iComponentChangeService = null;

		#endregion Fields 

		#region Constructors (1) 

		public OBDELIXCommandBarDropDownListDesigner(){}
  
		#endregion Constructors 

		#region Methods (4) 

		// Public Methods (3) 

		public override void Initialize(IComponent component)
		{
			// Needed before GetService, which resolves services through the component the base
			// call binds.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBarDropDownList = component as OBDELIXCommandBarDropDownList;
			// Only the two add-in module root types are accepted, and any other root throws here.
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXCommandBarDropDownList component here!");

			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentPropertyChanged);
		}

		public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e)
		{
			// The handler receives changes for every component on the surface, and the reference
			// test limits counting to this list. For example, one edit adds one.
			if (this.commandBarDropDownList == e.Component)
				this.commandBarDropDownList.UpdateCounter++;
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
