/*
 * Design-time support for OBDELIXCommandBarAdvancedControl, limited to designers rooted in an
 * OBDELIXAddinModule or OBDELIXAddinAdditionalModule. Initialize rejects any other root with an
 * exception, then subscribes to the change service's ComponentChanged and ComponentRemoved events.
 * Dispose removes both handlers from the same stored service. Each change reported for this
 * designer's own component increments its UpdateCounter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXCommandBarAdvancedControl"/> component.
	/// </summary>
	internal class OBDELIXCommandBarAdvancedControlDesigner : ComponentDesigner
	{
		#region Fields (2) 
    
		private OBDELIXCommandBarAdvancedControl commandBarControl = null;
		private IComponentChangeService iComponentChangeService = null;
    
		#endregion Fields 

		#region Constructors (1) 

		public OBDELIXCommandBarAdvancedControlDesigner(){}
    
		#endregion Constructors 

		#region Methods (4) 

		// Public Methods (3) 

		public override void Initialize(IComponent component)
		{
			// Runs before GetService, which resolves services through the component the base call
			// binds.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBarControl = component as OBDELIXCommandBarAdvancedControl;
			// Placement is allowed only under the two add-in module roots. Any other root aborts
			// initialization with an exception.
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXCommandBarAdvancedControl component here!");
			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
			{
				this.iComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentPropertyChanged);
				this.iComponentChangeService.ComponentRemoved += new ComponentEventHandler(this.ComponentRemoved);
			}
		}

		public void ComponentRemoved(object sender, ComponentEventArgs e)
		{
		}
			
		public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e)
		{
			// ComponentChanged fires for every component in the designer, so the reference check
			// keeps other components from affecting this counter. For example, two property edits
			// on this control raise UpdateCounter by two.
			if (this.commandBarControl == e.Component)
				this.commandBarControl.UpdateCounter++;
		}

		// Protected Methods (1) 

		protected override void Dispose(bool disposing) 
		{
			if (this.iComponentChangeService != null)
			{
				// Both handlers are removed only when the service was found, which matches the
				// condition under which they were added.
				this.iComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(this.ComponentPropertyChanged);
				this.iComponentChangeService.ComponentRemoved -= new ComponentEventHandler(this.ComponentRemoved);
			}
			//Disconnect handles
			base.Dispose(disposing);
		}

		#endregion Methods  
	}
}
