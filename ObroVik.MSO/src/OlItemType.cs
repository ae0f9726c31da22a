namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's item types; the values of Outlook's OlItemType, passed to Application.CreateItem.
	/// </summary>
	public enum OlItemType
	{
		/// <summary>
		/// A mail message.
		/// </summary>
		olMailItem = 0,
		/// <summary>
		/// An appointment.
		/// </summary>
		olAppointmentItem = 1,
		/// <summary>
		/// A contact.
		/// </summary>
		olContactItem = 2,
		/// <summary>
		/// A task.
		/// </summary>
		olTaskItem = 3,
		/// <summary>
		/// A journal entry.
		/// </summary>
		olJournalItem = 4,
		/// <summary>
		/// A note.
		/// </summary>
		olNoteItem = 5,
		/// <summary>
		/// A post.
		/// </summary>
		olPostItem = 6,
		/// <summary>
		/// A distribution list.
		/// </summary>
		olDistributionListItem = 7
	}
}
