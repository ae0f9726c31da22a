/*
 * Exposes the word-processing host's application, document, window, e-postage and mail-merge
 * events as designer-visible .NET events on a component. The internal Do methods are the entry
 * points for incoming host events: each one checks whether any handler is attached, builds an
 * event-args object where the host passes values by reference, and invokes the handlers
 * synchronously. For those by-reference events the args start from the host's values, and the
 * handlers' final values are written back to the ref parameters. Any exception from a handler is
 * caught and passed to AddinModule.DoError, so the ref values then stay as the host supplied them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXWordAppEvents
	/// <summary>
	/// This component raises the word-processing host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXWordAppEvents), "Word.bmp")]
	public class OBDELIXWordAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		/// <summary>
		/// Application-category events carry no host object; handlers get the component as sender
		/// and EventArgs.Empty.
		/// </summary>
		[Category("Application")]
		[Description("Occurs when Microsoft Word starts, and when the add-in connects to the events of a running Word.")]
		public event OBDELIXEvents_EventHandler Startup;
		[Category("Application")]
		[Description("Occurs when the user quits Microsoft Word.")]
		public event OBDELIXEvents_EventHandler Quit;
		[Category("Application")]
		[Description("Occurs when a new document is created, when an existing document is opened, or when another document is made the active document.")]
		public event OBDELIXEvents_EventHandler DocumentChange;
		/// <summary>
		/// Handlers of OBDELIXHostActiveObject_EventHandler events receive the host object itself
		/// as the second argument, not an EventArgs, as DoNewDocument shows.
		/// </summary>
		[Category("Document")]
		[Description("Occurs when a new document is created.")]
		public event OBDELIXHostActiveObject_EventHandler NewDocument;
		[Category("Document")]
		[Description("Occurs when a document is opened.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentOpen;
		/// <summary>
		/// All attached handlers share one args object, so a later handler sees, and can undo, a
		/// Cancel set by an earlier one; the host receives whatever Cancel holds after the last
		/// handler.
		/// </summary>
		[Category("Document")]
		[Description("Occurs immediately before any open document closes. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler DocumentBeforeClose;
		[Category("Document")]
		[Description("Occurs before any open document is printed. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler DocumentBeforePrint;
		/// <summary>
		/// The args start from the host's saveAsUI and cancel values, so a handler that changes
		/// neither leaves the host's save behaviour as it was.
		/// </summary>
		[Category("Document")]
		[Description("Occurs before any open document is saved. The handler can cancel the save or decide whether the Save As dialog box is displayed.")]
		public event OBDELIXHostBeforeSave_EventHandler DocumentBeforeSave;
		/// <summary>
		/// Window activation handlers receive the document and the window as two separate
		/// arguments.
		/// </summary>
		[Category("Window")]
		[Description("Occurs when any document window is activated.")]
		public event OBDELIXHostObjects_EventHandler WindowActivate;
		[Category("Window")]
		[Description("Occurs when any document window is deactivated.")]
		public event OBDELIXHostObjects_EventHandler WindowDeactivate;
		[Category("Window")]
		[Description("Occurs when the editing area of a document window is double-clicked, before the default double-click action. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WindowBeforeDoubleClick;
		[Category("Window")]
		[Description("Occurs when the editing area of a document window is right-clicked, before the default right-click action. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WindowBeforeRightClick;
		[Category("Window")]
		[Description("Occurs when the selection changes in the active document window.")]
		public event OBDELIXHostActiveObject_EventHandler WindowSelectionChange;
		[Category("Window")]
		[Description("Occurs when the application window is resized or moved.")]
		public event OBDELIXHostObjects_EventHandler WindowSize;
		/// <summary>
		/// Both e-postage events pass only the document object to their handlers.
		/// </summary>
		[Category("E-Postage")]
		[Description("Occurs when the user clicks E-postage Properties in the Envelopes and Labels dialog box.")]
		public event OBDELIXHostActiveObject_EventHandler EPostagePropertyDialog;
		[Category("E-Postage")]
		[Description("Occurs when the user inserts electronic postage into a document.")]
		public event OBDELIXHostActiveObject_EventHandler EPostageInsert;
		/// <summary>
		/// Handlers receive both the source document and the result document of the merge.
		/// </summary>
		[Category("Mail Merge")]
		[Description("Occurs after all records in a mail merge have merged successfully.")]
		public event OBDELIXHostObjects_EventHandler MailMergeAfterMerge;
		[Category("Mail Merge")]
		[Description("Occurs after each record in the data source successfully merges in a mail merge.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeAfterRecordMerge;
		/// <summary>
		/// The args add the start and end record numbers to the cancel flag; both are 64-bit
		/// values.
		/// </summary>
		[Category("Mail Merge")]
		[Description("Occurs when a merge is executed, before any records merge. This event can be cancelled.")]
		public event OBDELIXMailMergeBeforeMerge_EventHandler MailMergeBeforeMerge;
		[Category("Mail Merge")]
		[Description("Occurs as a merge is executed for each record, before the record merges. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler MailMergeBeforeRecordMerge;
		[Category("Mail Merge")]
		[Description("Occurs when the data source is loaded for a mail merge.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeDataSourceLoad;
		/// <summary>
		/// Uses a Handled flag rather than Cancel; its final value goes back to the host.
		/// </summary>
		[Category("Mail Merge")]
		[Description("Occurs when the user validates the addresses of the data source in the Mail Merge Recipients dialog box.")]
		public event OBDELIXHostHandled_EventHandler MailMergeDataSourceValidate;
		[Category("Mail Merge")]
		[Description("Occurs when the custom button is clicked in the last step of the Mail Merge Wizard.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeWizardSendToCustom;
		/// <summary>
		/// Handlers may change FromState and ToState as well as Handled, and all three reach the
		/// host.
		/// </summary>
		[Category("Mail Merge")]
		[Description("Occurs when the user goes from one step of the Mail Merge Wizard to another.")]
		public event OBDELIXMailMergeWizardStateChange_EventHandler MailMergeWizardStateChange;
		#endregion

		#region Support Members
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXWordAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXWordAppEvents() {InitializeComponent();}

		/// <summary>
		/// Both constructors call this; it allocates the components container.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft Word Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Raised both by the host and by the sink right after it has connected, so handlers also
		/// run when the add-in is loaded into a running host.
		/// </summary>
		internal void DoStartup() {
			// Skipping the call when no handler is attached avoids invoking a null delegate, which
			// would throw and be reported through DoError.
			if (this.Startup != null) {
				try {
					// With several handlers attached, one that throws stops the rest of the
					// invocation list from running.
					Startup(this, EventArgs.Empty);
				}
				catch (Exception exception) {
					// After reporting, the method returns normally, so the host sees no failure
					// from a handler.
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoQuit() {
			if (this.Quit != null) {
				try {
					Quit(this, EventArgs.Empty);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoDocumentChange() {
			if (this.DocumentChange != null) {
				try {
					DocumentChange(this, EventArgs.Empty);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoNewDocument(object doc) {
			if (this.NewDocument != null) {
				try {
					// The host's document object goes straight to the handlers with no wrapping or
					// conversion.
					NewDocument(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoDocumentOpen(object doc) {
			if (this.DocumentOpen != null) {
				try {
					DocumentOpen(this, doc);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The event args start from the host's cancel value; the handler's Cancel is copied back only
		/// when the handler returns normally, so after an exception the host keeps its own value.
		/// </summary>
		internal void DoDocumentBeforeClose(object doc, ref bool cancel) {
			if (this.DocumentBeforeClose != null) {
				try {
					// Example: the host passes cancel false and a handler sets e.Cancel to true,
					// so the host receives true; if the handler throws after setting it, the host
					// still receives false.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(doc, cancel);
					DocumentBeforeClose(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoDocumentBeforePrint(object doc, ref bool cancel) {
			if (this.DocumentBeforePrint != null) {
				try {
					// Same write-back rule as closing: the host's cancel changes only through
					// e.Cancel after every handler has returned.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(doc, cancel);
					DocumentBeforePrint(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Both saveAsUI and cancel are copied back, in that order, only after the handler returns
		/// without throwing.
		/// </summary>
		internal void DoDocumentBeforeSave(object doc, ref bool saveAsUI, ref bool cancel) {
			if (this.DocumentBeforeSave != null) {
				try {
					// Example: the host passes saveAsUI false and cancel false, and a handler sets
					// SaveAsUI to true; the host then receives saveAsUI true and cancel false.
					OBDELIXHostBeforeSaveEventArgs e = new OBDELIXHostBeforeSaveEventArgs(doc, saveAsUI, cancel);
					DocumentBeforeSave(this, e);
					saveAsUI = e.SaveAsUI;
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Two-object events pass the host objects as handler arguments, with nothing to copy back.
		/// </summary>
		internal void DoWindowActivate(object doc, object wn) {
			if (this.WindowActivate != null) {
				try {
					// No args object is built here because nothing flows back to the host.
					WindowActivate(this, doc, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowDeactivate(object doc, object wn) {
			if (this.WindowDeactivate != null) {
				try {
					WindowDeactivate(this, doc, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowBeforeDoubleClick(object sel, ref bool cancel) {
			if (this.WindowBeforeDoubleClick != null) {
				try {
					// For click events the args wrap the selection object instead of a document.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(sel, cancel);
					WindowBeforeDoubleClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowBeforeRightClick(object sel, ref bool cancel) {
			if (this.WindowBeforeRightClick != null) {
				try {
					// Built the same way as the double-click args; only the handler list differs.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(sel, cancel);
					WindowBeforeRightClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowSelectionChange(object sel) {
			if (this.WindowSelectionChange != null) {
				try {
					// The selection object passes straight to the handlers.
					WindowSelectionChange(this, sel);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowSize(object document, object window) {
			if (this.WindowSize != null) {
				try {
					// Parameter names differ from the activation events, but the handler gets the
					// same document and window pair.
					WindowSize(this, document, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoEPostagePropertyDialog(object document) {
			if (this.EPostagePropertyDialog != null) {
				try {
					// Only the document reaches the handler; nothing is returned to the host.
					EPostagePropertyDialog(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoEPostageInsert(object document) {
			if (this.EPostageInsert != null) {
				try {
					// Same shape as the property dialog event: the document in, nothing out.
					EPostageInsert(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeAfterMerge(object document, object documentResult) {
			if (this.MailMergeAfterMerge != null) {
				try {
					// Both the source document and the merge result pass through unchanged.
					MailMergeAfterMerge(this, document, documentResult);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeAfterRecordMerge(object document) {
			if (this.MailMergeAfterRecordMerge != null) {
				try {
					// Raised once per merged record, so the handlers run once for every record in
					// the merge.
					MailMergeAfterRecordMerge(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeBeforeMerge(object document, long startRecord, long endRecord, ref bool cancel) {
			if (this.MailMergeBeforeMerge != null) {
				try {
					// The record range is given to the handlers but only Cancel is read back, so a
					// handler cannot change which records the host merges.
					OBDELIXMailMergeBeforeMergeEventArgs e = new OBDELIXMailMergeBeforeMergeEventArgs(document, startRecord, endRecord, cancel);
					MailMergeBeforeMerge(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeBeforeRecordMerge(object document, ref bool cancel) {
			if (this.MailMergeBeforeRecordMerge != null) {
				try {
					// Raised before each record, so setting Cancel affects only the record under
					// way.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(document, cancel);
					MailMergeBeforeRecordMerge(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeDataSourceLoad(object document) {
			if (this.MailMergeDataSourceLoad != null) {
				try {
					// The document is passed with no return value to the host.
					MailMergeDataSourceLoad(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The handler's Handled value is copied back to the host when the handler returns normally.
		/// </summary>
		internal void DoMailMergeDataSourceValidate(object document, ref bool handled) {
			if (this.MailMergeDataSourceValidate != null) {
				try {
					// Example: the host passes handled false and a handler sets Handled to true,
					// so the host receives true.
					OBDELIXHostHandledEventArgs e = new OBDELIXHostHandledEventArgs(document, handled);
					MailMergeDataSourceValidate(this, e);
					handled = e.Handled;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeWizardSendToCustom(object document) {
			if (this.MailMergeWizardSendToCustom != null) {
				try {
					// Only the document goes to the handler; the host gets nothing back.
					MailMergeWizardSendToCustom(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The host passes both steps and the handled flag by reference, so all three are copied back.
		/// </summary>
		internal void DoMailMergeWizardStateChange(object document, ref int fromState, ref int toState, ref bool handled) {
			if (this.MailMergeWizardStateChange != null) {
				try {
					// Example: the host passes fromState 2, toState 3 and handled false, and a
					// handler sets ToState to 4 and Handled to true; the host receives 2, 4 and
					// true.
					OBDELIXMailMergeWizardStateChangeEventArgs e = new OBDELIXMailMergeWizardStateChangeEventArgs(document, fromState, toState, handled);
					MailMergeWizardStateChange(this, e);
					fromState = e.FromState;
					toState = e.ToState;
					handled = e.Handled;
				}
				catch (Exception exception) {
					// If a handler throws, none of the three values is written back, even ones it
					// had already changed on the args.
					this.AddinModule.DoError(exception);
				}
			}
		}
		#endregion
	}
	#endregion
}
