namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the MailMergeBeforeMerge event of a host.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The document, the record range and the cancel flag that is passed back to the host.</param>
	public delegate void OBDELIXMailMergeBeforeMerge_EventHandler(object sender, OBDELIXMailMergeBeforeMergeEventArgs e);
}
