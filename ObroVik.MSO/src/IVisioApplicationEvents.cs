/*
 * Declares the dispatch-only event interface of the diagram host's application object. It has one
 * void member per event, and each receives the host object the event concerns as an untyped
 * object. Because the interface type is InterfaceIsIDispatch, the host calls these members through
 * IDispatch rather than through a vtable. Members with a ref bool parameter are the only ones that
 * can hand a value back to the host, since none of them returns anything.
 */
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Visio's EApplication event interface, on which VisioApplicationEvents_SinkHelper receives
	/// the events of the Visio Application object. The sink advises on the connection point of this
	/// IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("000D0B00-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVisioApplicationEvents
	{
		/// <summary>
		/// The app parameter is typed object, so an implementer must cast or late-bind it to reach
		/// any host members.
		/// </summary>
		void AppActivated(object app);
		void AppDeactivated(object app);
		void AppObjActivated(object app);
		void AppObjDeactivated(object app);
		void BeforeQuit(object app);
		void BeforeModal(object app);
		void AfterModal(object app);
		/// <summary>
		/// From here on the parameter name gives the kind of host object that arrives: window, doc,
		/// style, master, page, shape, selection, cell or connects. All of them are passed as
		/// object.
		/// </summary>
		void WindowOpened(object window);
		void SelectionChanged(object window);
		void BeforeWindowClosed(object window);
		void WindowActivated(object window);
		void BeforeWindowSelDelete(object window);
		void BeforeWindowPageTurn(object window);
		void WindowTurnedToPage(object window);
		void DocumentOpened(object doc);
		void DocumentCreated(object doc);
		void DocumentSaved(object doc);
		void DocumentSavedAs(object doc);
		void DocumentChanged(object doc);
		void BeforeDocumentClose(object doc);
		void StyleAdded(object style);
		void StyleChanged(object style);
		void BeforeStyleDelete(object style);
		void MasterAdded(object master);
		void MasterChanged(object master);
		void BeforeMasterDelete(object master);
		void PageAdded(object page);
		void PageChanged(object page);
		void BeforePageDelete(object page);
		void ShapeAdded(object shape);
		void BeforeSelectionDelete(object selection);
		void ShapeChanged(object shape);
		void SelectionAdded(object selection);
		void BeforeShapeDelete(object shape);
		void TextChanged(object shape);
		void CellChanged(object cell);
		/// <summary>
		/// Besides the application object, this member gets a sequence number and a context string,
		/// both passed by value, so nothing flows back to the host.
		/// </summary>
		void MarkerEvent(object app, long SequenceNum, string ContextString);
		void NoEventsPending(object app);
		void VisioIsIdle(object app);
		void MustFlushScopeBeginning(object app);
		void MustFlushScopeEnded(object app);
		void RunModeEntered(object doc);
		void DesignModeEntered(object doc);
		void BeforeDocumentSave(object doc);
		void BeforeDocumentSaveAs(object doc);
		void FormulaChanged(object cell);
		void ConnectionsAdded(object connects);
		void ConnectionsDeleted(object connects);
		/// <summary>
		/// EnterScope and ExitScope take the same scope ID and description parameters; only
		/// ExitScope adds a bErrOrCancelled flag.
		/// </summary>
		void EnterScope(object app, long nScopeID, string bstrDescription);
		void ExitScope(object app, long nScopeID, string bstrDescription, bool bErrOrCancelled);
		/// <summary>
		/// The ref bool is the one value an implementer can write back, and whatever it holds when
		/// the member returns is what the host reads.
		/// </summary>
		void QueryCancelQuit(object app, ref bool pboolRet);
		void QuitCanceled(object app);
		void WindowChanged(object window);
		void ViewChanged(object window);
		void QueryCancelWindowClose(object window, ref bool pboolRet);
		void WindowCloseCanceled(object window);
		void QueryCancelDocumentClose(object doc, ref bool pboolRet);
		void DocumentCloseCanceled(object doc);
		void QueryCancelStyleDelete(object style, ref bool pboolRet);
		void StyleDeleteCanceled(object style);
		void QueryCancelMasterDelete(object master, ref bool pboolRet);
		void MasterDeleteCanceled(object master);
		void QueryCancelPageDelete(object page, ref bool pboolRet);
		void PageDeleteCanceled(object page);
		void ShapeParentChanged(object shape);
		void BeforeShapeTextEdit(object shape);
		void ShapeExitedTextEdit(object shape);
		void QueryCancelSelectionDelete(object selection, ref bool pboolRet);
		void SelectionDeleteCanceled(object selection);
		void QueryCancelUngroup(object selection, ref bool pboolRet);
		void UngroupCanceled(object selection);
		void QueryCancelConvertToGroup(object selection, ref bool pboolRet);
		void ConvertToGroupCanceled(object selection);
		/// <summary>
		/// Follows the same ref-bool pattern as the other QueryCancel members, with the parameter
		/// named lpboolRet.
		/// </summary>
		void QueryCancelSuspend(object app, ref bool lpboolRet);
		void SuspendCanceled(object app);
		void BeforeSuspend(object app);
		void AfterResume(object app);
		/// <summary>
		/// Takes a msg object rather than a host document object, and also returns a flag through
		/// lpboolRet.
		/// </summary>
		void OnKeystrokeMessageForAddon(object msg, ref bool lpboolRet);
	}
}
