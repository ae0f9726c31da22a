using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's NameSpaceEvents event interface, on which OlNameSpaceEvents_SinkHelper learns when
	/// a folder's Properties dialog adds its pages. The sink advises on the connection point of
	/// this IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006308C-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INameSpaceEvents
	{
		void OptionsPagesAdd(object pages, object folder);
	}
}
