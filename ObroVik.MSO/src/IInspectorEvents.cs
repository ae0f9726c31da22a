using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's InspectorEvents event interface (Outlook 2000), on which
	/// OlInspectorEvents_SinkHelper receives the events of one inspector. The sink advises on the
	/// connection point of this IID and implements each member, named after the host event it
	/// receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006307D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IInspectorEvents
	{
		void Activate();
		void Deactivate();
		void Close();
	}
}
