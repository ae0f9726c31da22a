using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ExplorersEvents event interface, on which OlExplorersEvents_SinkHelper learns of
	/// new explorers. The sink advises on the connection point of this IID and implements each
	/// member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00063078-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExplorersEvents
	{
		void NewExplorer(object explorer);
	}
}
