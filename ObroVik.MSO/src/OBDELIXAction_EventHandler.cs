namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Action event of a built-in control, raised when the
	/// user runs the control.
	/// </summary>
	/// <param name="sender">The control that raises the event.</param>
	public delegate void OBDELIXAction_EventHandler(object sender);
}
