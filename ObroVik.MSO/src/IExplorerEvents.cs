using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ExplorerEvents event interface (Outlook 2000), on which
	/// OlExplorerEvents_SinkHelper receives the events of one explorer. The sink advises on the
	/// connection point of this IID and implements each member, named after the host event it
	/// receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006304F-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExplorerEvents
	{
		void Activate();
		void FolderSwitch();
		void BeforeFolderSwitch(object newFolder, ref bool cancel);
		void ViewSwitch();
		void BeforeViewSwitch(object newView, ref bool cancel);
		void Deactivate();
		void SelectionChange();
		void Close();
	}
}
