using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the event raised before items are pasted in an Outlook explorer. The
	/// Cancel value is passed back to Outlook.
	/// </summary>
	public class OBDELIXOlExplorerBeforeItemPasteEventArgs : EventArgs
	{
		private object clipboardContent;
		private object folder;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="clipboardContent">What is pasted.</param>
		/// <param name="folder">The folder the items are pasted into.</param>
		/// <param name="cancel">True to keep the items from being pasted.</param>
		public OBDELIXOlExplorerBeforeItemPasteEventArgs(object clipboardContent, object folder, bool cancel)
		{
			this.clipboardContent = clipboardContent;
			this.folder = folder;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// What is pasted.
		/// </summary>
		public object ClipboardContent
		{
			get { return clipboardContent; }
		}

		/// <summary>
		/// The folder the items are pasted into.
		/// </summary>
		public object Folder
		{
			get { return folder; }
		}

		/// <summary>
		/// True to keep the items from being pasted.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
