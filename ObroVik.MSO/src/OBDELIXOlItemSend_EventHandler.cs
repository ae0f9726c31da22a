namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Outlook event raised when an item is sent.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The item and the Cancel flag passed back to Outlook.</param>
	public delegate void OBDELIXOlItemSend_EventHandler(object sender, OBDELIXOlItemSendEventArgs e);
}
