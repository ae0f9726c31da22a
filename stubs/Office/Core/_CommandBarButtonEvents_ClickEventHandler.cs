// Stand-in for the Office host: Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Handler of CommandBarButton.Click; setting CancelDefault stops the host's own action of a built-in button.
	/// </summary>
	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
}
