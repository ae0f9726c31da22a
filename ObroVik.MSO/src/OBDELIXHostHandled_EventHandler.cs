namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event whose handler tells the host that it has
	/// handled the event.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The host object and the handled flag that is passed back to the host.</param>
	public delegate void OBDELIXHostHandled_EventHandler(object sender, OBDELIXHostHandledEventArgs e);
}
