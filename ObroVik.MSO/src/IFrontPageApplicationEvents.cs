using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// FrontPage's application event interface, on which FrontPageApplicationEvents_SinkHelper
	/// receives the events of the FrontPage Application object. The sink advises on the connection
	/// point of this IID and implements each member, named after the host event it receives,
	/// explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("F5D15700-E9D8-11D1-B0DF-00C04FA30A8B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFrontPageApplicationEvents
	{
		void OnWebNew(object web);
		void OnWebOpen(object web);
		void OnWebClose(object web, ref bool cancel);
		void OnBeforeWebPublish(object web, string destination, ref bool cancel);
		void OnAfterWebPublish(object web, ref bool success);
		void OnPageNew(object pageWindow);
		void OnPageOpen(object pageWindow);
		void OnPageClose(object pageWindow, ref bool cancel);
		void OnBeforePageSave(object pageWindow, ref bool saveAsUI, ref bool cancel);
		void OnAfterPageSave(object pageWindow, ref bool success);
		void WindowActivate(object webWindow);
		void WindowDeactivate(object webWindow);
	}
}
