using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the event in which an Outlook property page reports whether it has unsaved
	/// changes. The Dirty value is returned to Outlook.
	/// </summary>
	public class OBDELIXDirtyEventArgs : EventArgs
	{
		private bool dirty = false;

		#region Properties
		/// <summary>
		/// True if the page has changes that are not applied yet.
		/// </summary>
		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}
		#endregion Properties
	}
}
