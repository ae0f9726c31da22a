using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the MailMergeBeforeMerge event. The Cancel value is passed back to the host.
	/// </summary>
	public class OBDELIXMailMergeBeforeMergeEventArgs : EventArgs
	{
		private object document;
		private long startRecord;
		private long endRecord;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="document">The main document of the merge.</param>
		/// <param name="startRecord">The first data source record to be merged.</param>
		/// <param name="endRecord">The last data source record to be merged.</param>
		/// <param name="cancel">True to stop the merge before it starts.</param>
		public OBDELIXMailMergeBeforeMergeEventArgs(object document, long startRecord, long endRecord, bool cancel)
		{
			this.document = document;
			this.startRecord = startRecord;
			this.endRecord = endRecord;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The main document of the merge.
		/// </summary>
		public object Document
		{
			get { return document; }
		}

		/// <summary>
		/// The first data source record to be merged.
		/// </summary>
		public long StartRecord
		{
			get { return startRecord; }
		}

		/// <summary>
		/// The last data source record to be merged.
		/// </summary>
		public long EndRecord
		{
			get { return endRecord; }
		}

		/// <summary>
		/// True to stop the merge before it starts.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
