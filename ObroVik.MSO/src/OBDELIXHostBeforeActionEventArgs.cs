using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event raised before an action on a host object. The Cancel value is
	/// passed back to the host.
	/// </summary>
	public class OBDELIXHostBeforeActionEventArgs : EventArgs
	{
		private object hostObj;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="hostObj">The host object of the event, or null if the host passes none.</param>
		/// <param name="cancel">True to cancel the action.</param>
		public OBDELIXHostBeforeActionEventArgs(object hostObj, bool cancel)
		{
			this.hostObj = hostObj;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The host object of the event, or null if the host passes none.
		/// </summary>
		public object HostObj
		{
			get { return hostObj; }
		}

		/// <summary>
		/// True to cancel the action.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
