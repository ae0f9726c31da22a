using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event that the handler can cancel. It starts uncancelled; the
	/// Cancel value is passed back to the host.
	/// </summary>
	public class OBDELIXCancelEventArgs : EventArgs
	{
		private bool cancel = false;

		#region Properties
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
