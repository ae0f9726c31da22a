namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the event in which an Outlook property page reports
	/// whether it has unsaved changes.
	/// </summary>
	/// <param name="sender">The property page.</param>
	/// <param name="e">The Dirty flag returned to Outlook.</param>
	public delegate void OBDELIXDirty_EventHandler(object sender, OBDELIXDirtyEventArgs e);
}
