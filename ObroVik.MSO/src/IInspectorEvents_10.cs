using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's InspectorEvents_10 event interface (Outlook 2002 and 2003), on which
	/// OlInspectorEvents_10_SinkHelper receives the events of one inspector. Every member reports 0
	/// to Outlook. The sink advises on the connection point of this IID and implements each member,
	/// named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006302A-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IInspectorEvents_10
	{
		int Activate();
		int Deactivate();
		int Close();
		int BeforeMaximize(ref bool cancel);
		int BeforeMinimize(ref bool cancel);
		int BeforeMove(ref bool cancel);
		int BeforeSize(ref bool cancel);
	}
}
