// Stand-in for the Office host: Microsoft.Office.Core.CommandBarPopup of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// A popup (submenu) control; its controls live on its own bar.
	/// </summary>
	public interface CommandBarPopup : CommandBarControl
	{
		/// <summary>The popup's bar.</summary>
		CommandBar CommandBar { get; }

		/// <summary>The controls of the popup's bar.</summary>
		CommandBarControls Controls { get; }
	}
}
