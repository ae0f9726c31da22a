namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the MailMergeWizardStateChange event of a host.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The document, the wizard steps and the handled flag.</param>
	public delegate void OBDELIXMailMergeWizardStateChange_EventHandler(object sender, OBDELIXMailMergeWizardStateChangeEventArgs e);
}
