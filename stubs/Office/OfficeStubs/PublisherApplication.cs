// Stand-in for the Office host: the Publisher application object, the source of Publisher's
// application events.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Publisher: reports the Name "Microsoft Publisher" and is the connection-point
	/// container of Publisher's application events (IID 00021240-0000-0000-C000-000000000046);
	/// Raise calls them on the advised sinks.
	/// </summary>
	public class PublisherApplication : OfficeApplication
	{
		#region Constructors

		/// <summary>Starts the stand-in Publisher.</summary>
		public PublisherApplication()
			: base("Microsoft Publisher", "00021240-0000-0000-C000-000000000046")
		{
		}

		#endregion
	}
}
