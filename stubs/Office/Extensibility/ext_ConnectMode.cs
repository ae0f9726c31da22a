// Stand-in for the Office host: Extensibility.ext_ConnectMode of Extensibility.dll.

namespace Extensibility
{
	/// <summary>
	/// How the add-in was loaded (argument of IDTExtensibility2.OnConnection).
	/// </summary>
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup = 0,
		ext_cm_Startup = 1,
		ext_cm_External = 2,
		ext_cm_CommandLine = 3,
		ext_cm_Solution = 4,
		ext_cm_UISetup = 5
	}
}
