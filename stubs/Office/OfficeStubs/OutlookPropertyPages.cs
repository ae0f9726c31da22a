// Stand-in for the Office host: the pages of Outlook's Options dialog or of a folder's Properties dialog
// (PropertyPages), handed to the add-ins by the OptionsPagesAdd events.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The pages the add-ins add to an Options or folder Properties dialog of the stand-in Outlook:
	/// each page (a ProgID or a control) with its tab title, in the order added.
	/// </summary>
	public class OutlookPropertyPages
	{
		#region Fields

		private readonly List<object> pages = new List<object>();
		private readonly List<string> titles = new List<string>();

		#endregion

		#region Constructors

		internal OutlookPropertyPages()
		{
		}

		#endregion

		#region Properties

		/// <summary>Number of pages added.</summary>
		public int Count
		{
			get { return pages.Count; }
		}

		/// <summary>The page at the given 1-based position: the ProgID or the control that was added.</summary>
		public object this[int Index]
		{
			get { return pages[Index - 1]; }
		}

		/// <summary>The tab titles of the pages, in the order added.</summary>
		public IList<string> Titles
		{
			get { return titles.AsReadOnly(); }
		}

		#endregion

		#region Methods

		/// <summary>Adds a page (the ProgID of a page control, or the control) under the given tab title.</summary>
		public void Add(object Page, string Title)
		{
			pages.Add(Page);
			titles.Add(Title);
		}

		#endregion
	}
}
