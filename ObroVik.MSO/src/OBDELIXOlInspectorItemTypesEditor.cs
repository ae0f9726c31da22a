using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// This is a drop-down checkbox list for OBDELIXOlInspectorItemTypes flags, one checkbox per item
	/// type, as OBDELIXOlExplorerItemTypesEditor is for the explorer item types. The checkboxes are
	/// the enum's flags in declaration order, named without their "ol" prefix ("Recipient",
	/// "Appointment", "MeetingRequest", ...).
	/// </summary>
	internal class OBDELIXOlInspectorItemTypesEditor : UITypeEditor
	{
		#region Fields (2) 

		private CheckedListBox listBox = null;
		// The flag of each checkbox, at the checkbox's index.
		private List<OBDELIXOlInspectorItemTypes> flags = new List<OBDELIXOlInspectorItemTypes>();

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Creates the list once; it is reused for every drop-down.
		/// </summary>
		public OBDELIXOlInspectorItemTypesEditor()
		{
			this.listBox = new CheckedListBox();
			this.listBox.BorderStyle = BorderStyle.None;

			//adds all the items to windows check box
			this.listBox.BeginUpdate();
			foreach (FieldInfo field in typeof(OBDELIXOlInspectorItemTypes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				OBDELIXOlInspectorItemTypes flag = (OBDELIXOlInspectorItemTypes)field.GetValue(null);
				// A member without bits is no item type, so it gets no checkbox.
				if (flag != 0)
				{
					this.flags.Add(flag);
					this.listBox.Items.Add(field.Name.Substring(2));
				}
			}
			this.listBox.EndUpdate();
			// The height is set to 300 so that the seventeen item types can show.
			this.listBox.Height = 300;
		}

		#endregion Constructors 

		#region Methods (2) 

		// Public Methods (2) 

		/// <summary>
		/// Checks the item types set in the value, drops the list down and returns the item types
		/// checked when it closes.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				try
				{
					IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

					if (edSvc != null)
					{
						OBDELIXOlInspectorItemTypes items = (OBDELIXOlInspectorItemTypes)value;
						for (int i = 0; i < this.flags.Count; i++)
							this.listBox.SetItemCheckState(i, (items & this.flags[i]) == this.flags[i] ? CheckState.Checked : CheckState.Unchecked);
						edSvc.DropDownControl(this.listBox);

						// The result holds only the checked item types.
						items = 0;
						for (int i = 0; i < this.flags.Count; i++)
							if (this.listBox.GetItemCheckState(i) == CheckState.Checked)
								items |= this.flags[i];
						value = items;
					}
				}
				catch (Exception ex)
				{
					// Errors are shown in a message box, and the value is returned as it stands.
					MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return value;
		}

		/// <summary>
		/// The drop-down is offered only when there is an instance to edit.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle(context);
		}

		#endregion Methods 
	}
}
