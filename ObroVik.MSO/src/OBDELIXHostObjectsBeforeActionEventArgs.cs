using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a cancelable host event that hands on two host objects, such as the
	/// worksheet and the range of a double-click. The Cancel value is passed back to the host.
	/// </summary>
	public class OBDELIXHostObjectsBeforeActionEventArgs : EventArgs
	{
		private object hostObj;
		private object relatedObj;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="hostObj">The first host object of the event (for example, the worksheet).</param>
		/// <param name="relatedObj">The second host object of the event (for example, the range).</param>
		/// <param name="cancel">True to cancel the host's action.</param>
		public OBDELIXHostObjectsBeforeActionEventArgs(object hostObj, object relatedObj, bool cancel)
		{
			this.hostObj = hostObj;
			this.relatedObj = relatedObj;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The first host object of the event (for example, the worksheet).
		/// </summary>
		public object HostObj
		{
			get { return hostObj; }
		}

		/// <summary>
		/// The second host object of the event (for example, the range).
		/// </summary>
		public object RelatedObj
		{
			get { return relatedObj; }
		}

		/// <summary>
		/// True to cancel the host's action.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
