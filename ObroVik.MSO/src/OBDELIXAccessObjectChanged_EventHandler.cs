namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the Access event raised when the current object, its type
	/// or its state changes.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="name">The name of the current object.</param>
	/// <param name="objType">The type of the current object.</param>
	/// <param name="objState">The state of the current object.</param>
	public delegate void OBDELIXAccessObjectChanged_EventHandler(object sender, string name, OBDELIXAcObjectType objType, OBDELIXAcObjectState objState);
}
