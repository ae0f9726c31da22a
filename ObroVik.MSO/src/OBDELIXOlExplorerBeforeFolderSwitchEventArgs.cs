using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the event raised before an Outlook explorer switches to another folder.
	/// The Cancel value is passed back to Outlook.
	/// </summary>
	public class OBDELIXOlExplorerBeforeFolderSwitchEventArgs : EventArgs
	{
		private object explorer;
		private object newFolder;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="explorer">The explorer.</param>
		/// <param name="newFolder">The folder the explorer switches to.</param>
		/// <param name="cancel">True to keep the explorer in its current folder.</param>
		public OBDELIXOlExplorerBeforeFolderSwitchEventArgs(object explorer, object newFolder, bool cancel)
		{
			this.explorer = explorer;
			this.newFolder = newFolder;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The explorer.
		/// </summary>
		public object Explorer
		{
			get { return explorer; }
		}

		/// <summary>
		/// The folder the explorer switches to.
		/// </summary>
		public object NewFolder
		{
			get { return newFolder; }
		}

		/// <summary>
		/// True to keep the explorer in its current folder.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
