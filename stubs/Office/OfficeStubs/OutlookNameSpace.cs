// Stand-in for the Office host: Outlook's MAPI namespace (NameSpace), with its folders, its default
// folders and the events of NameSpaceEvents.
using System;
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The MAPI namespace of the stand-in Outlook and the connection-point container of its events
	/// (NameSpaceEvents). Holds one top folder, "Personal Folders" (whose Parent is the namespace),
	/// with the default folders under it: Deleted Items, Inbox, Outbox, Sent Items, Drafts (mail),
	/// Calendar, Contacts, Journal, Notes and Tasks.
	/// </summary>
	public class OutlookNameSpace : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookFolders folders;
		/// <summary>The default folders by OlDefaultFolders value.</summary>
		private readonly Dictionary<int, OutlookFolder> defaultFolders = new Dictionary<int, OutlookFolder>();

		#endregion

		#region Constructors

		internal OutlookNameSpace(OutlookApplication application)
			: base("0006308C-0000-0000-C000-000000000046")
		{
			folders = new OutlookFolders(application, this);
			OutlookFolders store = folders.Create("Personal Folders", 0).Folders;
			// OlDefaultFolders value, name and OlItemType of the default folders.
			defaultFolders.Add(3, store.Create("Deleted Items", 0));
			defaultFolders.Add(6, store.Create("Inbox", 0));
			defaultFolders.Add(4, store.Create("Outbox", 0));
			defaultFolders.Add(5, store.Create("Sent Items", 0));
			defaultFolders.Add(9, store.Create("Calendar", 1));
			defaultFolders.Add(10, store.Create("Contacts", 2));
			defaultFolders.Add(11, store.Create("Journal", 4));
			defaultFolders.Add(12, store.Create("Notes", 5));
			defaultFolders.Add(13, store.Create("Tasks", 3));
			defaultFolders.Add(16, store.Create("Drafts", 0));
		}

		#endregion

		#region Properties

		/// <summary>The session: the namespace itself.</summary>
		public OutlookNameSpace Session
		{
			get { return this; }
		}

		/// <summary>The top folders (the stores).</summary>
		public OutlookFolders Folders
		{
			get { return folders; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The default folder of the given OlDefaultFolders value (3 Deleted Items, 4 Outbox, 5 Sent
		/// Items, 6 Inbox, 9 Calendar, 10 Contacts, 11 Journal, 12 Notes, 13 Tasks, 16 Drafts);
		/// ArgumentException (E_INVALIDARG) for any other.
		/// </summary>
		public OutlookFolder GetDefaultFolder(int FolderType)
		{
			OutlookFolder folder;
			if (!defaultFolders.TryGetValue(FolderType, out folder))
				throw new ArgumentException("Invalid default folder: " + FolderType + ".");
			return folder;
		}

		/// <summary>
		/// Opens the Properties dialog of a folder: raises OptionsPagesAdd(pages, folder) and hands
		/// back the pages the add-ins added.
		/// </summary>
		public OutlookPropertyPages ShowFolderProperties(OutlookFolder Folder)
		{
			OutlookPropertyPages pages = new OutlookPropertyPages();
			Raise("OptionsPagesAdd", pages, Folder);
			return pages;
		}

		#endregion
	}
}
