namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the event raised before an Outlook explorer switches to
	/// another folder.
	/// </summary>
	/// <param name="sender">The object that raises the event.</param>
	/// <param name="e">The explorer, the new folder and the Cancel flag passed back to Outlook.</param>
	public delegate void OBDELIXOlExplorerBeforeFolderSwitch_EventHandler(object sender, OBDELIXOlExplorerBeforeFolderSwitchEventArgs e);
}
