// Stand-in for the Office host: the Visio application object, the source of Visio's
// application events.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Visio: reports the Name "Microsoft Visio" and is the connection-point
	/// container of Visio's application events (IID 000D0B00-0000-0000-C000-000000000046);
	/// Raise calls them on the advised sinks.
	/// </summary>
	public class VisioApplication : OfficeApplication
	{
		#region Constructors

		/// <summary>Starts the stand-in Visio.</summary>
		public VisioApplication()
			: base("Microsoft Visio", "000D0B00-0000-0000-C000-000000000046")
		{
		}

		#endregion
	}
}
