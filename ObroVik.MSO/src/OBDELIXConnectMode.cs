namespace ObroVik.MSO
{
	/// <summary>
	/// How the add-in was connected to the host; the values of the host's ext_ConnectMode.
	/// </summary>
	public enum OBDELIXConnectMode
	{
		/// <summary>
		/// Connected after the host had started.
		/// </summary>
		obdelix_cm_AfterStartup = 0,
		/// <summary>
		/// Connected while the host was starting.
		/// </summary>
		obdelix_cm_Startup = 1,
		/// <summary>
		/// Connected by an external client.
		/// </summary>
		obdelix_cm_External = 2,
		/// <summary>
		/// Connected from the command line.
		/// </summary>
		obdelix_cm_CommandLine = 3
	}
}
