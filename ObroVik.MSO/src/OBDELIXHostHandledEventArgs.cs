using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event whose handler tells the host that it has handled the event.
	/// The Handled value is passed back to the host.
	/// </summary>
	public class OBDELIXHostHandledEventArgs : EventArgs
	{
		private object hostObj;
		private bool handled;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="hostObj">The host object of the event.</param>
		/// <param name="handled">True if the handler has handled the event.</param>
		public OBDELIXHostHandledEventArgs(object hostObj, bool handled)
		{
			this.hostObj = hostObj;
			this.handled = handled;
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
		/// True if the handler has handled the event.
		/// </summary>
		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}
		#endregion Properties
	}
}
