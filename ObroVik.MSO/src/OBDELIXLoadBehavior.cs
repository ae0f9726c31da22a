using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// How the host loads the add-in. The value is written as is to the add-in's LoadBehavior
	/// registry value, so the members carry Office's LoadBehavior bits.
	/// </summary>
	[Flags]
	public enum OBDELIXLoadBehavior
	{
		/// <summary>
		/// The add-in is not loaded.
		/// </summary>
		lbDisconnected = 0,
		/// <summary>
		/// The add-in is loaded.
		/// </summary>
		lbConnected = 1,
		/// <summary>
		/// The add-in is loaded when the host starts.
		/// </summary>
		lbLoadAtStartup = 2,
		/// <summary>
		/// The add-in is loaded when the host asks for it.
		/// </summary>
		lbLoadOnDemand = 8,
		/// <summary>
		/// The add-in is loaded once, the next time the host starts.
		/// </summary>
		lbConnectFirstTime = 16
	}
}
