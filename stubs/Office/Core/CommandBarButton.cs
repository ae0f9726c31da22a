// Stand-in for the Office host: Microsoft.Office.Core.CommandBarButton of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// A button on a command bar.
	/// </summary>
	public interface CommandBarButton : CommandBarControl
	{
		/// <summary>How the button shows itself.</summary>
		MsoButtonStyle Style { get; set; }

		/// <summary>
		/// The button's image. Office takes an IPictureDisp here, which cannot be made under Mono:
		/// the stand-in keeps the System.Drawing.Image it is handed.
		/// </summary>
		object Picture { get; set; }

		/// <summary>Raised when the button is clicked (Execute).</summary>
		event _CommandBarButtonEvents_ClickEventHandler Click;
	}
}
