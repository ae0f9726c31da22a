/*
 * Design-time support for OBDELIXCommandBarPopup, restricted to designers rooted in an
 * OBDELIXAddinModule or OBDELIXAddinAdditionalModule. AssociatedComponents flattens the popup's
 * control tree, including controls inside nested popups, into one list that the design environment
 * treats together with the popup. ComponentPropertyChanged increments the popup's UpdateCounter
 * for its own changes, except changes reported for its Controls member. Dispose detaches the
 * handler added in Initialize.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Collections;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the design-time behavior of <see cref="OBDELIXCommandBarPopup"/> component.
	/// </summary>
	internal class OBDELIXCommandBarPopupDesigner : ComponentDesigner
	{
		#region Fields (2) 
    
		private OBDELIXCommandBarPopup commandBarPopup = null;
		private IComponentChangeService iComponentChangeService = null;
    
		#endregion Fields 
    
		#region Constructors (1) 

		public OBDELIXCommandBarPopupDesigner(){}

		#endregion Constructors 

		#region Methods (5) 

		// Private Methods (1) 

    
		private void AddControls(OBDELIXCommandBarPopupControlCollection controls, ArrayList components)
		{
			// This is a depth-first walk: each control is added before its children, and recursion
			// only enters popups that have at least one control.
			foreach (OBDELIXCommandBarControl control in controls)
			{
				components.Add(control);
				if (control is OBDELIXCommandBarPopup && (control as OBDELIXCommandBarPopup).Controls.Count > 0)
					this.AddControls((control as OBDELIXCommandBarPopup).Controls, components);
			}
		}

		// Public Methods (4) 

		public override ICollection AssociatedComponents 
		{
			get 
			{
				// The capacity covers only the top level, and the list grows as nested controls
				// are appended. For example, controls [A, P(B, C), D] yield A, P, B, C, D.
				ArrayList components = new ArrayList(this.commandBarPopup.Controls.Count);
				foreach (OBDELIXCommandBarControl control in this.commandBarPopup.Controls)
				{
					components.Add(control);
					if (control is OBDELIXCommandBarPopup && (control as OBDELIXCommandBarPopup).Controls.Count > 0)
						this.AddControls((control as OBDELIXCommandBarPopup).Controls, components);
				}
				return components;
			}
		}

		public override void Initialize(IComponent component)
		{
			// The base call binds the component that GetService and AssociatedComponents rely on.
			base.Initialize(component);
			IDesignerHost designer = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			this.commandBarPopup = component as OBDELIXCommandBarPopup;
			if (!((designer.RootComponent is OBDELIXAddinModule) || (designer.RootComponent is OBDELIXAddinAdditionalModule)))
				throw new Exception("It isn't possible to place the OBDELIXCommandBarPopup component here!");

			//Connect handlers
			this.iComponentChangeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			if (this.iComponentChangeService != null)
				this.iComponentChangeService.ComponentChanged += new ComponentChangedEventHandler(this.ComponentPropertyChanged);
		}

		public void ComponentPropertyChanged(object sender, ComponentChangedEventArgs e)
		{
			// Changes to this popup are counted unless the reported member is named Controls, as
			// judged by Globals.CompareOBDELIXStrings. A change with a null Member, which names no
			// specific member, is still counted.
			if ((this.commandBarPopup == e.Component) && (e.Member == null || !Globals.CompareOBDELIXStrings(e.Member.Name, "Controls")))
				this.commandBarPopup.UpdateCounter++;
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
