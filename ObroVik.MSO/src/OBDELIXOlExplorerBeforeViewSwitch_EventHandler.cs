namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the event raised before an Outlook explorer switches to
	/// another view.
	/// </summary>
	/// <param name="sender">The object that raises the event.</param>
	/// <param name="e">The explorer, the new view and the Cancel flag passed back to Outlook.</param>
	public delegate void OBDELIXOlExplorerBeforeViewSwitch_EventHandler(object sender, OBDELIXOlExplorerBeforeViewSwitchEventArgs e);
}
