using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Publisher's application event interface, on which PublisherApplicationEvents_SinkHelper
	/// receives the events of the Publisher Application object. The sink advises on the connection
	/// point of this IID and implements each member, named after the host event it receives,
	/// explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00021240-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPublisherApplicationEvents
	{
		void WindowActivate(object window);
		void WindowDeactivate(object window);
		void WindowPageChange(object view);
		void Quit();
		void NewDocument(object document);
		void DocumentOpen(object document);
		void DocumentBeforeClose(object document, ref bool cancel);
		void MailMergeAfterMerge(object document);
		void MailMergeAfterRecordMerge(object document);
		void MailMergeBeforeMerge(object document, long startRecord, long endRecord, ref bool cancel);
		void MailMergeBeforeRecordMerge(object document, ref bool cancel);
		void MailMergeDataSourceLoad(object document);
		void MailMergeWizardSendToCustom(object document);
		void MailMergeWizardStateChange(object document, int fromState);
		void MailMergeDataSourceValidate(object document, ref bool handled);
	}
}
