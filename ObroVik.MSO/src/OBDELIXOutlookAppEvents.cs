/*
 * Wraps Microsoft Outlook application, inspector, explorer, namespace and search notifications as
 * ordinary .NET events on a designer component derived from OBDELIXBaseAppEvents. Every internal
 * Do method first checks whether its event has subscribers and returns at once if not. Otherwise
 * it raises the event with this component as sender inside a try block, and any exception from a
 * handler goes to AddinModule.DoError instead of propagating. Cancellable notifications take a ref
 * bool: the incoming value is copied into an event-args object, the handlers may change its Cancel
 * flag, and the final flag is written back for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {

  /// <summary>
  /// ToolboxItem(false) keeps the component off the toolbox, while DesignTimeVisible(true) still
  /// lets it show on a design surface. ComVisible(false) hides the type from COM, and the toolbox
  /// bitmap is the Outlook.bmp resource looked up next to this type.
  /// </summary>
  [ToolboxItem(false), DesignTimeVisible(true), ComVisible(false), ToolboxBitmap(typeof(OBDELIXOutlookAppEvents), "Outlook.bmp")]
  public class OBDELIXOutlookAppEvents : OBDELIXBaseAppEvents {

    #region TypeEvents

    // Application events

    [Category("Application")]
    [Description("Occurs whenever an item is sent, either by the user through an Inspector (before the inspector is closed, but after the user clicks the Send button) or when the Send method is used in a program.")]
    public event OBDELIXOlItemSend_EventHandler ItemSend;
    /// <summary>
    /// NewMail is raised with EventArgs.Empty, so handlers learn only that mail arrived, with no
    /// count and no item.
    /// </summary>
    [Category("Application")]
    [Description("Occurs when one or more new e-mail messages are received in the Inbox.")]
    public event System.EventHandler NewMail;
    /// <summary>
    /// Reminder handlers receive the item object directly as a second argument rather than inside
    /// an EventArgs object.
    /// </summary>
    [Category("Application")]
    [Description("Occurs immediately before a reminder is displayed.")]
    public event OBDELIXOlItem_EventHandler Reminder;
    [Category("Application")]
    [Description("")]
    public event OBDELIXOlOptionPages_EventHandler OptionPagesAdd;
    /// <summary>
    /// Startup and Quit, like NewMail, carry no data beyond the sender.
    /// </summary>
    [Category("Application")]
    [Description("Occurs when Microsoft Outlook is starting, but after all add-in programs have been loaded.")]
    public event System.EventHandler Startup;
    [Category("Application")]
    [Description("Occurs when Microsoft Outlook begins to close.")]
    public event System.EventHandler Quit;

    // Inspector events

    [Category("Inspectors")]
    [Description("Occurs whenever a new inspector window is opened, either as a result of user action or through program code.")]
    public event OBDELIXOlInspector_EventHandler NewInspector;
    /// <summary>
    /// Inspector events share one delegate type, and their raisers pass the inspector object and a
    /// folder name string as separate arguments.
    /// </summary>
    [Category("Inspector")]
    [Description("Occurs when an inspector becomes the active window, either as a result of user action or through program code.")]
    public event OBDELIXOlInspector_EventHandler InspectorActivate;
    [Category("Inspector")]
    [Description("Occurs before OBDELIX adds command bars to the active inspector.")]
    public event OBDELIXOlInspector_EventHandler InspectorAddCommandBars;
    [Category("Inspector")]
    [Description("Occurs when an inspector stops being the active window, either as a result of user action or through program code.")]
    public event OBDELIXOlInspector_EventHandler InspectorDeactivate;
    [Category("Inspector")]
    [Description("Occurs when the inspector associated with a Microsoft Outlook item or when an explorer is being closed.")]
    public event OBDELIXOlInspector_EventHandler InspectorClose;

    // Explorer events

    [Category("Explorers")]
    [Description("Occurs whenever a new explorer window is opened, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorer_EventHandler NewExplorer;
    [Category("Explorer")]
    [Description("Occurs when an explorer becomes the active window, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerActivate;
    [Category("Explorer")]
    [Description("Occurs before OBDELIX adds command bars to the active explorer.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerAddCommandBars;
    [Category("Explorer")]
    [Description("Occurs when the explorer goes to a new folder, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerFolderSwitch;
    [Category("Explorer")]
    [Description("Occurs when the inspector associated with a Microsoft Outlook item or when an explorer is being closed.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerClose;
    [Category("Explorer")]
    [Description("Occurs before the explorer goes to a new folder, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorerBeforeFolderSwitch_EventHandler ExplorerBeforeFolderSwitch;
    [Category("Explorer")]
    [Description("Occurs when the view in the explorer changes, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerViewSwitch;
    [Category("Explorer")]
    [Description("Occurs before the explorer changes to a new view, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorerBeforeViewSwitch_EventHandler ExplorerBeforeViewSwitch;
    [Category("Explorer")]
    [Description("Occurs when an explorer stops being the active window, either as a result of user action or through program code.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerDeactivate;
    [Category("Explorer")]
    [Description("Occurs when the user switches to a different item in a folder using the user interface (UI) or programmatically.")]
    public event OBDELIXOlExplorer_EventHandler ExplorerSelectionChange;
    [Category("Namespace")]
    [Description("Occurs when Outlook updates the option page collections of folders.")]
    public event OBDELIXOlNamespaceOptionPages_EventHandler NamespaceOptionPagesAdd;
    [Category("Command Bars")]
    [Description("Occurs when Outlook updates its command bars.")]
    public event System.EventHandler CommandBarsUpdate;
    [Category("Application")]
    [Description("Occurs when the AdvancedSearch method has completed.")]
    public event OBDELIXHostActiveObject_EventHandler AdvancedSearchComplete;
    [Category("Application")]
    [Description("Occurs when a specified Search object's Stop method has been executed.")]
    public event OBDELIXHostActiveObject_EventHandler AdvancedSearchStopped;
    [Category("Application")]
    [Description("Occurs after the user has logged onto the system.")]
    public event System.EventHandler MAPILogonComplete;
    /// <summary>
    /// From here down, each event uses an args object whose Cancel flag handlers can set to stop
    /// the pending window or clipboard action.
    /// </summary>
    [Category("Explorer")]
    [Description("Occurs when an Explorer or Inspector is maximized by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeMaximize;
    [Category("Explorer")]
    [Description("Occurs when the active Explorer or Inspector is minimized by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeMinimize;
    [Category("Explorer")]
    [Description("Occurs when the Inspector or Explorer is moved by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeMove;
    [Category("Explorer")]
    [Description("Occurs when the user sizes the current Explorer or Inspector. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeSize;
    [Category("Explorer")]
    [Description("Occurs when an item is copied. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeItemCopy;
    [Category("Explorer")]
    [Description("Occurs when an item is cut from a folder. This method can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler ExplorerBeforeItemCut;
    [Category("Explorer")]
    [Description("Occurs when a Microsoft Outlook item is pasted. This event can be cancelled after it has started.")]
    public event OBDELIXOlExplorerBeforeItemPaste_EventHandler ExplorerBeforeItemPaste;
    [Category("Inspector")]
    [Description("Occurs when an Explorer or Inspector is maximized by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler InspectorBeforeMaximize;
    [Category("Inspector")]
    [Description("Occurs when the active Explorer or Inspector is minimized by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler InspectorBeforeMinimize;
    [Category("Inspector")]
    [Description("Occurs when the Inspector or Explorer is moved by the user. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler InspectorBeforeMove;
    [Category("Inspector")]
    [Description("Occurs when the user sizes the current Explorer or Inspector. This event can be cancelled after it has started.")]
    public event OBDELIXHostAction_EventHandler InspectorBeforeSize;

    #endregion

    /// <summary>
    /// Replaced with a new Container by InitializeComponent each time a constructor runs.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Used when the component is placed in a designer container: registering with the container
    /// lets it track this component and dispose it with the rest of its contents. A null container
    /// throws at the Add call before initialization runs.
    /// </summary>
    public OBDELIXOutlookAppEvents(System.ComponentModel.IContainer container) {
      container.Add(this);
      InitializeComponent();
    }
    /// <summary>
    /// Parameterless form for code that creates the component directly. It does only the shared
    /// initialization.
    /// </summary>
    public OBDELIXOutlookAppEvents() {
      InitializeComponent();
    }

    /// <summary>
    /// Both constructors call this, so the components field is never left null after construction.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
    }

    #region Properties
    /// <summary>
    /// Hidden from the property grid. It always returns the same fixed display name for this event
    /// set.
    /// </summary>
    [Browsable(false)]
    public override string ClassName {
      get { return "Microsoft Outlook Events"; }
    }
    #endregion

    #region TypeEventsProc
    /// <summary>
    /// Lets ItemSend handlers veto a send. For example, if cancel arrives false and a handler sets
    /// Cancel to true, cancel leaves as true. With no subscribers, cancel keeps its incoming value.
    /// </summary>
    internal void DoItemSend(object item, ref bool cancel) {
      if (this.ItemSend != null) {
        try {
          // All subscribed handlers get this one args object in turn, so a later handler sees any
          // Cancel value an earlier one set.
          OBDELIXOlItemSendEventArgs ea = new OBDELIXOlItemSendEventArgs(item, cancel);
          this.ItemSend(this, ea);
          // Reached only if every handler returned normally. If one throws, this write-back is
          // skipped, cancel keeps its incoming value, and handlers after the failing one do not
          // run.
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          // Handler exceptions are handed to AddinModule.DoError and go no further, so the caller
          // always returns normally.
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// No data is passed. The guard and the error routing follow the same pattern as DoItemSend.
    /// </summary>
    internal void DoNewMail() {
      if (this.NewMail != null) {
        try {
          this.NewMail(this, System.EventArgs.Empty);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Passes the item straight through to Reminder handlers without wrapping or inspecting it.
    /// </summary>
    internal void DoReminder(object item) {
      if (this.Reminder != null) {
        try {
          this.Reminder(this, item);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Hands the pages object to OptionPagesAdd handlers unchanged, and they add their pages
    /// through it.
    /// </summary>
    internal void DoOptionPagesAdd(object pages) {
      if (this.OptionPagesAdd != null) {
        try {
          this.OptionPagesAdd(this, pages);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Raises Startup once per call. Nothing here stops it from being raised again if called twice.
    /// </summary>
    internal void DoStartup() {
      if (this.Startup != null) {
        try {
          this.Startup(this, System.EventArgs.Empty);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Quit handlers run inside the same try block as the others, so an exception in one still ends
    /// in DoError.
    /// </summary>
    internal void DoQuit() {
      if (this.Quit != null) {
        try {
          this.Quit(this, System.EventArgs.Empty);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }

    /// <summary>
    /// Passes the inspector and folder name as separate arguments instead of building an args
    /// object, so these handlers cannot cancel anything.
    /// </summary>
    internal void DoNewInspector(object inspector, string folderName) {
      if (this.NewInspector != null) {
        try {
          this.NewInspector(this, inspector, folderName);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoInspectorActivate(object inspector, string folderName) {
      if (this.InspectorActivate != null) {
        try {
          this.InspectorActivate(this, inspector, folderName);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Gives InspectorAddCommandBars handlers the inspector and folder name in the same form as the
    /// other inspector notifications.
    /// </summary>
    internal void DoInspectorAddCommandBars(object inspector, string folderName) {
      if (this.InspectorAddCommandBars != null) {
        try {
          this.InspectorAddCommandBars(this, inspector, folderName);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoInspectorDeactivate(object inspector, string folderName) {
      if (this.InspectorDeactivate != null) {
        try {
          this.InspectorDeactivate(this, inspector, folderName);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Handlers receive only the inspector and folder name. The itemClass argument is not passed on
    /// to them.
    /// </summary>
    internal void DoInspectorClose(object inspector, string folderName, int itemClass) {
      if (this.InspectorClose != null) {
        try {
          this.InspectorClose(this, inspector, folderName);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    
    /// <summary>
    /// Explorer notifications without a cancel option pass only the explorer object to their
    /// handlers.
    /// </summary>
    internal void DoNewExplorer(object explorer) {
      if (this.NewExplorer != null) {
        try {
          this.NewExplorer(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerActivate(object explorer) {
      if (this.ExplorerActivate != null) {
        try {
          this.ExplorerActivate(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerAddCommandBars(object explorer) {
      if (this.ExplorerAddCommandBars != null) {
        try {
          this.ExplorerAddCommandBars(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Raised once the folder change has happened, so handlers cannot stop it. The cancellable
    /// counterpart is DoExplorerBeforeFolderSwitch.
    /// </summary>
    internal void DoExplorerFolderSwitch(object explorer) {
      if (this.ExplorerFolderSwitch != null) {
        try {
          this.ExplorerFolderSwitch(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerClose(object explorer) {
      if (this.ExplorerClose != null) {
        try {
          this.ExplorerClose(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Target folder and incoming cancel value are packed into one args object. Handlers can read
    /// the destination and set Cancel to stop the switch.
    /// </summary>
    internal void DoExplorerBeforeFolderSwitch(object explorer, object newFolder, ref bool cancel) {
      if (this.ExplorerBeforeFolderSwitch != null) {
        try {
          OBDELIXOlExplorerBeforeFolderSwitchEventArgs ea = new OBDELIXOlExplorerBeforeFolderSwitchEventArgs(explorer, newFolder, cancel);
          this.ExplorerBeforeFolderSwitch(this, ea);
          // Cancel is copied back only after every handler has finished. If cancel came in true
          // and no handler changes it, it stays true.
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerViewSwitch(object explorer) {
      if (this.ExplorerViewSwitch != null) {
        try {
          this.ExplorerViewSwitch(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same round trip as the folder switch, but the args object carries the view being switched
    /// to.
    /// </summary>
    internal void DoExplorerBeforeViewSwitch(object explorer, object newView, ref bool cancel) {
      if (this.ExplorerBeforeViewSwitch != null) {
        try {
          OBDELIXOlExplorerBeforeViewSwitchEventArgs ea = new OBDELIXOlExplorerBeforeViewSwitchEventArgs(explorer, newView, cancel);
          this.ExplorerBeforeViewSwitch(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerDeactivate(object explorer) {
      if (this.ExplorerDeactivate != null) {
        try {
          this.ExplorerDeactivate(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Gives handlers only the explorer. Any current selection has to be read from that object.
    /// </summary>
    internal void DoExplorerSelectionChange(object explorer) {
      if (this.ExplorerSelectionChange != null) {
        try {
          this.ExplorerSelectionChange(this, explorer);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    
    /// <summary>
    /// Passes both the pages collection and the folder whose option pages are being built.
    /// </summary>
    internal void DoNamespaceOptionPagesAdd(object pages, object folder) {
      if (this.NamespaceOptionPagesAdd != null) {
        try {
          this.NamespaceOptionPagesAdd(this, pages, folder);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Uses EventArgs.Empty like the other notifications that carry no data.
    /// </summary>
    internal void DoCommandBarsUpdate() {
      if (this.CommandBarsUpdate != null) {
        try {
          this.CommandBarsUpdate(this, System.EventArgs.Empty);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }

    /// <summary>
    /// The search object is passed on unchanged, so handlers can read its results from it.
    /// </summary>
    internal void DoAdvancedSearchComplete(object searchObj) {
      if (this.AdvancedSearchComplete != null) {
        try {
          this.AdvancedSearchComplete(this, searchObj);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same argument form as DoAdvancedSearchComplete, for a search that was stopped before
    /// finishing.
    /// </summary>
    internal void DoAdvancedSearchStopped(object searchObj) {
      if (this.AdvancedSearchStopped != null) {
        try {
          this.AdvancedSearchStopped(this, searchObj);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Carries no data beyond the sender, like Startup and Quit.
    /// </summary>
    internal void DoMAPILogonComplete() {
      if (this.MAPILogonComplete != null) {
        try {
          this.MAPILogonComplete(this, System.EventArgs.Empty);
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }

    /// <summary>
    /// Window-action raisers take only the cancel flag, so handlers are not told which explorer is
    /// involved.
    /// </summary>
    internal void DoExplorerBeforeMaximize(ref bool cancel) {
      if (this.ExplorerBeforeMaximize != null) {
        try {
          // The args object starts with the caller's cancel value, so a veto already set upstream
          // stays visible to every handler.
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeMaximize(this, ea);
          // Copied back only after the handlers return without throwing. An exception leaves
          // cancel as it came in.
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same cancel round trip as DoExplorerBeforeMaximize, for minimizing.
    /// </summary>
    internal void DoExplorerBeforeMinimize(ref bool cancel) {
      if (this.ExplorerBeforeMinimize != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeMinimize(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same cancel round trip, for moving the window.
    /// </summary>
    internal void DoExplorerBeforeMove(ref bool cancel) {
      if (this.ExplorerBeforeMove != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeMove(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same cancel round trip, for resizing the window.
    /// </summary>
    internal void DoExplorerBeforeSize(ref bool cancel) {
      if (this.ExplorerBeforeSize != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeSize(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Copy and cut use the same cancel-only args type as the window actions, so handlers get no
    /// item details.
    /// </summary>
    internal void DoExplorerBeforeItemCopy(ref bool cancel) {
      if (this.ExplorerBeforeItemCopy != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeItemCopy(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    internal void DoExplorerBeforeItemCut(ref bool cancel) {
      if (this.ExplorerBeforeItemCut != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.ExplorerBeforeItemCut(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Unlike copy and cut, paste passes the clipboard content and the target folder along with the
    /// cancel flag in its own args type.
    /// </summary>
    internal void DoExplorerBeforeItemPaste(object clipboardContent, object folder, ref bool cancel) {
      if (this.ExplorerBeforeItemPaste != null) {
        try {
          OBDELIXOlExplorerBeforeItemPasteEventArgs ea = new OBDELIXOlExplorerBeforeItemPasteEventArgs(clipboardContent, folder, cancel);
          this.ExplorerBeforeItemPaste(this, ea);
          // A true Cancel from any handler, unless a later handler sets it back to false, reaches
          // the caller and can block the paste.
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Inspector window actions use the same args type and cancel round trip as the explorer ones
    /// but raise separate events, so each window kind has its own subscribers.
    /// </summary>
    internal void DoInspectorBeforeMaximize(ref bool cancel) {
      if (this.InspectorBeforeMaximize != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.InspectorBeforeMaximize(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same cancel round trip as DoInspectorBeforeMaximize, for minimizing the inspector.
    /// </summary>
    internal void DoInspectorBeforeMinimize(ref bool cancel) {
      if (this.InspectorBeforeMinimize != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.InspectorBeforeMinimize(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Same cancel round trip, for moving the inspector window.
    /// </summary>
    internal void DoInspectorBeforeMove(ref bool cancel) {
      if (this.InspectorBeforeMove != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.InspectorBeforeMove(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }
    /// <summary>
    /// Last of the cancellable raisers. As in all of them, a throwing handler leaves cancel as it
    /// came in and later handlers do not run.
    /// </summary>
    internal void DoInspectorBeforeSize(ref bool cancel) {
      if (this.InspectorBeforeSize != null) {
        try {
          OBDELIXHostActionEventArgs ea = new OBDELIXHostActionEventArgs(cancel);
          this.InspectorBeforeSize(this, ea);
          cancel = ea.Cancel;
        }
        catch (Exception ex) {
          AddinModule.DoError(ex);
        }
      }
    }

    #endregion
  }
}
