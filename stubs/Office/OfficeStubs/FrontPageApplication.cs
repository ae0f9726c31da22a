// Stand-in for the Office host: the FrontPage application object, the source of FrontPage's
// application events.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in FrontPage: reports the Name "Microsoft FrontPage" and is the connection-point
	/// container of FrontPage's application events (IID F5D15700-E9D8-11D1-B0DF-00C04FA30A8B);
	/// Raise calls them on the advised sinks.
	/// </summary>
	public class FrontPageApplication : OfficeApplication
	{
		#region Constructors

		/// <summary>Starts the stand-in FrontPage.</summary>
		public FrontPageApplication()
			: base("Microsoft FrontPage", "F5D15700-E9D8-11D1-B0DF-00C04FA30A8B")
		{
		}

		#endregion
	}
}
