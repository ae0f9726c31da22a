namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the FrontPage event raised before a web is published.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="e">The web, the destination and the Cancel flag passed back to FrontPage.</param>
	public delegate void OBDELIXFrontPageBeforeWebPublish_EventHandler(object sender, OBDELIXFrontPageBeforeWebPublishEventArgs e);
}
