// Stand-in for the Office host: Microsoft.Office.Core.COMAddIn of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The host's record of a loaded COM add-in.
	/// </summary>
	public interface COMAddIn
	{
		/// <summary>ProgID of the add-in.</summary>
		string ProgId { get; }

		/// <summary>Object the add-in exposes to other code.</summary>
		object Object { get; set; }
	}
}
