// Stand-in for the Office host: what the stand-in Excel, PowerPoint, Project, Visio, Publisher,
// FrontPage and Access application objects share: the name the host reports, its version and its
// command bars.
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// Base of the stand-in applications of Excel, PowerPoint, Project, Visio, Publisher, FrontPage
	/// and Access: the Name the host reports (by which an add-in tells the hosts apart), Version
	/// "11.0" (Office 2003) and the host's command bars, which start empty (no built-in bar: an add-in
	/// adds its own). It is the connection-point container of the host's application events.
	/// </summary>
	public abstract class OfficeApplication : ConnectionPointContainer
	{
		#region Fields

		private readonly string name;
		private readonly CommandBarsModel commandBars = new CommandBarsModel();

		#endregion

		#region Constructors

		/// <summary>
		/// Creates the host that reports the given name, with a connection point for each of the
		/// given event interface IIDs.
		/// </summary>
		protected OfficeApplication(string name, params string[] iids)
			: base(iids)
		{
			this.name = name;
		}

		#endregion

		#region Properties

		/// <summary>The host's name, "Microsoft Excel", "Microsoft Access", ...</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>"11.0" (Office 2003).</summary>
		public string Version
		{
			get { return "11.0"; }
		}

		/// <summary>The host's command bars.</summary>
		public CommandBarsModel CommandBars
		{
			get { return commandBars; }
		}

		#endregion
	}
}
