// Stand-in for the Office host: the inline shapes of a Word document
// (Microsoft.Office.Interop.Word.InlineShapes).
using System.Collections;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStubs
{
	/// <summary>
	/// The inline shapes of a stand-in Word document, in order of insertion.
	/// </summary>
	public class WordInlineShapes : Word.InlineShapes, IEnumerable
	{
		#region Fields

		private readonly List<WordInlineShape> shapes = new List<WordInlineShape>();

		#endregion

		#region Properties

		/// <summary>Number of inline shapes.</summary>
		public int Count
		{
			get { return shapes.Count; }
		}

		/// <summary>The inline shape at the given 1-based position.</summary>
		public WordInlineShape this[int Index]
		{
			get { return shapes[Index - 1]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Inserts an embedded object of ClassType, holding the clipboard text at this moment (what
		/// the object's server reads on creation). The other arguments are not used by the stand-in.
		/// </summary>
		public Word.InlineShape AddOLEObject(ref object ClassType, ref object FileName, ref object LinkToFile, ref object DisplayAsIcon, ref object IconFileName, ref object IconIndex, ref object IconLabel, ref object Range)
		{
			WordInlineShape shape = new WordInlineShape(CommandBarsModel.Omitted(ClassType) ? null : (string)ClassType, System.Windows.Forms.Clipboard.GetText());
			shapes.Add(shape);
			return shape;
		}

		/// <summary>Enumerates the inline shapes.</summary>
		public IEnumerator GetEnumerator()
		{
			return new List<WordInlineShape>(shapes).GetEnumerator();
		}

		#endregion
	}
}
