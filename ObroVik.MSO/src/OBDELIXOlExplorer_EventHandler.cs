namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Outlook explorer events.
	/// </summary>
	/// <param name="sender">The object that raises the event.</param>
	/// <param name="explorer">The Outlook explorer.</param>
	public delegate void OBDELIXOlExplorer_EventHandler(object sender, object explorer);
}
