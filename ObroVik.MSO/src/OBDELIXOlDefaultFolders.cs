namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's default folders; the values of Outlook's OlDefaultFolders, passed to
	/// GetDefaultFolder.
	/// </summary>
	public enum OBDELIXOlDefaultFolders
	{
		/// <summary>
		/// The Deleted Items folder.
		/// </summary>
		olFolderDeletedItems = 3,
		/// <summary>
		/// The Outbox folder.
		/// </summary>
		olFolderOutbox = 4,
		/// <summary>
		/// The Sent Items folder.
		/// </summary>
		olFolderSentMail = 5,
		/// <summary>
		/// The Inbox folder.
		/// </summary>
		olFolderInbox = 6,
		/// <summary>
		/// The Calendar folder.
		/// </summary>
		olFolderCalendar = 9,
		/// <summary>
		/// The Contacts folder.
		/// </summary>
		olFolderContacts = 10,
		/// <summary>
		/// The Journal folder.
		/// </summary>
		olFolderJournal = 11,
		/// <summary>
		/// The Notes folder.
		/// </summary>
		olFolderNotes = 12,
		/// <summary>
		/// The Tasks folder.
		/// </summary>
		olFolderTasks = 13,
		/// <summary>
		/// The Drafts folder.
		/// </summary>
		olFolderDrafts = 16
	}
}
