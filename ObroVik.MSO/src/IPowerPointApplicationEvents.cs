using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// PowerPoint's EApplication event interface, on which PowerPointApplicationEvents_SinkHelper
	/// receives the events of the PowerPoint Application object. Every member reports 0 to
	/// PowerPoint. The sink advises on the connection point of this IID and implements each member,
	/// named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("914934C2-5A91-11CF-8700-00AA0060263B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPowerPointApplicationEvents
	{
		int WindowSelectionChange(object Selection);
		int WindowBeforeRightClick(object Selection, ref bool Cancel);
		int WindowBeforeDoubleClick(object Selection, ref bool Cancel);
		int PresentationClose(object Presentation);
		int PresentationSave(object Presentation);
		int PresentationOpen(object Presentation);
		int NewPresentation(object Presentation);
		int PresentationNewSlide(object Slide);
		int WindowActivate(object Presentation, object Wn);
		int WindowDeactivate(object Presentation, object Wn);
		int SlideShowBegin(object Wn);
		int SlideShowNextBuild(object Wn);
		int SlideShowNextSlide(object Wn);
		int SlideShowEnd(object Presentation);
		int PresentationPrint(object Presentation);
		int SlideSelectionChanged(object SldRange);
		int ColorSchemeChanged(object SldRange);
		int PresentationBeforeSave(object Presentation, ref bool Cancel);
		int SlideShowNextClick(object Wn, object nEffect);
		int AfterNewPresentation(object Presentation);
		int AfterPresentationOpen(object Presentation);
		int PresentationSync(object Presentation, object SyncEventType);
	}
}
