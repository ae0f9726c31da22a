// Stand-in for the Office host: an inline shape of a Word document
// (Microsoft.Office.Interop.Word.InlineShape), here an embedded object.
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStubs
{
	/// <summary>
	/// An embedded object of a stand-in Word document: its class and the data its server was given.
	/// </summary>
	public class WordInlineShape : Word.InlineShape
	{
		#region Fields

		private readonly string classType;
		private readonly string clipboardText;

		#endregion

		#region Constructors

		internal WordInlineShape(string classType, string clipboardText)
		{
			this.classType = classType;
			this.clipboardText = clipboardText;
		}

		#endregion

		#region Properties

		/// <summary>Class (ProgID) of the embedded object, e.g. "Equation.IODocument".</summary>
		public string ClassType
		{
			get { return classType; }
		}

		/// <summary>The clipboard text when the object was inserted, which the object's server reads.</summary>
		public string ClipboardText
		{
			get { return clipboardText; }
		}

		#endregion
	}
}
