using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's InspectorsEvents event interface, on which OlInspectorsEvents_SinkHelper learns of
	/// new inspectors. The sink advises on the connection point of this IID and implements each
	/// member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00063079-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IInspectorsEvents
	{
		void NewInspector(object inspector);
	}
}
