// Stand-in for the Office host: the words of a Word document (Words).
using System;

namespace OfficeStubs
{
	/// <summary>
	/// The words of a stand-in Word document, counted as Word does: each word of the text plus the
	/// final paragraph mark, so a blank document has 1.
	/// </summary>
	public class WordWords
	{
		#region Fields

		private readonly int count;

		#endregion

		#region Constructors

		internal WordWords(string text)
		{
			count = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length + 1;
		}

		#endregion

		#region Properties

		/// <summary>Number of words, the final paragraph mark included.</summary>
		public int Count
		{
			get { return count; }
		}

		#endregion
	}
}
