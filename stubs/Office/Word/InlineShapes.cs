// Stand-in for the Office host: Microsoft.Office.Interop.Word.InlineShapes of the Word interop assembly.

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Inline shapes of a document or range.
	/// </summary>
	public interface InlineShapes
	{
		/// <summary>Inserts an embedded (or linked) object of the given class as an inline shape.</summary>
		InlineShape AddOLEObject(ref object ClassType, ref object FileName, ref object LinkToFile, ref object DisplayAsIcon, ref object IconFileName, ref object IconIndex, ref object IconLabel, ref object Range);
	}
}
