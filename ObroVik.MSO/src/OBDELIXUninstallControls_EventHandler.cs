namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the events raised before and after the add-in's controls
	/// are removed from a host.
	/// </summary>
	/// <param name="sender">The add-in module that raises the event.</param>
	/// <param name="hostType">The host the controls are removed from.</param>
	/// <param name="hostApplication">The host's Application object.</param>
	public delegate void OBDELIXUninstallControls_EventHandler(object sender, OBDELIXOfficeHostApp hostType, object hostApplication);
}
