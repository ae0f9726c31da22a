/*
 * Relays the diagramming host's application, window, document, style, master, page, shape and
 * selection events to designer-attached handlers, with one internal Do method per event. Most
 * methods forward the host object unchanged as the second handler argument. The QueryCancel
 * methods and the keystroke method wrap that object in an args object and write the handler's flag
 * back through a ref bool, which returns to the caller and then to the host. MarkerEvent,
 * EnterScope and ExitScope use handler types that also take scalar arguments, which are passed
 * straight through. Every method does nothing when no handler is attached, and every method
 * reports handler exceptions to AddinModule.DoError instead of letting them escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXVisioAppEvents
	/// <summary>
	/// This component raises the diagramming host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXVisioAppEvents), "Visio.bmp")]
	public class OBDELIXVisioAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		[Category("Application")]
		[Description("Occurs when the Visio application becomes active.")]
		public event OBDELIXHostActiveObject_EventHandler AppActivated;
		[Category("Application")]
		[Description("Occurs when the Visio application becomes inactive.")]
		public event OBDELIXHostActiveObject_EventHandler AppDeactivated;
		[Category("Application")]
		[Description("Occurs when the Visio application object becomes active.")]
		public event OBDELIXHostActiveObject_EventHandler AppObjActivated;
		[Category("Application")]
		[Description("Occurs when the Visio application object becomes inactive.")]
		public event OBDELIXHostActiveObject_EventHandler AppObjDeactivated;
		[Category("Application")]
		[Description("Occurs before the application quits.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeQuit;
		/// <summary>
		/// Unlike BeforeQuit, this uses the before-action handler type. Its handlers get an args
		/// object whose Cancel flows back through DoQueryCancelQuit, while BeforeQuit handlers only
		/// receive the app object.
		/// </summary>
		[Category("Application")]
		[Description("Occurs before the application quits. Setting Cancel to true cancels the quit.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelQuit;
		[Category("Application")]
		[Description("Occurs after a quit was cancelled by a QueryCancelQuit handler.")]
		public event OBDELIXHostActiveObject_EventHandler QuitCanceled;
		[Category("Application")]
		[Description("Occurs before the application enters a modal state.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeModal;
		[Category("Application")]
		[Description("Occurs after the application leaves a modal state.")]
		public event OBDELIXHostActiveObject_EventHandler AfterModal;
		/// <summary>
		/// Uses its own handler type, which takes the sequence number and context string as
		/// separate arguments instead of an args object.
		/// </summary>
		[Category("Application")]
		[Description("Occurs when a marker event queued in the application is processed.")]
		public event OBDELIXVisioMarker_EventHandler MarkerEvent;
		[Category("Application")]
		[Description("Occurs after the application has flushed its event queue.")]
		public event OBDELIXHostActiveObject_EventHandler NoEventsPending;
		[Category("Application")]
		[Description("Occurs after the application has emptied its message queue.")]
		public event OBDELIXHostActiveObject_EventHandler VisioIsIdle;
		[Category("Application")]
		[Description("Occurs before the application forces its queued events to be fired.")]
		public event OBDELIXHostActiveObject_EventHandler MustFlushScopeBeginning;
		[Category("Application")]
		[Description("Occurs after the application has fired its queued events.")]
		public event OBDELIXHostActiveObject_EventHandler MustFlushScopeEnded;
		/// <summary>
		/// EnterScope and ExitScope share the scope handler type. Only ExitScope can pass a final
		/// flag that is not always false.
		/// </summary>
		[Category("Application")]
		[Description("Occurs when an internal command or an undo scope begins.")]
		public event OBDELIXVisioScope_EventHandler EnterScope;
		[Category("Application")]
		[Description("Occurs when an internal command or an undo scope ends.")]
		public event OBDELIXVisioScope_EventHandler ExitScope;
		[Category("Application")]
		[Description("Occurs before the operating system enters a suspended state. Setting Cancel to true cancels the suspension.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelSuspend;
		[Category("Application")]
		[Description("Occurs after a suspension was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler SuspendCanceled;
		[Category("Application")]
		[Description("Occurs before the operating system enters a suspended state.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeSuspend;
		[Category("Application")]
		[Description("Occurs when the operating system resumes from a suspended state.")]
		public event OBDELIXHostActiveObject_EventHandler AfterResume;
		/// <summary>
		/// This is the only event in this class with a Handled flag, which
		/// DoOnKeystrokeMessageForAddon writes back through its ref parameter.
		/// </summary>
		[Category("Application")]
		[Description("Occurs when a keystroke message is sent to an add-on window. Set Handled to true if the add-on has processed the message.")]
		public event OBDELIXHostHandled_EventHandler OnKeystrokeMessageForAddon;
		[Category("Window")]
		[Description("Occurs after a window is opened.")]
		public event OBDELIXHostActiveObject_EventHandler WindowOpened;
		[Category("Window")]
		[Description("Occurs after a window becomes active.")]
		public event OBDELIXHostActiveObject_EventHandler WindowActivated;
		[Category("Window")]
		[Description("Occurs when the size or position of a window changes.")]
		public event OBDELIXHostActiveObject_EventHandler WindowChanged;
		[Category("Window")]
		[Description("Occurs when the zoom level or the scroll position of a window changes.")]
		public event OBDELIXHostActiveObject_EventHandler ViewChanged;
		[Category("Window")]
		[Description("Occurs when the set of selected shapes in a window changes.")]
		public event OBDELIXHostActiveObject_EventHandler SelectionChanged;
		[Category("Window")]
		[Description("Occurs before the selected shapes in a window are deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeWindowSelDelete;
		[Category("Window")]
		[Description("Occurs before a window is about to show a different page.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeWindowPageTurn;
		[Category("Window")]
		[Description("Occurs after a window shows a different page.")]
		public event OBDELIXHostActiveObject_EventHandler WindowTurnedToPage;
		[Category("Window")]
		[Description("Occurs before a window is closed.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeWindowClosed;
		/// <summary>
		/// Paired with WindowCloseCanceled below. This event can change the outcome through Cancel,
		/// while that one only receives the window object.
		/// </summary>
		[Category("Window")]
		[Description("Occurs before a window is closed. Setting Cancel to true keeps the window open.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelWindowClose;
		[Category("Window")]
		[Description("Occurs after the closing of a window was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler WindowCloseCanceled;
		[Category("Document")]
		[Description("Occurs after a document is created.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentCreated;
		[Category("Document")]
		[Description("Occurs after a document is opened.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentOpened;
		[Category("Document")]
		[Description("Occurs after some properties of a document change.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentChanged;
		[Category("Document")]
		[Description("Occurs before a document is saved.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeDocumentSave;
		[Category("Document")]
		[Description("Occurs before a document is saved under a new name.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeDocumentSaveAs;
		[Category("Document")]
		[Description("Occurs after a document is saved.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentSaved;
		[Category("Document")]
		[Description("Occurs after a document is saved under a new name.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentSavedAs;
		[Category("Document")]
		[Description("Occurs after a document enters run mode.")]
		public event OBDELIXHostActiveObject_EventHandler RunModeEntered;
		[Category("Document")]
		[Description("Occurs after a document enters design mode.")]
		public event OBDELIXHostActiveObject_EventHandler DesignModeEntered;
		[Category("Document")]
		[Description("Occurs before a document is closed.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeDocumentClose;
		/// <summary>
		/// Unlike BeforeDocumentClose above, this event's handler type carries a Cancel value back
		/// to the host.
		/// </summary>
		[Category("Document")]
		[Description("Occurs before a document is closed. Setting Cancel to true keeps the document open.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelDocumentClose;
		[Category("Document")]
		[Description("Occurs after the closing of a document was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentCloseCanceled;
		[Category("Style")]
		[Description("Occurs after a style is added to a document.")]
		public event OBDELIXHostActiveObject_EventHandler StyleAdded;
		[Category("Style")]
		[Description("Occurs after the name or a property of a style changes.")]
		public event OBDELIXHostActiveObject_EventHandler StyleChanged;
		[Category("Style")]
		[Description("Occurs before a style is deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeStyleDelete;
		[Category("Style")]
		[Description("Occurs before a style is deleted. Setting Cancel to true keeps the style.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelStyleDelete;
		[Category("Style")]
		[Description("Occurs after the deletion of a style was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler StyleDeleteCanceled;
		[Category("Master")]
		[Description("Occurs after a master is added to a document.")]
		public event OBDELIXHostActiveObject_EventHandler MasterAdded;
		[Category("Master")]
		[Description("Occurs after a property of a master changes.")]
		public event OBDELIXHostActiveObject_EventHandler MasterChanged;
		[Category("Master")]
		[Description("Occurs before a master is deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeMasterDelete;
		[Category("Master")]
		[Description("Occurs before a master is deleted. Setting Cancel to true keeps the master.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelMasterDelete;
		[Category("Master")]
		[Description("Occurs after the deletion of a master was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler MasterDeleteCanceled;
		[Category("Page")]
		[Description("Occurs after a page is added to a document.")]
		public event OBDELIXHostActiveObject_EventHandler PageAdded;
		[Category("Page")]
		[Description("Occurs after the name or a property of a page changes.")]
		public event OBDELIXHostActiveObject_EventHandler PageChanged;
		[Category("Page")]
		[Description("Occurs before a page is deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforePageDelete;
		[Category("Page")]
		[Description("Occurs before a page is deleted. Setting Cancel to true keeps the page.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelPageDelete;
		[Category("Page")]
		[Description("Occurs after the deletion of a page was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler PageDeleteCanceled;
		[Category("Shape")]
		[Description("Occurs after a shape is added to a page, master or group.")]
		public event OBDELIXHostActiveObject_EventHandler ShapeAdded;
		[Category("Shape")]
		[Description("Occurs after a property of a shape that is not stored in a cell changes.")]
		public event OBDELIXHostActiveObject_EventHandler ShapeChanged;
		[Category("Shape")]
		[Description("Occurs after shapes are grouped or a group is ungrouped.")]
		public event OBDELIXHostActiveObject_EventHandler ShapeParentChanged;
		[Category("Shape")]
		[Description("Occurs after the text of a shape changes.")]
		public event OBDELIXHostActiveObject_EventHandler TextChanged;
		[Category("Shape")]
		[Description("Occurs before a shape is opened for text editing.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeShapeTextEdit;
		[Category("Shape")]
		[Description("Occurs after a shape is no longer open for text editing.")]
		public event OBDELIXHostActiveObject_EventHandler ShapeExitedTextEdit;
		[Category("Shape")]
		[Description("Occurs before a shape is deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeShapeDelete;
		[Category("Shape")]
		[Description("Occurs after the value of a cell changes.")]
		public event OBDELIXHostActiveObject_EventHandler CellChanged;
		[Category("Shape")]
		[Description("Occurs after the formula of a cell changes.")]
		public event OBDELIXHostActiveObject_EventHandler FormulaChanged;
		[Category("Shape")]
		[Description("Occurs after connections are made between shapes.")]
		public event OBDELIXHostActiveObject_EventHandler ConnectionsAdded;
		[Category("Shape")]
		[Description("Occurs after connections between shapes are removed.")]
		public event OBDELIXHostActiveObject_EventHandler ConnectionsDeleted;
		[Category("Selection")]
		[Description("Occurs after one or more shapes are added to a document.")]
		public event OBDELIXHostActiveObject_EventHandler SelectionAdded;
		[Category("Selection")]
		[Description("Occurs before selected shapes are deleted.")]
		public event OBDELIXHostActiveObject_EventHandler BeforeSelectionDelete;
		/// <summary>
		/// This is the only selection-delete event whose result is read back; BeforeSelectionDelete
		/// and SelectionDeleteCanceled are notifications only.
		/// </summary>
		[Category("Selection")]
		[Description("Occurs before selected shapes are deleted. Setting Cancel to true keeps the shapes.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelSelectionDelete;
		[Category("Selection")]
		[Description("Occurs after the deletion of selected shapes was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler SelectionDeleteCanceled;
		[Category("Selection")]
		[Description("Occurs before a group is ungrouped. Setting Cancel to true keeps the group.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelUngroup;
		[Category("Selection")]
		[Description("Occurs after the ungrouping of a group was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler UngroupCanceled;
		[Category("Selection")]
		[Description("Occurs before a selection is converted to a group. Setting Cancel to true cancels the conversion.")]
		public event OBDELIXHostBeforeAction_EventHandler QueryCancelConvertToGroup;
		[Category("Selection")]
		[Description("Occurs after the conversion to a group was cancelled.")]
		public event OBDELIXHostActiveObject_EventHandler ConvertToGroupCanceled;
		#endregion

		#region Support Members
		/// <summary>
		/// InitializeComponent assigns this. It is a separate container from the IContainer given
		/// to the first constructor: this component is added to that container, not to its own.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXVisioAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXVisioAppEvents() {InitializeComponent();}

		/// <summary>
		/// Both constructors call this. In the container overload it runs after
		/// container.Add(this), so a null container throws before components is set.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft Visio Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// The app object is neither checked nor cast before it reaches handlers, so handlers must
		/// cast it to the host type themselves.
		/// </summary>
		internal void DoAppActivated(object app) {
			if (this.AppActivated != null) {
				try {
					AppActivated(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has its own handler list, separate from AppActivated, so subscribing to one event
		/// does not deliver the other.
		/// </summary>
		internal void DoAppDeactivated(object app) {
			if (this.AppDeactivated != null) {
				try {
					AppDeactivated(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The AppObj pair is independent of the AppActivated pair even though both forward the
		/// same kind of app argument; each needs its own subscription.
		/// </summary>
		internal void DoAppObjActivated(object app) {
			if (this.AppObjActivated != null) {
				try {
					AppObjActivated(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoAppObjDeactivated(object app) {
			if (this.AppObjDeactivated != null) {
				try {
					AppObjDeactivated(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a pure notification. Unlike DoQueryCancelQuit it has no ref parameter, so its
		/// handlers cannot stop the quit from here.
		/// </summary>
		internal void DoBeforeQuit(object app) {
			if (this.BeforeQuit != null) {
				try {
					BeforeQuit(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The QueryCancel events hand the host's answer to the handler as Cancel. The handler's Cancel
		/// is copied back only when the handler returns normally; true tells the host to cancel.
		/// </summary>
		internal void DoQueryCancelQuit(object app, ref bool pboolRet) {
			// When no handler is attached, pboolRet is left unassigned, and the host's own value
			// returns as it came in.
			if (this.QueryCancelQuit != null) {
				try {
					// A new args object seeded with pboolRet is built on each call. For example,
					// with a host value of false and a handler that sets Cancel to true, true goes
					// back.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(app, pboolRet);
					// All handlers share e, so the Cancel value left by the last handler to run is
					// the one copied back.
					QueryCancelQuit(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					// The exception is reported and the method then ends normally, so the host's
					// callback returns without an exception.
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This takes no ref flag, so its handlers are told of the outcome but cannot alter it.
		/// </summary>
		internal void DoQuitCanceled(object app) {
			if (this.QuitCanceled != null) {
				try {
					QuitCanceled(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// BeforeModal and AfterModal keep separate handler lists, so a component wired to only one
		/// of them receives only that half of the pair.
		/// </summary>
		internal void DoBeforeModal(object app) {
			if (this.BeforeModal != null) {
				try {
					BeforeModal(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoAfterModal(object app) {
			if (this.AfterModal != null) {
				try {
					AfterModal(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The sequence number and the context string are handed on as the host gave them.
		/// </summary>
		internal void DoMarkerEvent(object app, long sequenceNum, string contextString) {
			// sequenceNum stays a long all the way to the handler with no narrowing, and
			// contextString is passed on without a null or empty check.
			if (this.MarkerEvent != null) {
				try {
					MarkerEvent(this, app, sequenceNum, contextString);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// No state is kept between calls, so a handler that needs to know how many times this
		/// fired must keep its own count.
		/// </summary>
		internal void DoNoEventsPending(object app) {
			if (this.NoEventsPending != null) {
				try {
					NoEventsPending(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards only the app object; nothing about the idle state is computed or stored
		/// here.
		/// </summary>
		internal void DoVisioIsIdle(object app) {
			if (this.VisioIsIdle != null) {
				try {
					VisioIsIdle(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// MustFlushScopeBeginning and MustFlushScopeEnded are dispatched independently. This class
		/// does not check that a beginning is matched by an end.
		/// </summary>
		internal void DoMustFlushScopeBeginning(object app) {
			if (this.MustFlushScopeBeginning != null) {
				try {
					MustFlushScopeBeginning(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMustFlushScopeEnded(object app) {
			if (this.MustFlushScopeEnded != null) {
				try {
					MustFlushScopeEnded(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// EnterScope and ExitScope share one handler shape; on entering a scope errOrCancelled is false.
		/// </summary>
		internal void DoEnterScope(object app, long nScopeID, string bstrDescription) {
			// nScopeID and bstrDescription are passed through unchanged. ExitScope passes the same
			// kind of values in the same positions, so handlers can compare IDs across the two
			// events.
			if (this.EnterScope != null) {
				try {
					EnterScope(this, app, nScopeID, bstrDescription, false);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoExitScope(object app, long nScopeID, string bstrDescription, bool bErrOrCancelled) {
			if (this.ExitScope != null) {
				try {
					// bErrOrCancelled is handed on exactly as received; this method does not
					// interpret it.
					ExitScope(this, app, nScopeID, bstrDescription, bErrOrCancelled);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is treated like the other QueryCancel methods even though its parameter is named
		/// lpboolRet: the parameter seeds Cancel, and the handlers' final Cancel replaces it.
		/// </summary>
		internal void DoQueryCancelSuspend(object app, ref bool lpboolRet) {
			if (this.QueryCancelSuspend != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(app, lpboolRet);
					QueryCancelSuspend(this, e);
					lpboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification without a ref flag, so nothing here can reverse the cancelled
		/// suspension.
		/// </summary>
		internal void DoSuspendCanceled(object app) {
			if (this.SuspendCanceled != null) {
				try {
					SuspendCanceled(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards only the app object; unlike DoQueryCancelSuspend, it gives handlers no way
		/// to report back.
		/// </summary>
		internal void DoBeforeSuspend(object app) {
			if (this.BeforeSuspend != null) {
				try {
					BeforeSuspend(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has its own handler list, so wiring BeforeSuspend alone does not produce a call on
		/// resume.
		/// </summary>
		internal void DoAfterResume(object app) {
			if (this.AfterResume != null) {
				try {
					AfterResume(this, app);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The handler's Handled value is copied back to the host, which then treats the keystroke as processed.
		/// </summary>
		internal void DoOnKeystrokeMessageForAddon(object msg, ref bool lpboolRet) {
			// msg is stored in the args without conversion, and the incoming lpboolRet seeds
			// Handled.
			if (this.OnKeystrokeMessageForAddon != null) {
				try {
					OBDELIXHostHandledEventArgs e = new OBDELIXHostHandledEventArgs(msg, lpboolRet);
					OnKeystrokeMessageForAddon(this, e);
					// This is read after every handler returns, so with two handlers the second
					// one's setting decides. False then true returns true; true then false returns
					// false.
					lpboolRet = e.Handled;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the window object as its second argument, as every window notification
		/// below does.
		/// </summary>
		internal void DoWindowOpened(object window) {
			if (this.WindowOpened != null) {
				try {
					WindowOpened(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has a separate handler list from WindowOpened, so a newly opened window produces a
		/// call here only if this event is also wired.
		/// </summary>
		internal void DoWindowActivated(object window) {
			if (this.WindowActivated != null) {
				try {
					WindowActivated(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This gives handlers the window object only; whatever changed about the window is not
		/// passed along.
		/// </summary>
		internal void DoWindowChanged(object window) {
			if (this.WindowChanged != null) {
				try {
					WindowChanged(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Like DoWindowChanged, this forwards the window object alone, with no record of the old
		/// or new view.
		/// </summary>
		internal void DoViewChanged(object window) {
			if (this.ViewChanged != null) {
				try {
					ViewChanged(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive the window object rather than a selection, so they must read the
		/// current selection from that window.
		/// </summary>
		internal void DoSelectionChanged(object window) {
			if (this.SelectionChanged != null) {
				try {
					SelectionChanged(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This also forwards the window object, not the shapes about to be deleted.
		/// </summary>
		internal void DoBeforeWindowSelDelete(object window) {
			if (this.BeforeWindowSelDelete != null) {
				try {
					BeforeWindowSelDelete(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification only, with no ref flag, so handlers cannot prevent the page turn
		/// from here.
		/// </summary>
		internal void DoBeforeWindowPageTurn(object window) {
			if (this.BeforeWindowPageTurn != null) {
				try {
					BeforeWindowPageTurn(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the window object after the turn; this method passes along no page object
		/// of its own.
		/// </summary>
		internal void DoWindowTurnedToPage(object window) {
			if (this.WindowTurnedToPage != null) {
				try {
					WindowTurnedToPage(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so it cannot keep the window open; only DoQueryCancelWindowClose
		/// can.
		/// </summary>
		internal void DoBeforeWindowClosed(object window) {
			if (this.BeforeWindowClosed != null) {
				try {
					BeforeWindowClosed(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// With no handler attached, pboolRet passes back as the host sent it. Otherwise the last
		/// handler's Cancel decides.
		/// </summary>
		internal void DoQueryCancelWindowClose(object window, ref bool pboolRet) {
			if (this.QueryCancelWindowClose != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(window, pboolRet);
					QueryCancelWindowClose(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the window object; no cancel state is passed along.
		/// </summary>
		internal void DoWindowCloseCanceled(object window) {
			if (this.WindowCloseCanceled != null) {
				try {
					WindowCloseCanceled(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The doc object is forwarded untouched, as in every document notification below.
		/// </summary>
		internal void DoDocumentCreated(object doc) {
			if (this.DocumentCreated != null) {
				try {
					DocumentCreated(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has a separate handler list from DocumentCreated, so handlers wired for one event
		/// are not called for the other.
		/// </summary>
		internal void DoDocumentOpened(object doc) {
			if (this.DocumentOpened != null) {
				try {
					DocumentOpened(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive only the document object; this method does not identify which
		/// properties changed.
		/// </summary>
		internal void DoDocumentChanged(object doc) {
			if (this.DocumentChanged != null) {
				try {
					DocumentChanged(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so its handlers cannot stop the save from here.
		/// </summary>
		internal void DoBeforeDocumentSave(object doc) {
			if (this.BeforeDocumentSave != null) {
				try {
					BeforeDocumentSave(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is dispatched separately from DoBeforeDocumentSave, so handlers interested in both
		/// kinds of save must subscribe to both events.
		/// </summary>
		internal void DoBeforeDocumentSaveAs(object doc) {
			if (this.BeforeDocumentSaveAs != null) {
				try {
					BeforeDocumentSaveAs(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the saved document object with no result flag.
		/// </summary>
		internal void DoDocumentSaved(object doc) {
			if (this.DocumentSaved != null) {
				try {
					DocumentSaved(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has its own handler list, separate from DocumentSaved.
		/// </summary>
		internal void DoDocumentSavedAs(object doc) {
			if (this.DocumentSavedAs != null) {
				try {
					DocumentSavedAs(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// RunModeEntered and DesignModeEntered are separate notifications; this class keeps no
		/// record of which mode is current.
		/// </summary>
		internal void DoRunModeEntered(object doc) {
			if (this.RunModeEntered != null) {
				try {
					RunModeEntered(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the document object only; nothing is written back.
		/// </summary>
		internal void DoDesignModeEntered(object doc) {
			if (this.DesignModeEntered != null) {
				try {
					DesignModeEntered(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification variant of the close event, so handlers here cannot keep the
		/// document open.
		/// </summary>
		internal void DoBeforeDocumentClose(object doc) {
			if (this.BeforeDocumentClose != null) {
				try {
					BeforeDocumentClose(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Each call seeds a fresh args object from pboolRet, and the Cancel left by the last
		/// handler to run goes back to the host.
		/// </summary>
		internal void DoQueryCancelDocumentClose(object doc, ref bool pboolRet) {
			if (this.QueryCancelDocumentClose != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(doc, pboolRet);
					QueryCancelDocumentClose(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the document object after a cancelled close, with no flag to change.
		/// </summary>
		internal void DoDocumentCloseCanceled(object doc) {
			if (this.DocumentCloseCanceled != null) {
				try {
					DocumentCloseCanceled(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The style object is forwarded untouched to the handlers.
		/// </summary>
		internal void DoStyleAdded(object style) {
			if (this.StyleAdded != null) {
				try {
					StyleAdded(this, style);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive the style object only, not the name or property that changed.
		/// </summary>
		internal void DoStyleChanged(object style) {
			if (this.StyleChanged != null) {
				try {
					StyleChanged(this, style);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so it cannot keep the style; only DoQueryCancelStyleDelete can.
		/// </summary>
		internal void DoBeforeStyleDelete(object style) {
			if (this.BeforeStyleDelete != null) {
				try {
					BeforeStyleDelete(this, style);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This works like the other QueryCancel methods: pboolRet seeds Cancel and is replaced
		/// only after all handlers return.
		/// </summary>
		internal void DoQueryCancelStyleDelete(object style, ref bool pboolRet) {
			if (this.QueryCancelStyleDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(style, pboolRet);
					QueryCancelStyleDelete(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification only; its handlers see the style object and nothing else.
		/// </summary>
		internal void DoStyleDeleteCanceled(object style) {
			if (this.StyleDeleteCanceled != null) {
				try {
					StyleDeleteCanceled(this, style);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The master object is forwarded untouched, as in every master notification below.
		/// </summary>
		internal void DoMasterAdded(object master) {
			if (this.MasterAdded != null) {
				try {
					MasterAdded(this, master);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has a separate handler list from MasterAdded.
		/// </summary>
		internal void DoMasterChanged(object master) {
			if (this.MasterChanged != null) {
				try {
					MasterChanged(this, master);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so its handlers cannot stop the deletion.
		/// </summary>
		internal void DoBeforeMasterDelete(object master) {
			if (this.BeforeMasterDelete != null) {
				try {
					BeforeMasterDelete(this, master);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Same copy-back as the other QueryCancel methods: the final e.Cancel becomes pboolRet.
		/// </summary>
		internal void DoQueryCancelMasterDelete(object master, ref bool pboolRet) {
			if (this.QueryCancelMasterDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(master, pboolRet);
					QueryCancelMasterDelete(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the master object with nothing written back.
		/// </summary>
		internal void DoMasterDeleteCanceled(object master) {
			if (this.MasterDeleteCanceled != null) {
				try {
					MasterDeleteCanceled(this, master);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The page object is forwarded untouched, as in every page notification below.
		/// </summary>
		internal void DoPageAdded(object page) {
			if (this.PageAdded != null) {
				try {
					PageAdded(this, page);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive the page object only, not the name or property that changed.
		/// </summary>
		internal void DoPageChanged(object page) {
			if (this.PageChanged != null) {
				try {
					PageChanged(this, page);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so it cannot keep the page; only DoQueryCancelPageDelete can.
		/// </summary>
		internal void DoBeforePageDelete(object page) {
			if (this.BeforePageDelete != null) {
				try {
					BeforePageDelete(this, page);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// If no handler is attached, pboolRet returns as the host sent it; otherwise the last
		/// handler's Cancel is returned.
		/// </summary>
		internal void DoQueryCancelPageDelete(object page, ref bool pboolRet) {
			if (this.QueryCancelPageDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(page, pboolRet);
					QueryCancelPageDelete(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the page object with no flag.
		/// </summary>
		internal void DoPageDeleteCanceled(object page) {
			if (this.PageDeleteCanceled != null) {
				try {
					PageDeleteCanceled(this, page);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The shape object is forwarded untouched, as in every shape notification below.
		/// </summary>
		internal void DoShapeAdded(object shape) {
			if (this.ShapeAdded != null) {
				try {
					ShapeAdded(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has a separate handler list from ShapeAdded and TextChanged.
		/// </summary>
		internal void DoShapeChanged(object shape) {
			if (this.ShapeChanged != null) {
				try {
					ShapeChanged(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards only the shape object; the old and new parents are not passed.
		/// </summary>
		internal void DoShapeParentChanged(object shape) {
			if (this.ShapeParentChanged != null) {
				try {
					ShapeParentChanged(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive the shape object, not the text, so they must read the text from the
		/// shape.
		/// </summary>
		internal void DoTextChanged(object shape) {
			if (this.TextChanged != null) {
				try {
					TextChanged(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag, so handlers cannot stop text editing from starting.
		/// </summary>
		internal void DoBeforeShapeTextEdit(object shape) {
			if (this.BeforeShapeTextEdit != null) {
				try {
					BeforeShapeTextEdit(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the shape object once editing has ended; nothing is written back.
		/// </summary>
		internal void DoShapeExitedTextEdit(object shape) {
			if (this.ShapeExitedTextEdit != null) {
				try {
					ShapeExitedTextEdit(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification only; nothing in this class can cancel a shape deletion.
		/// </summary>
		internal void DoBeforeShapeDelete(object shape) {
			if (this.BeforeShapeDelete != null) {
				try {
					BeforeShapeDelete(this, shape);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Both cell events forward the cell object, so handlers can read the value and the formula
		/// from it themselves.
		/// </summary>
		internal void DoCellChanged(object cell) {
			if (this.CellChanged != null) {
				try {
					CellChanged(this, cell);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has a separate handler list from CellChanged, so a change that raises both events
		/// calls each list once.
		/// </summary>
		internal void DoFormulaChanged(object cell) {
			if (this.FormulaChanged != null) {
				try {
					FormulaChanged(this, cell);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the connects object as a whole; individual connections are not split out
		/// here.
		/// </summary>
		internal void DoConnectionsAdded(object connects) {
			if (this.ConnectionsAdded != null) {
				try {
					ConnectionsAdded(this, connects);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This mirrors DoConnectionsAdded with its own handler list.
		/// </summary>
		internal void DoConnectionsDeleted(object connects) {
			if (this.ConnectionsDeleted != null) {
				try {
					ConnectionsDeleted(this, connects);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The selection object is forwarded untouched, as in every selection method below.
		/// </summary>
		internal void DoSelectionAdded(object selection) {
			if (this.SelectionAdded != null) {
				try {
					SelectionAdded(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This has no ref flag; only DoQueryCancelSelectionDelete can keep the shapes.
		/// </summary>
		internal void DoBeforeSelectionDelete(object selection) {
			if (this.BeforeSelectionDelete != null) {
				try {
					BeforeSelectionDelete(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// pboolRet seeds Cancel, and the last handler's Cancel replaces it after all handlers
		/// return.
		/// </summary>
		internal void DoQueryCancelSelectionDelete(object selection, ref bool pboolRet) {
			if (this.QueryCancelSelectionDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(selection, pboolRet);
					QueryCancelSelectionDelete(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the selection object after a cancelled delete, with no flag.
		/// </summary>
		internal void DoSelectionDeleteCanceled(object selection) {
			if (this.SelectionDeleteCanceled != null) {
				try {
					SelectionDeleteCanceled(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Same copy-back as the other QueryCancel methods. With host false and a handler setting
		/// Cancel to true, true goes back.
		/// </summary>
		internal void DoQueryCancelUngroup(object selection, ref bool pboolRet) {
			if (this.QueryCancelUngroup != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(selection, pboolRet);
					QueryCancelUngroup(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This is a notification only; its handlers cannot undo the outcome.
		/// </summary>
		internal void DoUngroupCanceled(object selection) {
			if (this.UngroupCanceled != null) {
				try {
					UngroupCanceled(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Each call builds a fresh args object, so a Cancel set during one conversion query does
		/// not carry into the next.
		/// </summary>
		internal void DoQueryCancelConvertToGroup(object selection, ref bool pboolRet) {
			if (this.QueryCancelConvertToGroup != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(selection, pboolRet);
					QueryCancelConvertToGroup(this, e);
					pboolRet = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This forwards the selection object with nothing written back, like the other Canceled
		/// notifications.
		/// </summary>
		internal void DoConvertToGroupCanceled(object selection) {
			if (this.ConvertToGroupCanceled != null) {
				try {
					ConvertToGroupCanceled(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}
		#endregion
	}
	#endregion
}
