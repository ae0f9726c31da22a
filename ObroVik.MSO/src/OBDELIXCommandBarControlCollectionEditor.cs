/*
 * Collection editor for command bar controls. It offers seven control types for new items and
 * restyles the standard editor form. CreateNewItemTypes hands back the array built in the
 * constructor, and CreateCollectionForm adjusts the base form before returning it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

#pragma warning disable 1591

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides the user interface for editing collections of <see cref="OBDELIXCommandBarControl"/> components.
	/// </summary>
	internal class OBDELIXCommandBarControlCollectionEditor : CollectionEditor
	{
		#region Fields  (1) 

		private Type[] types = null;
    
		#endregion Fields 

		#region Constructors (1) 
    
		public OBDELIXCommandBarControlCollectionEditor(Type type) : base(type)
		{
			// Each type listed here can be chosen when a new item is added, instead of only the
			// collection's own item type.
			this.types = new Type[] {typeof(OBDELIXCommandBarButton), typeof(OBDELIXCommandBarComboBox),
										typeof(OBDELIXCommandBarEdit), typeof(OBDELIXCommandBarPopup),
										typeof(OBDELIXCommandBarDropDownList), typeof(OBDELIXCommandBarControl),
										typeof(OBDELIXCommandBarAdvancedControl)};
		}

		#endregion Constructors 
    
		#region Methods (3) 

		// Protected Methods (3) 

		protected override Type[] CreateNewItemTypes()
		{
			return this.types;
		}

		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm editorForm = base.CreateCollectionForm();
			Form form = editorForm;
			form.Text = "OBDELIXCommandBarControl Collection Editor";

			// Only the form's direct child controls are visited and matched by name. Names not
			// listed here, and controls nested deeper, are left unchanged.
			foreach (Control ctrl in form.Controls)
				switch(ctrl.Name)
				{
					case "helpButton":
						ctrl.Visible = false;
						break;
					case "cancelButton":
						ctrl.Visible = false;
						break;
					// With Cancel hidden, OK is relabelled Close and shifted 130 pixels to the
					// right.
					case "okButton":
						ctrl.Text = "Close";
						ctrl.Left += 130;
						break;
					case "membersLabel":
						ctrl.Text = "Controls";
						break;
				}
			form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			return editorForm;
		}

		#endregion Methods 
	}
}
