/*
 * Relays each desktop-publishing host event to the handlers attached in the designer, with one
 * internal Do method per event that the host's callback code calls. A Do method returns at once
 * when no handler is attached. Otherwise it invokes the handlers inside a try block, and the catch
 * hands any exception to AddinModule.DoError. Plain notifications pass the host object straight
 * through as the second handler argument. The cancellable and handled events wrap that object in
 * an args object and write the handler's flag back to the caller through a ref parameter. The only
 * state is the handler lists and a component container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXPublisherAppEvents
	/// <summary>
	/// This component raises the desktop-publishing host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXPublisherAppEvents), "Publisher.bmp")]
	public class OBDELIXPublisherAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		/// <summary>
		/// Quit is the only event here whose handlers receive EventArgs.Empty instead of a host
		/// object, because DoQuit is given no argument to forward.
		/// </summary>
		[Category("Application")]
		[Description("Occurs when the user quits Microsoft Publisher.")]
		public event OBDELIXEvents_EventHandler Quit;
		[Category("Window")]
		[Description("Occurs when the application window is activated.")]
		public event OBDELIXHostActiveObject_EventHandler WindowActivate;
		[Category("Window")]
		[Description("Occurs when the application window is deactivated.")]
		public event OBDELIXHostActiveObject_EventHandler WindowDeactivate;
		[Category("Window")]
		[Description("Occurs when the page shown in the window changes.")]
		public event OBDELIXHostActiveObject_EventHandler WindowPageChange;
		[Category("Document")]
		[Description("Occurs when a new publication is created.")]
		public event OBDELIXHostActiveObject_EventHandler NewDocument;
		[Category("Document")]
		[Description("Occurs when a publication is opened.")]
		public event OBDELIXHostActiveObject_EventHandler DocumentOpen;
		/// <summary>
		/// Uses a before-action handler type so that handlers can set Cancel; the value reaches the
		/// host only through the ref parameter of DoDocumentBeforeClose.
		/// </summary>
		[Category("Document")]
		[Description("Occurs immediately before any open publication closes. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler DocumentBeforeClose;
		[Category("Mail Merge")]
		[Description("Occurs after all records in a mail merge have merged successfully.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeAfterMerge;
		[Category("Mail Merge")]
		[Description("Occurs after each record in the data source successfully merges in a mail merge.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeAfterRecordMerge;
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
		/// Reports back through Handled rather than Cancel, so its handler type differs from that
		/// of the other cancellable mail-merge events.
		/// </summary>
		[Category("Mail Merge")]
		[Description("Occurs when the user validates the addresses of the data source.")]
		public event OBDELIXHostHandled_EventHandler MailMergeDataSourceValidate;
		[Category("Mail Merge")]
		[Description("Occurs when the custom button is clicked in the last step of the Mail Merge Wizard.")]
		public event OBDELIXHostActiveObject_EventHandler MailMergeWizardSendToCustom;
		[Category("Mail Merge")]
		[Description("Occurs when the user goes from one step of the Mail Merge Wizard to another.")]
		public event OBDELIXMailMergeWizardStateChange_EventHandler MailMergeWizardStateChange;
		#endregion

		#region Support Members
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXPublisherAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXPublisherAppEvents() {InitializeComponent();}

		/// <summary>
		/// Both constructors call this. In the container overload it runs after
		/// container.Add(this), so a null container throws before components is assigned.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft Publisher Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// When nothing is subscribed, the null test skips the try block entirely, so DoError is
		/// never reached and the call costs only the test.
		/// </summary>
		internal void DoQuit() {
			if (this.Quit != null) {
				try {
					// With several handlers subscribed, an exception from one stops the later
					// handlers from running, and the catch below reports it once.
					Quit(this, EventArgs.Empty);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The window object goes on untouched as the second handler argument, and the sender is
		/// always this component rather than the host.
		/// </summary>
		internal void DoWindowActivate(object window) {
			if (this.WindowActivate != null) {
				try {
					WindowActivate(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowDeactivate(object window) {
			if (this.WindowDeactivate != null) {
				try {
					WindowDeactivate(this, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers receive the host's view object as given; this method does not look inside it.
		/// </summary>
		internal void DoWindowPageChange(object view) {
			if (this.WindowPageChange != null) {
				try {
					WindowPageChange(this, view);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoNewDocument(object document) {
			if (this.NewDocument != null) {
				try {
					NewDocument(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoDocumentOpen(object document) {
			if (this.DocumentOpen != null) {
				try {
					DocumentOpen(this, document);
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
		internal void DoDocumentBeforeClose(object document, ref bool cancel) {
			// When no handler is attached, cancel is never assigned, so the host gets back exactly
			// the value it sent.
			if (this.DocumentBeforeClose != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(document, cancel);
					// All subscribed handlers share e, so each sees the Cancel left by the
					// previous one. For example, with a host value of false, a first handler that
					// sets true and a second that sets false, the host gets false.
					DocumentBeforeClose(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeAfterMerge(object document) {
			if (this.MailMergeAfterMerge != null) {
				try {
					MailMergeAfterMerge(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoMailMergeAfterRecordMerge(object document) {
			if (this.MailMergeAfterRecordMerge != null) {
				try {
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
					// startRecord and endRecord go only into the args object. Only e.Cancel is
					// read back afterwards, so nothing here changes the record range the host
					// holds.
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
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(document, cancel);
					MailMergeBeforeRecordMerge(this, e);
					// This runs once per record call, after every handler has returned. A fresh
					// args object on each call means a Cancel set for one record does not carry
					// over to the next.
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
					// Handled starts from the host's value, so a handler that leaves Handled alone
					// returns it unchanged.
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
					MailMergeWizardSendToCustom(this, document);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The host passes only the step the user leaves, by value: the args carry ToState 0 and
		/// nothing is copied back.
		/// </summary>
		internal void DoMailMergeWizardStateChange(object document, int fromState) {
			if (this.MailMergeWizardStateChange != null) {
				try {
					// The args object is built on each call and dropped afterwards, so changes a
					// handler makes to it have no effect outside this call.
					MailMergeWizardStateChange(this, new OBDELIXMailMergeWizardStateChangeEventArgs(document, fromState, 0, false));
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
