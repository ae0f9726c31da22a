/*
 * Design-time support for OBDELIXCommandBarButton. It may only be placed on a designer whose root
 * is an OBDELIXAddinModule or OBDELIXAddinAdditionalModule, and Initialize throws otherwise. After
 * that check it hooks ComponentChanged and ComponentRemoved on the change service and counts
 * changes to its own button in UpdateCounter. Dispose unhooks both handlers from the service saved
 * in the field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXCommandBarButton"/> component.
	/// </summary>
	internal class OBDELIXCommandBarButtonDesigner : ComponentDesigner
	{
		#region Fields (2) 
    
		private OBDELIXCommandBarButton commandBarButton = null;
		private IComponentChangeService iComponentChangeService = null;

		#endregion Fields 

		#region Constructors (1) 
    
		public OBDELIXCommandBarButtonDesigner(){}

		#endregion Constructors 
    
		#region Methods (4) 

		// Public Methods (3) 
    
		public override void Initialize(IComponent component)
		{
			// The base call comes first because GetService depends on the component it binds.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBarButton = component as OBDELIXCommandBarButton;
			// Any root other than the two add-in module types makes Initialize throw, which
			// rejects the placement.
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXCommandBarButton component here!");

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
			// Changes to other components pass through this handler too, and only the designed
			// button is counted. For example, editing three of its properties in turn raises
			// UpdateCounter by three.
			if (this.commandBarButton == e.Component)
				this.commandBarButton.UpdateCounter++;
		}

		// Protected Methods (1) 

		protected override void Dispose(bool disposing) 
		{
			// This guard mirrors the null check in Initialize, so nothing is removed when nothing
			// was added.
			if (this.iComponentChangeService != null)
			{
				this.iComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(this.ComponentPropertyChanged);
				this.iComponentChangeService.ComponentRemoved -= new ComponentEventHandler(this.ComponentRemoved);
			}
			//Disconnect handles
			base.Dispose(disposing);
		}

		#endregion Methods  
	}
}
