// Stand-in for the Office host: Microsoft.Office.Interop.Word._Application of the Word interop assembly.

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The Word application.
	/// </summary>
	public interface _Application
	{
		/// <summary>The current selection.</summary>
		Selection Selection { get; }
	}
}
