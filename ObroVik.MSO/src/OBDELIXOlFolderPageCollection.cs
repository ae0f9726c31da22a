using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// The Outlook folder property pages of an add-in module (its FolderPages property). Each page
	/// knows its collection while it is in it, and takes itself out when it is disposed.
	/// </summary>
	[Editor(typeof(OBDELIXOlFolderPageCollectionEditor), typeof(UITypeEditor))]
	[ComVisible(false)]
	public sealed class OBDELIXOlFolderPageCollection : CollectionBase, IDisposable
	{
		private OBDELIXAddinModule owner = null;

		/// <summary>
		/// Creates the collection of the given add-in module.
		/// </summary>
		/// <param name="owner">The add-in module that owns the collection.</param>
		public OBDELIXOlFolderPageCollection(OBDELIXAddinModule owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The add-in module that owns the collection.
		/// </summary>
		public OBDELIXAddinModule Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Returns the page at the given index.
		/// </summary>
		public OBDELIXOlFolderPage this[int index]
		{
			get { return (OBDELIXOlFolderPage)List[index]; }
		}

		/// <summary>
		/// Adds a page to the collection.
		/// </summary>
		/// <returns>The index of the page.</returns>
		public int Add(OBDELIXOlFolderPage page)
		{
			return List.Add(page);
		}

		/// <summary>
		/// Removes a page from the collection; a page that is not in it is ignored.
		/// </summary>
		public void Remove(OBDELIXOlFolderPage page)
		{
			if (List.Contains(page))
				List.Remove(page);
		}

		/// <summary>
		/// Disposes every page and empties the collection.
		/// </summary>
		public void Dispose()
		{
			// A copy, as each page removes itself from the list when it is disposed.
			foreach (OBDELIXOlFolderPage page in new ArrayList(InnerList))
				page.Dispose();
			InnerList.Clear();
		}

		/// <summary>
		/// Links an added page to this collection.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			((OBDELIXOlFolderPage)value).SetCollection(this);
		}

		/// <summary>
		/// Unlinks a removed page from this collection.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			((OBDELIXOlFolderPage)value).SetCollection(null);
		}
	}
}
