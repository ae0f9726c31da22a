// Stand-in for the Office host: Microsoft.Office.Interop.Word.Selection of the Word interop assembly.

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The selection (or insertion point) in the active document.
	/// </summary>
	public interface Selection
	{
		/// <summary>Inline shapes at the selection; new ones are inserted there.</summary>
		InlineShapes InlineShapes { get; }
	}
}
