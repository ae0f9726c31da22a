// Stand-in for the Office host: Microsoft.Office.Core.MsoBarPosition of office.dll (values as in Office).

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Where a command bar is docked, or whether it floats, pops up or is the menu bar.
	/// </summary>
	public enum MsoBarPosition
	{
		msoBarLeft = 0,
		msoBarTop = 1,
		msoBarRight = 2,
		msoBarBottom = 3,
		msoBarFloating = 4,
		msoBarPopup = 5,
		msoBarMenuBar = 6
	}
}
