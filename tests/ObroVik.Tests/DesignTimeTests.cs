/*
 * Checks the design-time support of the add-in components. The type converter of a flags property
 * turns a flag combination into its comma-separated names and back. The UI type editor of an
 * inspector bar's ItemTypes shows a checked list through the editor service it gets from its
 * context. The nested Designer acts as both context and editor service, so the editor finds the
 * drop-down service through GetService, and the test can tick an item while the list is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ObroVik.MSO;
using Xunit;

namespace ObroVik.Tests
{
	public class DesignTimeTests
	{
		[Fact]
		public void FlagsPropertiesShowTheNamesOfTheirSetFlags()
		{
			PropertyDescriptorCollection module = TypeDescriptor.GetProperties(typeof(OBDELIXAddinModule));
			TypeConverter hosts = module["SupportedApps"].Converter;
			// The names come out with Excel before Word even though the flags are combined the
			// other way round, and that string parses back to the same value.
			Assert.Equal("ohaExcel, ohaWord", hosts.ConvertToString(OBDELIXOfficeHostApp.ohaWord | OBDELIXOfficeHostApp.ohaExcel));
			Assert.Equal(OBDELIXOfficeHostApp.ohaWord | OBDELIXOfficeHostApp.ohaExcel, hosts.ConvertFromString("ohaExcel, ohaWord"));
		}

		[Fact]
		public void InspectorItemTypesAreEditedInTheDropDownCheckList()
		{
			OBDELIXOlInspectorCommandBar bar = new OBDELIXOlInspectorCommandBar();
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(bar)["ItemTypes"].GetEditor(typeof(UITypeEditor));
			// The same Designer serves as the editor's context, its service provider and, through
			// GetService, its drop-down service.
			Designer designer = new Designer(bar);

			// Only Task is ticked during the drop-down, so the olMail in the expected result has
			// to come from the bar's starting ItemTypes, passed in here.
			object edited = editor.EditValue(designer, designer, bar.ItemTypes);

			Assert.Equal(OBDELIXOlInspectorItemTypes.olMail | OBDELIXOlInspectorItemTypes.olTask, edited);
		}

		/// <summary>
		/// Stands in for the designer: the context of the edited component, its service provider and its
		/// drop-down service, where the user checks "Task" in the list.
		/// </summary>
		private class Designer : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private readonly object instance;

			public Designer(object instance) { this.instance = instance; }

			public object Instance { get { return this.instance; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			/// <summary>
			/// Only the drop-down service is offered; any other service request gets null.
			/// </summary>
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }

			public void DropDownControl(Control control)
			{
				CheckedListBox list = (CheckedListBox)control;
				// Runs while the editor's list is shown. IndexOf gives -1 if no item has the text
				// Task, and SetItemChecked then throws instead of ticking.
				list.SetItemChecked(list.Items.IndexOf("Task"), true);
			}
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
		}
	}
}
