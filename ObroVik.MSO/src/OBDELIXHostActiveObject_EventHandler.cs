namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event that passes one host object.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="hostObj">The host object of the event.</param>
	public delegate void OBDELIXHostActiveObject_EventHandler(object sender, object hostObj);
}
