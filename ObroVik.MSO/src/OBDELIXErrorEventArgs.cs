using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the error event of the add-in module: the exception that add-in code
	/// threw. A handler that sets Handled keeps the module from showing its error message.
	/// </summary>
	public class OBDELIXErrorEventArgs : EventArgs
	{
		private Exception exception;
		private bool handled = false;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="exception">The exception that was thrown.</param>
		public OBDELIXErrorEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		#region Properties
		/// <summary>
		/// The exception that was thrown.
		/// </summary>
		public Exception Exception
		{
			get { return exception; }
		}

		/// <summary>
		/// True if the handler has dealt with the error, so that no message is shown.
		/// </summary>
		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}
		#endregion Properties
	}
}
