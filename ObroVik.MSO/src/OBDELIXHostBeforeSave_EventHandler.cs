namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event raised before a document is saved.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The document and the SaveAsUI and Cancel flags passed back to the host.</param>
	public delegate void OBDELIXHostBeforeSave_EventHandler(object sender, OBDELIXHostBeforeSaveEventArgs e);
}
