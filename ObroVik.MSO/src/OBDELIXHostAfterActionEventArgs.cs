using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event raised after an action on a host object.
	/// </summary>
	public class OBDELIXHostAfterActionEventArgs : EventArgs
	{
		private object hostObj;
		private bool success;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="hostObj">The host object of the event.</param>
		/// <param name="success">True if the action succeeded.</param>
		public OBDELIXHostAfterActionEventArgs(object hostObj, bool success)
		{
			this.hostObj = hostObj;
			this.success = success;
		}

		#region Properties
		/// <summary>
		/// The host object of the event.
		/// </summary>
		public object HostObj
		{
			get { return hostObj; }
		}

		/// <summary>
		/// True if the action succeeded.
		/// </summary>
		public bool Success
		{
			get { return success; }
		}
		#endregion Properties
	}
}
