namespace ObroVik.MSO
{
	/// <summary>
	/// How the add-in was disconnected from the host; the values of the host's ext_DisconnectMode.
	/// </summary>
	public enum OBDELIXDisconnectMode
	{
		/// <summary>
		/// The host is shutting down.
		/// </summary>
		obdelix_dm_HostShutdown = 0,
		/// <summary>
		/// The user unloaded the add-in.
		/// </summary>
		obdelix_dm_UserClosed = 1
	}
}
