using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarEdit
	/// <summary>
	/// An edit box of an add-in's command bar or popup, and the base of the combo box and the
	/// drop-down list (the host shows all three as a CommandBarComboBox). The user's entry raises
	/// Change.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarEditDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarEdit), "CommandBarEdit.bmp")]
	public class OBDELIXCommandBarEdit : OBDELIXCommandBarControl
	{
		#region Fields
		private string text = "";
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the user changes the text of the control in the host.
		/// </summary>
		[Description("Occurs when the user changes the text of the control.")]
		public event OBDELIXAction_EventHandler Change;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the control and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarEdit(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Creates the control.
		/// </summary>
		public OBDELIXCommandBarEdit()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The text of the control: while it is bound, the text in the host control (the user's
		/// entry).
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The text of the control.")]
		public string Text
		{
			get { return IsConnected ? (ControlObj as Office.CommandBarComboBox).Text : text; }
			set
			{
				text = value;
				if (IsConnected)
					PutText(value);
			}
		}

		/// <summary>
		/// An edit box.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlEdit; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Adds the text (when one is set) to what the base puts on.
		/// </summary>
		internal override void UpdateProperties()
		{
			base.UpdateProperties();
			if (text != string.Empty)
				PutText(text);
		}

		/// <summary>
		/// Puts a text into the host control. Change is the user's entry: the text the add-in puts in
		/// is not reported as one, so the control is unhooked meanwhile.
		/// </summary>
		private void PutText(string value)
		{
			Office.CommandBarComboBox comboBox = ControlObj as Office.CommandBarComboBox;
			Unhook(comboBox);
			comboBox.Text = value;
			Hook(comboBox);
		}

		internal override void Hook(Office.CommandBarControl controlObj)
		{
			(controlObj as Office.CommandBarComboBox).Change += new Office._CommandBarComboBoxEvents_ChangeEventHandler(OnChange);
		}

		internal override void Unhook(Office.CommandBarControl controlObj)
		{
			(controlObj as Office.CommandBarComboBox).Change -= new Office._CommandBarComboBoxEvents_ChangeEventHandler(OnChange);
		}

		/// <summary>
		/// The host's Change: raises Change. An exception of a handler is reported through the
		/// module's DoError and does not reach the host.
		/// </summary>
		private void OnChange(Office.CommandBarComboBox comboBox)
		{
			if (Change != null)
			{
				try
				{
					Change(this);
				}
				catch (Exception ex)
				{
					AddinModule.DoError(ex);
				}
			}
			Globals.ReleaseComObject(comboBox);
		}
		#endregion
	}
	#endregion
}
