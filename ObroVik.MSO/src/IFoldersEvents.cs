using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's FoldersEvents event interface, on which OBDELIXOlFoldersEvents_SinkHelper receives
	/// the events of a folder's Folders collection. The sink advises on the connection point of
	/// this IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00063076-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFoldersEvents
	{
		void FolderAdd(object folder);
		void FolderChange(object folder);
		void FolderRemove();
	}
}
