namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event raised after an action on a host object.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The host object and the Success flag passed back to the host.</param>
	public delegate void OBDELIXHostAfterAction_EventHandler(object sender, OBDELIXHostAfterActionEventArgs e);
}
