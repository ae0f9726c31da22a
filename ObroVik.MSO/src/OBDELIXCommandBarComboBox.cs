using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarComboBox
	/// <summary>
	/// A combo box of an add-in's command bar or popup: an edit box with a list of items. The user's
	/// entry or choice raises Change.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarComboBoxDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarComboBox), "CommandBarComboBox.bmp")]
	public class OBDELIXCommandBarComboBox : OBDELIXCommandBarEdit
	{
		#region Fields
		private string[] items = new string[0];
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the combo box and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarComboBox(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Creates the combo box.
		/// </summary>
		public OBDELIXCommandBarComboBox()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The items of the list.
		/// </summary>
		[Browsable(true)]
		[Description("The items of the list.")]
		public string[] Items
		{
			get { return items; }
			set { items = value; }
		}

		/// <summary>
		/// A combo box.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlComboBox; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Fills the host control's list with the items (when there are any: a built-in control keeps
		/// its own), before the base puts the text on.
		/// </summary>
		internal override void UpdateProperties()
		{
			if (items.Length > 0)
			{
				Office.CommandBarComboBox comboBox = ControlObj as Office.CommandBarComboBox;
				comboBox.Clear();
				foreach (string item in items)
					comboBox.AddItem(item, Type.Missing);
			}
			base.UpdateProperties();
		}
		#endregion
	}
	#endregion
}
