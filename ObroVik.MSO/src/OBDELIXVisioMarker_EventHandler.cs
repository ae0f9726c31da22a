namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Visio MarkerEvent event.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="app">The Visio application object.</param>
	/// <param name="sequenceNum">The sequence number of the marker event.</param>
	/// <param name="contextString">The context string passed to the host's QueueMarkerEvent.</param>
	public delegate void OBDELIXVisioMarker_EventHandler(object sender, object app, long sequenceNum, string contextString);
}
