namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the error event of the add-in module, raised when add-in
	/// code throws an exception. It has no sender.
	/// </summary>
	/// <param name="e">The exception; setting Handled suppresses the error message.</param>
	public delegate void OBDELIXError_EventHandler(OBDELIXErrorEventArgs e);
}
