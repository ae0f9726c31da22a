using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the event raised before an Outlook explorer switches to another view. The
	/// Cancel value is passed back to Outlook.
	/// </summary>
	public class OBDELIXOlExplorerBeforeViewSwitchEventArgs : EventArgs
	{
		private object explorer;
		private object newView;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="explorer">The explorer.</param>
		/// <param name="newView">The view the explorer switches to.</param>
		/// <param name="cancel">True to keep the explorer in its current view.</param>
		public OBDELIXOlExplorerBeforeViewSwitchEventArgs(object explorer, object newView, bool cancel)
		{
			this.explorer = explorer;
			this.newView = newView;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The explorer.
		/// </summary>
		public object Explorer
		{
			get { return explorer; }
		}

		/// <summary>
		/// The view the explorer switches to.
		/// </summary>
		public object NewView
		{
			get { return newView; }
		}

		/// <summary>
		/// True to keep the explorer in its current view.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
