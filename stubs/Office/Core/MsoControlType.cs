// Stand-in for the Office host: Microsoft.Office.Core.MsoControlType of office.dll (values as in Office).

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Kind of a command bar control (argument of CommandBarControls.Add and FindControl).
	/// </summary>
	public enum MsoControlType
	{
		msoControlCustom = 0,
		msoControlButton = 1,
		msoControlEdit = 2,
		msoControlDropdown = 3,
		msoControlComboBox = 4,
		msoControlPopup = 10
	}
}
