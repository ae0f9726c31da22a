// Stand-in for the Office host: a Word document (Document), with its text, words, inline shapes and
// command bars.
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// A document of the stand-in Word.
	/// </summary>
	public class WordDocument
	{
		#region Fields

		private readonly WordApplication application;
		private readonly string name;
		private readonly WordInlineShapes inlineShapes = new WordInlineShapes();
		private string text = "";

		#endregion

		#region Constructors

		internal WordDocument(WordApplication application, string name)
		{
			this.application = application;
			this.name = name;
		}

		#endregion

		#region Properties

		/// <summary>Name of the document ("Document1", ...).</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>Text of the document (empty for a blank one).</summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>The words of the text.</summary>
		public WordWords Words
		{
			get { return new WordWords(text); }
		}

		/// <summary>The inline shapes (embedded objects) of the document.</summary>
		public WordInlineShapes InlineShapes
		{
			get { return inlineShapes; }
		}

		/// <summary>The command bars in the document's context: Word's own.</summary>
		public CommandBarsModel CommandBars
		{
			get { return application.CommandBars; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Closes the document: raises DocumentBeforeClose(doc, ref cancel) and closes it only when no
		/// sink set cancel.
		/// </summary>
		public void Close()
		{
			object[] args = { this, false };
			application.Raise("DocumentBeforeClose", args);
			if (!(bool)args[1])
				application.Documents.Remove(this);
		}

		#endregion
	}
}
