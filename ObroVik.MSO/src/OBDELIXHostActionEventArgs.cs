using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for a host event raised before a window action. The Cancel value is passed
	/// back to the host.
	/// </summary>
	public class OBDELIXHostActionEventArgs : EventArgs
	{
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="cancel">True to cancel the action.</param>
		public OBDELIXHostActionEventArgs(bool cancel)
		{
			this.cancel = cancel;
		}

		#region Properties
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
