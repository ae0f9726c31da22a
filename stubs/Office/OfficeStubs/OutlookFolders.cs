// Stand-in for the Office host: the subfolders of an Outlook folder or the top folders of the
// namespace (Folders), with the events of FoldersEvents.
using System;
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The folders under an Outlook folder (or the namespace) and the connection-point container of
	/// their events (FoldersEvents).
	/// </summary>
	public class OutlookFolders : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		/// <summary>The folder, or the namespace, that holds these folders.</summary>
		private readonly object parent;
		private readonly List<OutlookFolder> folders = new List<OutlookFolder>();

		#endregion

		#region Constructors

		internal OutlookFolders(OutlookApplication application, object parent)
			: base("00063076-0000-0000-C000-000000000046")
		{
			this.application = application;
			this.parent = parent;
		}

		#endregion

		#region Properties

		/// <summary>Number of folders.</summary>
		public int Count
		{
			get { return folders.Count; }
		}

		/// <summary>
		/// The folder at the given 1-based position, or of the given name (case-insensitive);
		/// ArgumentException (E_INVALIDARG) when none.
		/// </summary>
		public OutlookFolder this[object Index]
		{
			get
			{
				if (Index is string)
				{
					foreach (OutlookFolder folder in folders)
						if (string.Equals(folder.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
							return folder;
				}
				else
				{
					int i = Convert.ToInt32(Index);
					if (i >= 1 && i <= folders.Count)
						return folders[i - 1];
				}
				throw new ArgumentException("Invalid index: " + Index + ".");
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a folder of the given name holding items of the given OlItemType (omitted: those of
		/// the folder above, mail for a top folder) and raises FolderAdd(folder).
		/// </summary>
		public OutlookFolder Add(string Name, object Type)
		{
			int itemType = !CommandBarsModel.Omitted(Type) ? Convert.ToInt32(Type) : parent is OutlookFolder ? ((OutlookFolder)parent).DefaultItemType : 0;
			OutlookFolder folder = Create(Name, itemType);
			Raise("FolderAdd", folder);
			return folder;
		}

		/// <summary>Adds a folder without an event.</summary>
		internal OutlookFolder Create(string name, int defaultItemType)
		{
			OutlookFolder folder = new OutlookFolder(application, parent, name, defaultItemType);
			folders.Add(folder);
			return folder;
		}

		#endregion
	}
}
