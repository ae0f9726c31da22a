// Stand-in for the Office host: the items of an Outlook folder (Items), with the events of ItemsEvents.
using System;
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// The items in a folder of the stand-in Outlook and the connection-point container of their
	/// events (ItemsEvents).
	/// </summary>
	public class OutlookItems : ConnectionPointContainer
	{
		#region Fields

		private readonly OutlookApplication application;
		private readonly OutlookFolder folder;
		private readonly List<OutlookItem> items = new List<OutlookItem>();

		#endregion

		#region Constructors

		internal OutlookItems(OutlookApplication application, OutlookFolder folder)
			: base("00063077-0000-0000-C000-000000000046")
		{
			this.application = application;
			this.folder = folder;
		}

		#endregion

		#region Properties

		/// <summary>Number of items.</summary>
		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>The item at the given 1-based position.</summary>
		public OutlookItem this[int Index]
		{
			get { return items[Index - 1]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a new item of the given OlItemType (omitted: the folder's DefaultItemType) to the
		/// folder and raises ItemAdd(item).
		/// </summary>
		public OutlookItem Add(object Type)
		{
			OutlookItem item = new OutlookItem(application, CommandBarsModel.Omitted(Type) ? folder.DefaultItemType : Convert.ToInt32(Type));
			items.Add(item);
			Raise("ItemAdd", item);
			return item;
		}

		#endregion
	}
}
