using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ItemsEvents event interface, on which OBDELIXOlItemsEvents_SinkHelper receives the
	/// events of a folder's Items collection. The sink advises on the connection point of this IID
	/// and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00063077-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFolderItemsEvents
	{
		void ItemAdd(object item);
		void ItemChange(object item);
		void ItemRemove();
	}
}
