using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the MailMergeWizardStateChange event. Where the host passes the values by
	/// reference, FromState, ToState and Handled are passed back to it.
	/// </summary>
	public class OBDELIXMailMergeWizardStateChangeEventArgs : EventArgs
	{
		private object document;
		private int fromState;
		private int toState;
		private bool handled;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="document">The main document of the merge.</param>
		/// <param name="fromState">The wizard step the user leaves.</param>
		/// <param name="toState">The wizard step the user goes to (0 where the host does not pass it).</param>
		/// <param name="handled">True if the handler has handled the step change.</param>
		public OBDELIXMailMergeWizardStateChangeEventArgs(object document, int fromState, int toState, bool handled)
		{
			this.document = document;
			this.fromState = fromState;
			this.toState = toState;
			this.handled = handled;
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
		/// The wizard step the user leaves.
		/// </summary>
		public int FromState
		{
			get { return fromState; }
			set { fromState = value; }
		}

		/// <summary>
		/// The wizard step the user goes to (0 where the host does not pass it).
		/// </summary>
		public int ToState
		{
			get { return toState; }
			set { toState = value; }
		}

		/// <summary>
		/// True if the handler has handled the step change.
		/// </summary>
		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}
		#endregion Properties
	}
}
