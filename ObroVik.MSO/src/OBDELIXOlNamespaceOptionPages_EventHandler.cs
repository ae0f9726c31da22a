namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Outlook event raised when a folder's Properties
	/// dialog adds its pages.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="pages">The collection of property pages of the dialog.</param>
	/// <param name="folder">The folder whose properties are shown.</param>
	public delegate void OBDELIXOlNamespaceOptionPages_EventHandler(object sender, object pages, object folder);
}
