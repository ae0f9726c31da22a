using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ApplicationEvents event interface (Outlook 2000), on which
	/// OlApplicationEvents_SinkHelper receives the events of the Outlook Application object. The
	/// sink advises on the connection point of this IID and implements each member, named after the
	/// host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006304E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOutlookApplicationEvents
	{
		void ItemSend(object item, ref bool cancel);
		void NewMail();
		void Reminder(object item);
		void OptionsPagesAdd(object pages);
		void Startup();
		void Quit();
	}
}
