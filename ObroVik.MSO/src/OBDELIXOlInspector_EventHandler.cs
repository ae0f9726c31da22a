namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Outlook inspector events.
	/// </summary>
	/// <param name="sender">The object that raises the event.</param>
	/// <param name="inspector">The Outlook inspector.</param>
	/// <param name="folderName">The full name of the folder of the inspector's item, or an empty string.</param>
	public delegate void OBDELIXOlInspector_EventHandler(object sender, object inspector, string folderName);
}
