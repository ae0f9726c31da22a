// Stand-in for the Office host: Outlook's collection of inspector windows (Inspectors), with the events
// of InspectorsEvents.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The open inspectors of the stand-in Outlook, which of them was activated last, and the
	/// connection-point container of their events (InspectorsEvents).
	/// </summary>
	public class OutlookInspectors : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		private readonly List<OutlookInspector> inspectors = new List<OutlookInspector>();
		private OutlookInspector active;

		#endregion

		#region Constructors

		internal OutlookInspectors(OutlookApplication application)
			: base("00063079-0000-0000-C000-000000000046")
		{
			this.application = application;
		}

		#endregion

		#region Properties

		/// <summary>Number of open inspectors.</summary>
		public int Count
		{
			get { return inspectors.Count; }
		}

		/// <summary>The inspector at the given 1-based position (its Proxy).</summary>
		public OutlookInspector this[int Index]
		{
			get { return inspectors[Index - 1].Proxy; }
		}

		/// <summary>The inspector activated last of those open, null when none is.</summary>
		internal OutlookInspector Active
		{
			get { return active; }
			set { active = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens a new inspector on the item and raises NewInspector(inspector), with the inspector's
		/// Proxy, which it also hands back. The inspector is not shown yet (Display shows it).
		/// </summary>
		public OutlookInspector Add(object Item)
		{
			OutlookInspector inspector = new OutlookInspector(application, (OutlookItem)Item);
			inspectors.Add(inspector);
			Raise("NewInspector", inspector.Proxy);
			return inspector.Proxy;
		}

		/// <summary>The open inspector of the item, null when none.</summary>
		internal OutlookInspector Find(OutlookItem item)
		{
			foreach (OutlookInspector inspector in inspectors)
				if (inspector.CurrentItem == item)
					return inspector;
			return null;
		}

		/// <summary>Removes a closed inspector; the last one opened of the rest becomes the active one.</summary>
		internal void Remove(OutlookInspector inspector)
		{
			inspectors.Remove(inspector);
			if (active == inspector)
				active = inspectors.Count > 0 ? inspectors[inspectors.Count - 1] : null;
		}

		#endregion
	}
}
