// Stand-in for the Office host: Microsoft.Office.Core._CommandBarComboBoxEvents_ChangeEventHandler of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Handler of CommandBarComboBox.Change.
	/// </summary>
	public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);
}
