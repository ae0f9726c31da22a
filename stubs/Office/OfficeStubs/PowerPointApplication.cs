// Stand-in for the Office host: the PowerPoint application object, the source of PowerPoint's
// application events.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in PowerPoint: reports the Name "Microsoft PowerPoint" and is the connection-point
	/// container of PowerPoint's application events (IID 914934C2-5A91-11CF-8700-00AA0060263B);
	/// Raise calls them on the advised sinks.
	/// </summary>
	public class PowerPointApplication : OfficeApplication
	{
		#region Constructors

		/// <summary>Starts the stand-in PowerPoint.</summary>
		public PowerPointApplication()
			: base("Microsoft PowerPoint", "914934C2-5A91-11CF-8700-00AA0060263B")
		{
		}

		#endregion
	}
}
