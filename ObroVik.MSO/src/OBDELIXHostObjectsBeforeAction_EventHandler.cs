namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a cancelable host event that hands on two host objects.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The host objects and the cancel flag; a Cancel set to true is passed back to the host.</param>
	public delegate void OBDELIXHostObjectsBeforeAction_EventHandler(object sender, OBDELIXHostObjectsBeforeActionEventArgs e);
}
