using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the Outlook event raised when an item is sent. The Cancel value is passed
	/// back to Outlook.
	/// </summary>
	public class OBDELIXOlItemSendEventArgs : EventArgs
	{
		private object item;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="item">The item that is sent.</param>
		/// <param name="cancel">True to keep the item from being sent.</param>
		public OBDELIXOlItemSendEventArgs(object item, bool cancel)
		{
			this.item = item;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The item that is sent.
		/// </summary>
		public object Item
		{
			get { return item; }
		}

		/// <summary>
		/// True to keep the item from being sent.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
