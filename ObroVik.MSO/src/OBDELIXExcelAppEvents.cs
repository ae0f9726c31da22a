/*
 * Turns spreadsheet host callbacks into .NET events. Each internal Do method is called with the
 * host's raw objects and returns at once when no handler is attached. Otherwise it invokes the
 * event with this component as sender inside a try block and sends any exception to
 * AddinModule.DoError. Plain events pass the host objects straight through as handler arguments.
 * Cancelable events wrap the objects and the incoming cancel flag in an event-args object and copy
 * its Cancel back into the ref parameter for the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXExcelAppEvents
	/// <summary>
	/// This component raises the spreadsheet host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXExcelAppEvents), "Excel.bmp")]
	public class OBDELIXExcelAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		/// <summary>
		/// ActiveObject handler events carry one host object, and Objects handler events carry two,
		/// such as workbook and sheet. The BeforeAction, BeforeSave and ObjectsBeforeAction types
		/// carry an args object whose Cancel the Do methods read back.
		/// </summary>
		[Category("Workbook")]
		[Description("Occurs when a new workbook is created.")]
		public event OBDELIXHostActiveObject_EventHandler NewWorkbook;
		[Category("Workbook")]
		[Description("Occurs when a workbook is opened.")]
		public event OBDELIXHostActiveObject_EventHandler WorkbookOpen;
		[Category("Workbook")]
		[Description("Occurs when any workbook is activated.")]
		public event OBDELIXHostActiveObject_EventHandler WorkbookActivate;
		[Category("Workbook")]
		[Description("Occurs when any open workbook is deactivated.")]
		public event OBDELIXHostActiveObject_EventHandler WorkbookDeactivate;
		[Category("Workbook")]
		[Description("Occurs immediately before any open workbook closes. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WorkbookBeforeClose;
		/// <summary>
		/// Unlike close and print, save uses the BeforeSave handler, so its args also expose the
		/// saveAsUI value the host passed.
		/// </summary>
		[Category("Workbook")]
		[Description("Occurs before any open workbook is saved. This event can be cancelled.")]
		public event OBDELIXHostBeforeSave_EventHandler WorkbookBeforeSave;
		[Category("Workbook")]
		[Description("Occurs before any open workbook is printed. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WorkbookBeforePrint;
		[Category("Workbook")]
		[Description("Occurs when a new sheet is created in any open workbook.")]
		public event OBDELIXHostObjects_EventHandler WorkbookNewSheet;
		[Category("Workbook")]
		[Description("Occurs when a workbook is installed as an add-in.")]
		public event OBDELIXHostActiveObject_EventHandler WorkbookAddinInstall;
		[Category("Workbook")]
		[Description("Occurs when any add-in workbook is uninstalled.")]
		public event OBDELIXHostActiveObject_EventHandler WorkbookAddinUninstall;
		[Category("Workbook")]
		[Description("Occurs after a PivotTable report closes the connection to its data source.")]
		public event OBDELIXHostObjects_EventHandler WorkbookPivotTableCloseConnection;
		[Category("Workbook")]
		[Description("Occurs after a PivotTable report opens the connection to its data source.")]
		public event OBDELIXHostObjects_EventHandler WorkbookPivotTableOpenConnection;
		[Category("Sheet")]
		[Description("Occurs when any sheet is activated.")]
		public event OBDELIXHostActiveObject_EventHandler SheetActivate;
		[Category("Sheet")]
		[Description("Occurs when any sheet is deactivated.")]
		public event OBDELIXHostActiveObject_EventHandler SheetDeactivate;
		[Category("Sheet")]
		[Description("Occurs after any worksheet is recalculated or after any changed data is plotted on a chart.")]
		public event OBDELIXHostActiveObject_EventHandler SheetCalculate;
		[Category("Sheet")]
		[Description("Occurs when cells in any worksheet are changed by the user or by an external link.")]
		public event OBDELIXHostObjects_EventHandler SheetChange;
		[Category("Sheet")]
		[Description("Occurs when the selection changes on any worksheet.")]
		public event OBDELIXHostObjects_EventHandler SheetSelectionChange;
		/// <summary>
		/// Both click events share the ObjectsBeforeAction type, so a handler gets the sheet, the
		/// target range and a cancel flag in one args object.
		/// </summary>
		[Category("Sheet")]
		[Description("Occurs when any worksheet is double-clicked, before the default double-click action. This event can be cancelled.")]
		public event OBDELIXHostObjectsBeforeAction_EventHandler SheetBeforeDoubleClick;
		[Category("Sheet")]
		[Description("Occurs when any worksheet is right-clicked, before the default right-click action. This event can be cancelled.")]
		public event OBDELIXHostObjectsBeforeAction_EventHandler SheetBeforeRightClick;
		[Category("Sheet")]
		[Description("Occurs when you click any hyperlink in a worksheet.")]
		public event OBDELIXHostObjects_EventHandler SheetFollowHyperlink;
		[Category("Sheet")]
		[Description("Occurs after the sheet of a PivotTable report has been updated.")]
		public event OBDELIXHostObjects_EventHandler SheetPivotTableUpdate;
		[Category("Window")]
		[Description("Occurs when any workbook window is activated.")]
		public event OBDELIXHostObjects_EventHandler WindowActivate;
		[Category("Window")]
		[Description("Occurs when any workbook window is deactivated.")]
		public event OBDELIXHostObjects_EventHandler WindowDeactivate;
		[Category("Window")]
		[Description("Occurs when any workbook window is resized.")]
		public event OBDELIXHostObjects_EventHandler WindowResize;
		#endregion

		#region Support Members
		/// <summary>
		/// Assigned a new Container by InitializeComponent, which both constructors call.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXExcelAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXExcelAppEvents() {InitializeComponent();}

		/// <summary>
		/// Only creates the components container; the container-taking constructor calls it after
		/// registering with the container.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft Excel Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns without doing anything when no handler is attached, so the host's call costs
		/// only a null test.
		/// </summary>
		internal void DoNewWorkbook(object workbook) {
			if (this.NewWorkbook != null) {
				try {
					// Invoking a multicast delegate runs handlers in subscription order; if one
					// throws, the rest are skipped and control jumps to the catch.
					NewWorkbook(this, workbook);
				}
				catch (Exception exception) {
					// Catching every exception here keeps handler failures inside the add-in, and
					// the host's call returns normally.
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookOpen(object workbook) {
			if (this.WorkbookOpen != null) {
				try {
					WorkbookOpen(this, workbook);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookActivate(object workbook) {
			if (this.WorkbookActivate != null) {
				try {
					WorkbookActivate(this, workbook);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookDeactivate(object workbook) {
			if (this.WorkbookDeactivate != null) {
				try {
					WorkbookDeactivate(this, workbook);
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
		internal void DoWorkbookBeforeClose(object workbook, ref bool cancel) {
			// With no subscribers, cancel is left exactly as the host passed it.
			if (this.WorkbookBeforeClose != null) {
				try {
					// Example: the host passes cancel false, a handler sets e.Cancel to true, and
					// the next line writes true back to the host. If two handlers are subscribed
					// they share this one args object, so the last one to set Cancel decides.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(workbook, cancel);
					WorkbookBeforeClose(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The host passes saveAsUI by value, so only Cancel is copied back.
		/// </summary>
		internal void DoWorkbookBeforeSave(object workbook, bool saveAsUI, ref bool cancel) {
			if (this.WorkbookBeforeSave != null) {
				try {
					OBDELIXHostBeforeSaveEventArgs e = new OBDELIXHostBeforeSaveEventArgs(workbook, saveAsUI, cancel);
					WorkbookBeforeSave(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookBeforePrint(object workbook, ref bool cancel) {
			if (this.WorkbookBeforePrint != null) {
				try {
					// Print follows the same copy-back rule as close: cancel starts as the host's
					// value and is only overwritten when the handler returns.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(workbook, cancel);
					WorkbookBeforePrint(this, e);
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
		internal void DoWorkbookNewSheet(object workbook, object sheet) {
			if (this.WorkbookNewSheet != null) {
				try {
					// Argument order matches the host's: workbook first, then the new sheet.
					WorkbookNewSheet(this, workbook, sheet);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Install and uninstall each pass only the add-in workbook, through the one-object handler
		/// type.
		/// </summary>
		internal void DoWorkbookAddinInstall(object workbook) {
			if (this.WorkbookAddinInstall != null) {
				try {
					WorkbookAddinInstall(this, workbook);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookAddinUninstall(object workbook) {
			if (this.WorkbookAddinUninstall != null) {
				try {
					WorkbookAddinUninstall(this, workbook);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookPivotTableCloseConnection(object workbook, object target) {
			if (this.WorkbookPivotTableCloseConnection != null) {
				try {
					// target is passed through as an untyped object, so the handler must cast it
					// to use it.
					WorkbookPivotTableCloseConnection(this, workbook, target);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWorkbookPivotTableOpenConnection(object workbook, object target) {
			if (this.WorkbookPivotTableOpenConnection != null) {
				try {
					WorkbookPivotTableOpenConnection(this, workbook, target);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSheetActivate(object sheet) {
			if (this.SheetActivate != null) {
				try {
					SheetActivate(this, sheet);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSheetDeactivate(object sheet) {
			if (this.SheetDeactivate != null) {
				try {
					SheetDeactivate(this, sheet);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Handlers run synchronously within the host's call, so the host waits for them before
		/// going on.
		/// </summary>
		internal void DoSheetCalculate(object sheet) {
			if (this.SheetCalculate != null) {
				try {
					SheetCalculate(this, sheet);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// range holds the changed cells as the host passed them; nothing is copied back, so a
		/// handler cannot veto the change here.
		/// </summary>
		internal void DoSheetChange(object sheet, object range) {
			if (this.SheetChange != null) {
				try {
					SheetChange(this, sheet, range);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Same pass-through as SheetChange, with the newly selected range as the second object.
		/// </summary>
		internal void DoSheetSelectionChange(object sheet, object range) {
			if (this.SheetSelectionChange != null) {
				try {
					SheetSelectionChange(this, sheet, range);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The handler gets both the sheet and the range; Cancel is copied back as for the other
		/// cancelable events.
		/// </summary>
		internal void DoSheetBeforeDoubleClick(object sheet, object range, ref bool cancel) {
			if (this.SheetBeforeDoubleClick != null) {
				try {
					OBDELIXHostObjectsBeforeActionEventArgs e = new OBDELIXHostObjectsBeforeActionEventArgs(sheet, range, cancel);
					SheetBeforeDoubleClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSheetBeforeRightClick(object sheet, object range, ref bool cancel) {
			if (this.SheetBeforeRightClick != null) {
				try {
					// Same shape as the double-click method; only the event raised differs.
					OBDELIXHostObjectsBeforeActionEventArgs e = new OBDELIXHostObjectsBeforeActionEventArgs(sheet, range, cancel);
					SheetBeforeRightClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSheetFollowHyperlink(object sheet, object hyperlink) {
			if (this.SheetFollowHyperlink != null) {
				try {
					SheetFollowHyperlink(this, sheet, hyperlink);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// target is handed on untyped, after the sheet.
		/// </summary>
		internal void DoSheetPivotTableUpdate(object sheet, object target) {
			if (this.SheetPivotTableUpdate != null) {
				try {
					SheetPivotTableUpdate(this, sheet, target);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Window events get the workbook as the first object and the window as the second.
		/// </summary>
		internal void DoWindowActivate(object workbook, object window) {
			if (this.WindowActivate != null) {
				try {
					WindowActivate(this, workbook, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowDeactivate(object workbook, object window) {
			if (this.WindowDeactivate != null) {
				try {
					WindowDeactivate(this, workbook, window);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Resize has no cancel flag; like the other two-object events it only reports.
		/// </summary>
		internal void DoWindowResize(object workbook, object window) {
			if (this.WindowResize != null) {
				try {
					WindowResize(this, workbook, window);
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
