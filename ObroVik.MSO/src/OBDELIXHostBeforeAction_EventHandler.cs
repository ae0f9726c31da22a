namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event raised before an action on a host object
	/// that the handler can cancel.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The host object and the Cancel flag passed back to the host.</param>
	public delegate void OBDELIXHostBeforeAction_EventHandler(object sender, OBDELIXHostBeforeActionEventArgs e);
}
