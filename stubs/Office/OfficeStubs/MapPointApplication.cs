// Stand-in for the Office host: the MapPoint application object, the source of MapPoint's
// application events. MapPoint has no command bars: an add-in adds commands to its Tools menu.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in MapPoint: reports the Name "Microsoft MapPoint", removes an add-in's commands on
	/// request and is the connection-point container of MapPoint's application events (IID
	/// 91848759-5033-4956-8E9C-B840F11C6045); Raise calls them on the advised sinks.
	/// </summary>
	public class MapPointApplication : ConnectionPointContainer
	{
		#region Fields

		private readonly List<object> removedCommandTargets = new List<object>();

		#endregion

		#region Constructors

		/// <summary>Starts the stand-in MapPoint.</summary>
		public MapPointApplication()
			: base("91848759-5033-4956-8E9C-B840F11C6045")
		{
		}

		#endregion

		#region Properties

		/// <summary>"Microsoft MapPoint".</summary>
		public string Name
		{
			get { return "Microsoft MapPoint"; }
		}

		/// <summary>"11.0" (MapPoint 2004).</summary>
		public string Version
		{
			get { return "11.0"; }
		}

		/// <summary>The objects whose commands RemoveCommands was asked to remove, in order.</summary>
		public IList<object> RemovedCommandTargets
		{
			get { return removedCommandTargets.AsReadOnly(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Removes from the Tools menu the commands whose methods Target runs. The stand-in keeps no
		/// commands; it records the Target.
		/// </summary>
		public void RemoveCommands(object Target)
		{
			removedCommandTargets.Add(Target);
		}

		#endregion
	}
}
