namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Visio EnterScope and ExitScope events.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="app">The Visio application object.</param>
	/// <param name="scopeID">The identifier of the scope.</param>
	/// <param name="description">The description of the scope.</param>
	/// <param name="errOrCancelled">For ExitScope, true if the scope ended with an error or was cancelled; false for EnterScope.</param>
	public delegate void OBDELIXVisioScope_EventHandler(object sender, object app, long scopeID, string description, bool errOrCancelled);
}
