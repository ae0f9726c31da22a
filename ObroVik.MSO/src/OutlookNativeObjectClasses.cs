namespace ObroVik.MSO
{
	/// <summary>
	/// The classes of the Outlook items an inspector can show; the values of Outlook's
	/// OlObjectClass. The member name of an item's class names the registry key under which the
	/// positions of the inspector command bars are kept for that class.
	/// </summary>
	public enum OutlookNativeObjectClasses
	{
		/// <summary>
		/// A recipient.
		/// </summary>
		olRecipient = 4,
		/// <summary>
		/// An appointment.
		/// </summary>
		olAppointment = 26,
		/// <summary>
		/// A contact.
		/// </summary>
		olContact = 40,
		/// <summary>
		/// A journal entry.
		/// </summary>
		olJournal = 42,
		/// <summary>
		/// A mail message.
		/// </summary>
		olMail = 43,
		/// <summary>
		/// A post.
		/// </summary>
		olPost = 45,
		/// <summary>
		/// A task.
		/// </summary>
		olTask = 48,
		/// <summary>
		/// A task request.
		/// </summary>
		olTaskRequest = 49,
		/// <summary>
		/// A task request update.
		/// </summary>
		olTaskRequestUpdate = 50,
		/// <summary>
		/// An accepted task request.
		/// </summary>
		olTaskRequestAccept = 51,
		/// <summary>
		/// A declined task request.
		/// </summary>
		olTaskRequestDecline = 52,
		/// <summary>
		/// A meeting request.
		/// </summary>
		olMeetingRequest = 53,
		/// <summary>
		/// A meeting cancellation.
		/// </summary>
		olMeetingCancellation = 54,
		/// <summary>
		/// A declined meeting response.
		/// </summary>
		olMeetingResponseNegative = 55,
		/// <summary>
		/// An accepted meeting response.
		/// </summary>
		olMeetingResponsePositive = 56,
		/// <summary>
		/// A tentative meeting response.
		/// </summary>
		olMeetingResponseTentative = 57,
		/// <summary>
		/// A distribution list.
		/// </summary>
		olDistributionList = 69
	}
}
