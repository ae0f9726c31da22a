// Stand-in for the Office host: an Outlook item (MailItem, AppointmentItem, ContactItem, ...), with the
// events of ItemEvents and ItemEvents_10.

namespace OfficeStubs
{
	/// <summary>
	/// An item of the stand-in Outlook, of any kind (its Class tells which), and the connection-point
	/// container of its events (ItemEvents and ItemEvents_10).
	/// </summary>
	public class OutlookItem : ConnectionPointContainer
	{
		#region Fields

		/// <summary>OlObjectClass of the items of each OlItemType: mail 43, appointment 26, contact 40,
		/// task 48, journal 42, note 44, post 45, distribution list 69.</summary>
		private static readonly int[] itemClasses = { 43, 26, 40, 48, 42, 44, 45, 69 };

		private readonly OutlookApplication application;
		private readonly int itemClass;
		private string subject = "";
		private bool sent;

		#endregion

		#region Constructors

		internal OutlookItem(OutlookApplication application, int itemType)
			: base("0006303A-0000-0000-C000-000000000046", "0006302B-0000-0000-C000-000000000046")
		{
			this.application = application;
			itemClass = itemClasses[itemType];
		}

		#endregion

		#region Properties

		/// <summary>OlObjectClass of the item (43 for mail, 26 appointment, 40 contact, 48 task, ...).</summary>
		public int Class
		{
			get { return itemClass; }
		}

		/// <summary>Subject of the item.</summary>
		public string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		/// <summary>True once the item was sent.</summary>
		public bool Sent
		{
			get { return sent; }
		}

		/// <summary>
		/// The inspector showing the item (its Proxy); when none is open, a new one (Inspectors.Add,
		/// which raises NewInspector).
		/// </summary>
		public OutlookInspector GetInspector
		{
			get
			{
				OutlookInspector inspector = application.Inspectors.Find(this);
				return inspector != null ? inspector.Proxy : application.Inspectors.Add(this);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sends the item: raises the item's Send(ref cancel), then, unless cancelled, the
		/// application's ItemSend(item, ref cancel); the item is sent only when neither was cancelled.
		/// </summary>
		public void Send()
		{
			object[] args = { false };
			Raise("Send", args);
			if ((bool)args[0])
				return;
			args = new object[] { this, false };
			application.Raise("ItemSend", args);
			sent = !(bool)args[1];
		}

		#endregion
	}
}
