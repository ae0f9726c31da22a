using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's ItemEvents event interface (Outlook 2000), on which OBDELIXOlItemEvents_SinkHelper
	/// receives the events of one Outlook item. The sink advises on the connection point of this
	/// IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006303A-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOutlookItemEvents
	{
		void AttachmentAdd(object attachment);
		void AttachmentRead(object attachment);
		void BeforeAttachmentSave(object attachment, ref bool cancel);
		void BeforeCheckNames(ref bool cancel);
		void Close(ref bool cancel);
		void CustomAction(object action, object response, ref bool cancel);
		void CustomPropertyChange(string Name);
		void Forward(object forward, ref bool cancel);
		void Open(ref bool cancel);
		void PropertyChange(string Name);
		void Read();
		void Reply(object response, ref bool cancel);
		void ReplyAll(object response, ref bool cancel);
		void Send(ref bool cancel);
		void Write(ref bool cancel);
	}
}
