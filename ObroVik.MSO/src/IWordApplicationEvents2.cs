using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Word's ApplicationEvents2 event interface (Word 2000), on which
	/// WordApplicationEvents2_SinkHelper receives the events of the Word Application object. The
	/// sink advises on the connection point of this IID and implements each member, named after the
	/// host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("000209fe-0000-0000-c000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWordApplicationEvents2
	{
		void DocumentBeforeClose(object doc, ref bool cancel);
		void DocumentBeforePrint(object doc, ref bool cancel);
		void DocumentBeforeSave(object doc, ref bool saveAsUI, ref bool cancel);
		void DocumentChange();
		void DocumentOpen(object doc);
		void NewDocument(object doc);
		void Quit();
		void Startup();
		void WindowActivate(object doc, object wn);
		void WindowBeforeDoubleClick(object sel, ref bool cancel);
		void WindowBeforeRightClick(object sel, ref bool cancel);
		void WindowDeactivate(object doc, object wn);
		void WindowSelectionChange(object sel);
	}
}
