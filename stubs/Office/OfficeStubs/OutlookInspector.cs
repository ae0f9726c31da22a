// Stand-in for the Office host: an Outlook inspector window (Inspector), with its command bars, its item
// and the events of InspectorEvents and InspectorEvents_10.
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// An inspector window of the stand-in Outlook, showing an item, and the connection-point
	/// container of its events (InspectorEvents and InspectorEvents_10). Each inspector has command
	/// bars of its own, with the built-in bars "Menu Bar" and "Standard".
	/// </summary>
	public class OutlookInspector : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		private readonly OutlookItem item;
		private readonly CommandBarsModel commandBars = new CommandBarsModel();
		private OutlookInspector proxy;

		#endregion

		#region Constructors

		internal OutlookInspector(OutlookApplication application, OutlookItem item)
			: base("0006307D-0000-0000-C000-000000000046", "0006302A-0000-0000-C000-000000000046")
		{
			this.application = application;
			this.item = item;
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

		/// <summary>The item shown.</summary>
		public OutlookItem CurrentItem
		{
			get { return item; }
		}

		/// <summary>
		/// The inspector as Outlook hands it to add-ins: a ComObjectProxy answering QueryInterface for
		/// _Inspector (IID 00063005), the same one for the inspector's lifetime.
		/// </summary>
		internal OutlookInspector Proxy
		{
			get
			{
				if (proxy == null)
					proxy = (OutlookInspector)new ComObjectProxy(this, "00063005-0000-0000-C000-000000000046").GetTransparentProxy();
				return proxy;
			}
		}

		#endregion

		#region Methods

		/// <summary>Makes the inspector the active window: raises Deactivate on the window active so far, then Activate.</summary>
		public void Activate()
		{
			application.Inspectors.Active = this;
			application.Activate(this);
		}

		/// <summary>Shows the inspector and makes it the active window (Activate).</summary>
		public void Display()
		{
			Activate();
		}

		/// <summary>
		/// Closes the inspector: raises Close and removes it from the open inspectors. SaveMode
		/// (OlInspectorClose) is not used: the stand-in keeps the item as it is.
		/// </summary>
		public void Close(int SaveMode)
		{
			Raise("Close");
			application.Inspectors.Remove(this);
			application.Closed(this);
		}

		#endregion
	}
}
