using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event raised before a document is saved. The SaveAsUI and Cancel
	/// values are passed back to the host.
	/// </summary>
	public class OBDELIXHostBeforeSaveEventArgs : EventArgs
	{
		private object hostObj;
		private bool saveAsUI;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="hostObj">The document that is saved, or null if the host passes none.</param>
		/// <param name="saveAsUI">True if the Save As dialog box is shown.</param>
		/// <param name="cancel">True to keep the document from being saved.</param>
		public OBDELIXHostBeforeSaveEventArgs(object hostObj, bool saveAsUI, bool cancel)
		{
			this.hostObj = hostObj;
			this.saveAsUI = saveAsUI;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The document that is saved, or null if the host passes none.
		/// </summary>
		public object HostObj
		{
			get { return hostObj; }
		}

		/// <summary>
		/// True if the Save As dialog box is shown.
		/// </summary>
		public bool SaveAsUI
		{
			get { return saveAsUI; }
			set { saveAsUI = value; }
		}

		/// <summary>
		/// True to keep the document from being saved.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
