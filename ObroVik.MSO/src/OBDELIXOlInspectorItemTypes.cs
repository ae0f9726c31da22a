using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// The Outlook item classes an inspector command bar or control is meant for, one bit per
	/// class.
	/// </summary>
	[Flags]
	public enum OBDELIXOlInspectorItemTypes
	{
		/// <summary>
		/// Recipients.
		/// </summary>
		olRecipient = 1,
		/// <summary>
		/// Appointments.
		/// </summary>
		olAppointment = 2,
		/// <summary>
		/// Meeting requests.
		/// </summary>
		olMeetingRequest = 4,
		/// <summary>
		/// Meeting cancellations.
		/// </summary>
		olMeetingCancellation = 8,
		/// <summary>
		/// Declined meeting responses.
		/// </summary>
		olMeetingResponseNegative = 16,
		/// <summary>
		/// Accepted meeting responses.
		/// </summary>
		olMeetingResponsePositive = 32,
		/// <summary>
		/// Tentative meeting responses.
		/// </summary>
		olMeetingResponseTentative = 64,
		/// <summary>
		/// Contacts.
		/// </summary>
		olContact = 128,
		/// <summary>
		/// Journal entries.
		/// </summary>
		olJournal = 256,
		/// <summary>
		/// Mail messages.
		/// </summary>
		olMail = 512,
		/// <summary>
		/// Posts.
		/// </summary>
		olPost = 1024,
		/// <summary>
		/// Tasks.
		/// </summary>
		olTask = 2048,
		/// <summary>
		/// Task requests.
		/// </summary>
		olTaskRequest = 4096,
		/// <summary>
		/// Task request updates.
		/// </summary>
		olTaskRequestUpdate = 8192,
		/// <summary>
		/// Accepted task requests.
		/// </summary>
		olTaskRequestAccept = 16384,
		/// <summary>
		/// Declined task requests.
		/// </summary>
		olTaskRequestDecline = 32768,
		/// <summary>
		/// Distribution lists.
		/// </summary>
		olDistributionList = 65536
	}
}
