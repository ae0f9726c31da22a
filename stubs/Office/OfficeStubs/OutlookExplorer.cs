// Stand-in for the Office host: an Outlook explorer window (Explorer), with its command bars, its
// current folder and the events of ExplorerEvents and ExplorerEvents_10.
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// An explorer window of the stand-in Outlook, showing a folder, and the connection-point
	/// container of its events (ExplorerEvents and ExplorerEvents_10). Each explorer has command
	/// bars of its own, with the built-in bars "Menu Bar" and "Standard".
	/// </summary>
	public class OutlookExplorer : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		private readonly CommandBarsModel commandBars = new CommandBarsModel();
		private OutlookFolder currentFolder;

		#endregion

		#region Constructors

		internal OutlookExplorer(OutlookApplication application, OutlookFolder folder)
			: base("0006304F-0000-0000-C000-000000000046", "0006300F-0000-0000-C000-000000000046")
		{
			this.application = application;
			currentFolder = folder;
			commandBars.AddBuiltIn("Menu Bar", MsoBarPosition.msoBarMenuBar);
			commandBars.AddBuiltIn("Standard", MsoBarPosition.msoBarTop);
		}

		#endregion

		#region Properties

		/// <summary>The command bars of this window.</summary>
		public CommandBarsModel CommandBars
		{
			get { return commandBars; }
		}

		/// <summary>
		/// The folder shown. Setting it switches folders as the user does: raises
		/// BeforeFolderSwitch(newFolder, ref cancel) and, unless a sink cancelled, shows the folder
		/// and raises FolderSwitch.
		/// </summary>
		public OutlookFolder CurrentFolder
		{
			get { return currentFolder; }
			set
			{
				object[] args = { value, false };
				Raise("BeforeFolderSwitch", args);
				if ((bool)args[1])
					return;
				currentFolder = value;
				Raise("FolderSwitch");
			}
		}

		#endregion

		#region Methods

		/// <summary>Makes the explorer the active window: raises Deactivate on the window active so far, then Activate.</summary>
		public void Activate()
		{
			application.Explorers.Active = this;
			application.Activate(this);
		}

		/// <summary>Shows the explorer and makes it the active window (Activate).</summary>
		public void Display()
		{
			Activate();
		}

		/// <summary>Closes the explorer: raises Close and removes it from the open explorers.</summary>
		public void Close()
		{
			Raise("Close");
			application.Explorers.Remove(this);
			application.Closed(this);
		}

		#endregion
	}
}
