using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ExplorerEvents_10 event interface (Outlook 2002 and 2003), on which
	/// OlExplorerEvents_10_SinkHelper receives the events of one explorer. The members that return
	/// int report 0 to Outlook. The sink advises on the connection point of this IID and implements
	/// each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006300F-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExplorerEvents_10
	{
		int Activate();
		int FolderSwitch();
		int BeforeFolderSwitch(object newFolder, ref bool cancel);
		int ViewSwitch();
		int BeforeViewSwitch(object newView, ref bool cancel);
		int Deactivate();
		int SelectionChange();
		int Close();
		int BeforeMaximize(ref bool cancel);
		int BeforeMinimize(ref bool cancel);
		int BeforeMove(ref bool cancel);
		int BeforeSize(ref bool cancel);
		void BeforeItemCopy(ref bool cancel);
		void BeforeItemCut(ref bool cancel);
		void BeforeItemPaste(object clipboardContent, object folder, ref bool cancel);
	}
}
