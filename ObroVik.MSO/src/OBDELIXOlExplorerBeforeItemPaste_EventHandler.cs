namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the event raised before items are pasted in an Outlook
	/// explorer.
	/// </summary>
	/// <param name="sender">The object that raises the event.</param>
	/// <param name="e">What is pasted, the folder and the Cancel flag passed back to Outlook.</param>
	public delegate void OBDELIXOlExplorerBeforeItemPaste_EventHandler(object sender, OBDELIXOlExplorerBeforeItemPasteEventArgs e);
}
