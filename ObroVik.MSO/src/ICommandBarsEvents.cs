using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Office's command bars event interface, on which CommandBarsEvents_SinkHelper receives the
	/// OnUpdate event of an Outlook explorer's command bars. The sink advises on the connection
	/// point of this IID and implements each member, named after the host event it receives,
	/// explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("000C0352-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICommandBarsEvents
	{
		void OnUpdate();
	}
}
