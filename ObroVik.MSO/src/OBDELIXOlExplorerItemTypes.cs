using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// The Outlook item types an explorer command bar or control is meant for, one bit per type.
	/// Outlook's item type codes 0 to 7 map to the bits in declaration order.
	/// </summary>
	[Flags]
	public enum OBDELIXOlExplorerItemTypes
	{
		/// <summary>
		/// No item type.
		/// </summary>
		olUnknownItem = 0,
		/// <summary>
		/// Mail items.
		/// </summary>
		olMailItem = 1,
		/// <summary>
		/// Appointment items.
		/// </summary>
		olAppointmentItem = 2,
		/// <summary>
		/// Contact items.
		/// </summary>
		olContactItem = 4,
		/// <summary>
		/// Task items.
		/// </summary>
		olTaskItem = 8,
		/// <summary>
		/// Journal items.
		/// </summary>
		olJournalItem = 16,
		/// <summary>
		/// Note items.
		/// </summary>
		olNoteItem = 32,
		/// <summary>
		/// Post items.
		/// </summary>
		olPostItem = 64,
		/// <summary>
		/// Distribution list items.
		/// </summary>
		olDistributionListItem = 128
	}
}
