namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles a host event that hands on two host objects, such as a
	/// document and its window, a worksheet and a range, or a workbook and a pivot table.
	/// </summary>
	/// <param name="sender">The event component that raises the event.</param>
	/// <param name="hostObj">The first host object of the event (document, workbook, sheet, presentation, window).</param>
	/// <param name="relatedObj">The second host object of the event (window, range, sheet, hyperlink, target).</param>
	public delegate void OBDELIXHostObjects_EventHandler(object sender, object hostObj, object relatedObj);
}
