// Stand-in for the Office host: Word's collection of open documents (Documents).
using System.Collections;
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The open documents of the stand-in Word, and which of them is active.
	/// </summary>
	public class WordDocuments : IEnumerable
	{
		#region Fields

		private readonly WordApplication application;
		private readonly List<WordDocument> documents = new List<WordDocument>();
		private WordDocument active;
		private int created;

		#endregion

		#region Constructors

		internal WordDocuments(WordApplication application)
		{
			this.application = application;
		}

		#endregion

		#region Properties

		/// <summary>Number of open documents.</summary>
		public int Count
		{
			get { return documents.Count; }
		}

		/// <summary>The document at the given 1-based position.</summary>
		public WordDocument this[int Index]
		{
			get { return documents[Index - 1]; }
		}

		/// <summary>The active document, null when none is open.</summary>
		internal WordDocument Active
		{
			get { return active; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens a new blank document ("DocumentN"), makes it active and raises NewDocument(doc).
		/// </summary>
		public WordDocument Add()
		{
			WordDocument doc = Create();
			application.Raise("NewDocument", doc);
			return doc;
		}

		/// <summary>Enumerates the open documents.</summary>
		public IEnumerator GetEnumerator()
		{
			return new List<WordDocument>(documents).GetEnumerator();
		}

		/// <summary>Opens a new blank document and makes it active, without an event.</summary>
		internal WordDocument Create()
		{
			active = new WordDocument(application, "Document" + (++created));
			documents.Add(active);
			return active;
		}

		/// <summary>Removes a closed document; the last one opened of the rest becomes active.</summary>
		internal void Remove(WordDocument doc)
		{
			documents.Remove(doc);
			if (active == doc)
				active = documents.Count > 0 ? documents[documents.Count - 1] : null;
		}

		#endregion
	}
}
