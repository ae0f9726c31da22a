namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Outlook event raised when the Options dialog adds its
	/// pages.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="pages">The collection of property pages of the dialog.</param>
	public delegate void OBDELIXOlOptionPages_EventHandler(object sender, object pages);
}
