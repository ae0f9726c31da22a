// Stand-in for the Office host: Extensibility.ext_DisconnectMode of Extensibility.dll.

namespace Extensibility
{
	/// <summary>
	/// Why the add-in is unloaded (argument of IDTExtensibility2.OnDisconnection).
	/// </summary>
	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown = 0,
		ext_dm_UserClosed = 1,
		ext_dm_UISetupComplete = 2,
		ext_dm_SolutionClosed = 3
	}
}
