// Stand-in for the Office host: an Outlook folder (MAPIFolder), with its items and subfolders.
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeStubs
{
	/// <summary>
	/// A folder of the stand-in Outlook. It implements MAPIFolder, so it answers QueryInterface for
	/// the folder IID (00063006) as an Outlook folder does, and the namespace does not.
	/// </summary>
	public class OutlookFolder : Outlook.MAPIFolder
	{
		#region Fields

		private readonly object parent;
		private readonly string name;
		private readonly int defaultItemType;
		private readonly OutlookItems items;
		private readonly OutlookFolders folders;

		#endregion

		#region Constructors

		internal OutlookFolder(OutlookApplication application, object parent, string name, int defaultItemType)
		{
			this.parent = parent;
			this.name = name;
			this.defaultItemType = defaultItemType;
			items = new OutlookItems(application, this);
			folders = new OutlookFolders(application, this);
		}

		#endregion

		#region Properties

		/// <summary>Name of the folder.</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>The folder above, or the namespace for a top folder.</summary>
		public object Parent
		{
			get { return parent; }
		}

		/// <summary>OlItemType of the folder's items (0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note).</summary>
		public int DefaultItemType
		{
			get { return defaultItemType; }
		}

		/// <summary>The items in the folder.</summary>
		public OutlookItems Items
		{
			get { return items; }
		}

		/// <summary>The subfolders.</summary>
		public OutlookFolders Folders
		{
			get { return folders; }
		}

		#endregion
	}
}
