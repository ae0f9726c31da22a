// Stand-in for the Office host: Microsoft.Office.Core.MsoButtonStyle of office.dll (values as in Office).

namespace Microsoft.Office.Core
{
	/// <summary>
	/// How a command bar button shows itself: icon, caption or both.
	/// </summary>
	public enum MsoButtonStyle
	{
		msoButtonAutomatic = 0,
		msoButtonIcon = 1,
		msoButtonCaption = 2,
		msoButtonIconAndCaption = 3
	}
}
