// Stand-in for the Office host: the Outlook application object (Outlook.Application), with its
// namespace, explorers, inspectors and the events of ApplicationEvents and ApplicationEvents_10.

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Outlook: answers by name (Type.InvokeMember) what add-ins ask of Outlook, and is the
	/// connection-point container of Outlook's application events (ApplicationEvents and
	/// ApplicationEvents_10). Starts as Outlook started by the user: one explorer showing the Inbox,
	/// active. Outlook has no command bars of its own; each explorer and inspector window has its own.
	/// </summary>
	public class OutlookApplication : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookNameSpace session;
		private readonly OutlookExplorers explorers;
		private readonly OutlookInspectors inspectors;
		private ConnectionPointContainer activeWindow;
		private readonly string version;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts the stand-in Outlook of the given version ("11.0.0.8217", Outlook 2003, by default;
		/// "9.0" for Outlook 2000, whose events come through the interfaces without _10) with its MAPI
		/// namespace and one active explorer on the Inbox.
		/// </summary>
		public OutlookApplication(string version = "11.0.0.8217")
			: base("0006304E-0000-0000-C000-000000000046", "0006300E-0000-0000-C000-000000000046")
		{
			this.version = version;
			session = new OutlookNameSpace(this);
			explorers = new OutlookExplorers(this);
			inspectors = new OutlookInspectors(this);
			// 6: olFolderInbox.
			OutlookExplorer explorer = explorers.Create(session.GetDefaultFolder(6));
			explorers.Active = explorer;
			activeWindow = explorer;
		}

		#endregion

		#region Properties

		/// <summary>"Outlook", as Outlook names itself.</summary>
		public string Name
		{
			get { return "Outlook"; }
		}

		/// <summary>The version Outlook was started with ("11.0.0.8217": Outlook 2003, whose events come through the _10 interfaces).</summary>
		public string Version
		{
			get { return version; }
		}

		/// <summary>The open explorer windows.</summary>
		public OutlookExplorers Explorers
		{
			get { return explorers; }
		}

		/// <summary>The open inspector windows.</summary>
		public OutlookInspectors Inspectors
		{
			get { return inspectors; }
		}

		/// <summary>
		/// The explorer activated last of those open, null when none is. A method in Outlook; a
		/// property here, as add-ins read it with BindingFlags.GetProperty.
		/// </summary>
		public OutlookExplorer ActiveExplorer
		{
			get { return explorers.Active; }
		}

		/// <summary>
		/// The inspector activated last of those open (its Proxy), null when none is. A method in
		/// Outlook; a property here, as add-ins read it with BindingFlags.GetProperty.
		/// </summary>
		public OutlookInspector ActiveInspector
		{
			get { return inspectors.Active != null ? inspectors.Active.Proxy : null; }
		}

		/// <summary>
		/// The active window, an explorer or an inspector (its Proxy); null when none is open. A
		/// method in Outlook; a property here, as add-ins read it with BindingFlags.GetProperty.
		/// </summary>
		public object ActiveWindow
		{
			get { return activeWindow is OutlookInspector ? ((OutlookInspector)activeWindow).Proxy : activeWindow; }
		}

		#endregion

		#region Methods

		/// <summary>The namespace of the given type; Outlook has only "MAPI".</summary>
		public OutlookNameSpace GetNamespace(string Type)
		{
			return session;
		}

		/// <summary>
		/// Creates a new item of the given OlItemType (0 mail, 1 appointment, 2 contact, 3 task,
		/// 4 journal, 5 note, 6 post, 7 distribution list), in no folder yet.
		/// </summary>
		public OutlookItem CreateItem(int ItemType)
		{
			return new OutlookItem(this, ItemType);
		}

		/// <summary>
		/// Opens the Options dialog: raises OptionsPagesAdd(pages) and hands back the pages the
		/// add-ins added.
		/// </summary>
		public OutlookPropertyPages ShowOptions()
		{
			OutlookPropertyPages pages = new OutlookPropertyPages();
			Raise("OptionsPagesAdd", pages);
			return pages;
		}

		/// <summary>
		/// Makes an explorer or inspector the active window: raises Deactivate on the window active
		/// so far and Activate on this one. Nothing happens for the window already active.
		/// </summary>
		internal void Activate(ConnectionPointContainer window)
		{
			if (window == activeWindow)
				return;
			ConnectionPointContainer previous = activeWindow;
			activeWindow = window;
			if (previous != null)
				previous.Raise("Deactivate");
			window.Raise("Activate");
		}

		/// <summary>
		/// Takes a closed window out of the active ones: the explorer, else the inspector, activated
		/// last of the rest becomes the active window, without events.
		/// </summary>
		internal void Closed(ConnectionPointContainer window)
		{
			if (activeWindow == window)
				activeWindow = explorers.Active != null ? (ConnectionPointContainer)explorers.Active : inspectors.Active;
		}

		#endregion
	}
}
