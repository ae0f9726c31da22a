// Stand-in for the Office host: Outlook's collection of explorer windows (Explorers), with the events
// of ExplorersEvents.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The open explorers of the stand-in Outlook, which of them was activated last, and the
	/// connection-point container of their events (ExplorersEvents).
	/// </summary>
	public class OutlookExplorers : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		private readonly List<OutlookExplorer> explorers = new List<OutlookExplorer>();
		private OutlookExplorer active;

		#endregion

		#region Constructors

		internal OutlookExplorers(OutlookApplication application)
			: base("00063078-0000-0000-C000-000000000046")
		{
			this.application = application;
		}

		#endregion

		#region Properties

		/// <summary>Number of open explorers.</summary>
		public int Count
		{
			get { return explorers.Count; }
		}

		/// <summary>The explorer at the given 1-based position.</summary>
		public OutlookExplorer this[int Index]
		{
			get { return explorers[Index - 1]; }
		}

		/// <summary>The explorer activated last of those open, null when none is.</summary>
		internal OutlookExplorer Active
		{
			get { return active; }
			set { active = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens a new explorer on the folder and raises NewExplorer(explorer). The explorer is not
		/// shown yet (Display shows it); DisplayMode is not used.
		/// </summary>
		public OutlookExplorer Add(object Folder, object DisplayMode)
		{
			OutlookExplorer explorer = Create((OutlookFolder)Folder);
			Raise("NewExplorer", explorer);
			return explorer;
		}

		/// <summary>Opens a new explorer on the folder without an event.</summary>
		internal OutlookExplorer Create(OutlookFolder folder)
		{
			OutlookExplorer explorer = new OutlookExplorer(application, folder);
			explorers.Add(explorer);
			return explorer;
		}

		/// <summary>Removes a closed explorer; the last one opened of the rest becomes the active one.</summary>
		internal void Remove(OutlookExplorer explorer)
		{
			explorers.Remove(explorer);
			if (active == explorer)
				active = explorers.Count > 0 ? explorers[explorers.Count - 1] : null;
		}

		#endregion
	}
}
