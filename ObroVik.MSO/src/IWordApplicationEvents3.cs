using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Word's ApplicationEvents3 event interface (Word 2002 and 2003), on which
	/// WordApplicationEvents3_SinkHelper receives the events of the Word Application object. The
	/// sink advises on the connection point of this IID and implements each member, named after the
	/// host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00020A00-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IWordApplicationEvents3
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
		void EPostagePropertyDialog(object document);
		void EPostageInsert(object document);
		void MailMergeAfterMerge(object document, object documentResult);
		void MailMergeAfterRecordMerge(object document);
		void MailMergeBeforeMerge(object document, long startRecord, long endRecord, ref bool cancel);
		void MailMergeBeforeRecordMerge(object document, ref bool cancel);
		void MailMergeDataSourceLoad(object document);
		void MailMergeDataSourceValidate(object document, ref bool handled);
		void MailMergeWizardSendToCustom(object document);
		void MailMergeWizardStateChange(object document, ref int fromState, ref int toState, ref bool handled);
		void WindowSize(object document, object window);
	}
}
