using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ApplicationEvents_10 event interface (Outlook 2002 and 2003), on which
	/// OlApplicationEvents_10_SinkHelper receives the events of the Outlook Application object. The
	/// members that return int report 0 to Outlook. The sink advises on the connection point of
	/// this IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006300E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOutlookApplicationEvents_10
	{
		int ItemSend(object item, ref bool cancel);
		int NewMail();
		int Reminder(object item);
		int OptionsPagesAdd(object pages);
		int Startup();
		int Quit();
		void AdvancedSearchComplete(object searchObject);
		void AdvancedSearchStopped(object searchObject);
		void MAPILogonComplete();
	}
}
