namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the ProjectBeforeTaskChange, ProjectBeforeResourceChange
	/// and ProjectBeforeAssignmentChange events.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The item, the field, the new value and the cancel flag that is passed back to the host.</param>
	public delegate void OBDELIXProjectBeforeChange_EventHandler(object sender, OBDELIXProjectBeforeChangeEventArgs e);
}
