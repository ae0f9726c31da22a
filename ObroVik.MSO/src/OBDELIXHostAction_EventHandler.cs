namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event raised before a window action that the
	/// handler can cancel.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The Cancel flag passed back to the host.</param>
	public delegate void OBDELIXHostAction_EventHandler(object sender, OBDELIXHostActionEventArgs e);
}
