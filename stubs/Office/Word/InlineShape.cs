// Stand-in for the Office host: Microsoft.Office.Interop.Word.InlineShape of the Word interop assembly.

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// A shape in the text layer of a document, such as an embedded object.
	/// </summary>
	public interface InlineShape
	{
	}
}
