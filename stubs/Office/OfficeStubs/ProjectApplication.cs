// Stand-in for the Office host: the Project application object, the source of Project's
// application events.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Project: reports the Name "Microsoft Project" and is the connection-point
	/// container of Project's application events (IID 7B7597D0-0C9F-11D0-8C43-00A0C904DCD4);
	/// Raise calls them on the advised sinks.
	/// </summary>
	public class ProjectApplication : OfficeApplication
	{
		#region Constructors

		/// <summary>Starts the stand-in Project.</summary>
		public ProjectApplication()
			: base("Microsoft Project", "7B7597D0-0C9F-11D0-8C43-00A0C904DCD4")
		{
		}

		#endregion
	}
}
