// Stand-in for the Office host: Word's selection (Microsoft.Office.Interop.Word.Selection).
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStubs
{
	/// <summary>
	/// The selection of the stand-in Word: the insertion point in the active document.
	/// </summary>
	public class WordSelection : Word.Selection
	{
		#region Fields

		private readonly WordDocument document;

		#endregion

		#region Constructors

		internal WordSelection(WordDocument document)
		{
			this.document = document;
		}

		#endregion

		#region Properties

		/// <summary>The inline shapes of the document; AddOLEObject inserts into it.</summary>
		public Word.InlineShapes InlineShapes
		{
			get { return document.InlineShapes; }
		}

		#endregion
	}
}
