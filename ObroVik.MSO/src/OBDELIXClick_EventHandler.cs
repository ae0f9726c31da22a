namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Click event of a command bar button.
	/// </summary>
	/// <param name="sender">The button that raises the event.</param>
	public delegate void OBDELIXClick_EventHandler(object sender);
}
