using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the FrontPage event raised before a web is published. The Cancel value is
	/// passed back to FrontPage.
	/// </summary>
	public class OBDELIXFrontPageBeforeWebPublishEventArgs : EventArgs
	{
		private object web;
		private string destination;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="web">The web that is published.</param>
		/// <param name="destination">The location the web is published to.</param>
		/// <param name="cancel">True to keep the web from being published.</param>
		public OBDELIXFrontPageBeforeWebPublishEventArgs(object web, string destination, bool cancel)
		{
			this.web = web;
			this.destination = destination;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The web that is published.
		/// </summary>
		public object Web
		{
			get { return web; }
		}

		/// <summary>
		/// The location the web is published to.
		/// </summary>
		public string Destination
		{
			get { return destination; }
		}

		/// <summary>
		/// True to keep the web from being published.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
