using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Represents the method that handles the add-in's own events: initialization, startup
	/// complete, begin shutdown and finalization.
	/// </summary>
	/// <param name="sender">The add-in module that raises the event.</param>
	/// <param name="e">Always EventArgs.Empty.</param>
	public delegate void OBDELIXEvents_EventHandler(object sender, EventArgs e);
}
