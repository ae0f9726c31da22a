namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles an Outlook event that passes one Outlook item.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="item">The Outlook item.</param>
	public delegate void OBDELIXOlItem_EventHandler(object sender, object item);
}
