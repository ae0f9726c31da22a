/*
 * Connects the add-in module to host events and command-bar controls. Each nested sink helper
 * implements a host event interface and forwards every callback to its stored events object when
 * one is set. Any COM object argument is then passed to Globals.ReleaseComObject. ConnectTo must
 * run first: it finds the host's connection point for an interface id and calls Advise, and it
 * keeps the cookie that RemoveConnection later hands to Unadvise. The built-in control component
 * binds an existing command bar control, stamps its own tag on it and raises Action on Click or
 * Change. The control collections create or reuse host controls for their wrappers, and removing
 * one deletes its host artifacts through the owning command bar.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
    /// <summary>
    /// Add-in module
    /// </summary>
    public partial class OBDELIXAddinModule : Installer, Extensibility.IDTExtensibility2
    {
        public partial class VisioApplicationEvents_SinkHelper : IVisioApplicationEvents, System.IDisposable
        {
            /// <summary>
            /// The ref flag goes straight through, so whatever the events object writes is the
            /// answer the host reads back. Right after forwarding, app is passed to
            /// Globals.ReleaseComObject, so a handler that keeps app beyond the call may find it
            /// released.
            /// </summary>
            void IVisioApplicationEvents.QueryCancelSuspend(object app, ref bool lpboolRet)
            {
                // When events is null, forwarding is skipped, but app is still released.
                if (events != null)
                    events.DoQueryCancelSuspend(app, ref lpboolRet);
                Globals.ReleaseComObject(app);
            }
            /// <summary>
            /// Forwards unchanged and then releases app, like the other suspend and resume
            /// callbacks.
            /// </summary>
            void IVisioApplicationEvents.SuspendCanceled(object app)
            {
                if (events != null)
                    events.DoSuspendCanceled(app);
                Globals.ReleaseComObject(app);
            }
            void IVisioApplicationEvents.BeforeSuspend(object app)
            {
                if (events != null)
                    events.DoBeforeSuspend(app);
                Globals.ReleaseComObject(app);
            }
            /// <summary>
            /// Same forward-then-release order as BeforeSuspend; a resume handler gets app only for
            /// the duration of the call.
            /// </summary>
            void IVisioApplicationEvents.AfterResume(object app)
            {
                if (events != null)
                    events.DoAfterResume(app);
                Globals.ReleaseComObject(app);
            }
            /// <summary>
            /// Here the released argument is msg, not an application object; lpboolRet travels back
            /// to the host by ref, as in QueryCancelSuspend.
            /// </summary>
            void IVisioApplicationEvents.OnKeystrokeMessageForAddon(object msg, ref bool lpboolRet)
            {
                if (events != null)
                    events.DoOnKeystrokeMessageForAddon(msg, ref lpboolRet);
                Globals.ReleaseComObject(msg);
            }
        }
        /// <summary>
        /// With ClassInterfaceType.None no class interface is generated, so COM callers reach this
        /// object only through the interfaces it implements, including the event interface the host
        /// calls after Advise.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public class MapPointApplicationEvents_SinkHelper : IMapPointApplicationEvents, System.IDisposable
        {
            /// <summary>
            /// Set by FindConnectionPoint in ConnectTo; RemoveConnection resets it to null after
            /// unadvising.
            /// </summary>
            UCOMIConnectionPoint m_oConnectionPoint;
            /// <summary>
            /// Advise cookie; 0 means not advised, and ConnectTo refuses to run while it is
            /// nonzero.
            /// </summary>
            int m_Cookie;
            /// <summary>
            /// Set by the constructor and cleared by Dispose; no other member shown here reads it.
            /// </summary>
            OBDELIXAddinModule owner;
            private bool disposed = false;

            /// <summary>
            /// Target of every forwarded callback; while it is null, callbacks do nothing.
            /// </summary>
            private OBDELIXMapPointAppEvents events = null;

            /// <summary>
            /// Starts with no connection point and cookie 0, so the first ConnectTo call is allowed
            /// to proceed.
            /// </summary>
            public MapPointApplicationEvents_SinkHelper(OBDELIXAddinModule owner) 
            {
                m_oConnectionPoint = null;
                m_Cookie = 0;
                this.owner = owner;
            }
            /// <summary>
            /// Finalizer path; an earlier explicit Dispose has already called SuppressFinalize, so
            /// this normally runs only for sinks that were never disposed.
            /// </summary>
            ~MapPointApplicationEvents_SinkHelper()
            {
                Dispose();
            }
            /// <summary>
            /// The disposed flag makes repeated calls harmless: after the first call, only
            /// SuppressFinalize runs again. Unadvise happens only in RemoveConnection, so call
            /// RemoveConnection before Dispose to end event delivery.
            /// </summary>
            public void Dispose()
            {
                if (!disposed)
                {
                    disposed = true;
                    owner = null;
                    if (m_oConnectionPoint != null)
                        Globals.ReleaseComObject(m_oConnectionPoint);
                }
                System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Returns false at once if a cookie is already held. The events argument is stored
            /// before the attempt, and only when it has the matching events type, so it stays set
            /// even if connecting fails. Any exception inside the try yields false.
            /// </summary>
            internal bool ConnectTo(object app, object events) 
            {
                if (m_Cookie != 0)
                    return false;
                if (events is OBDELIXMapPointAppEvents)
                    this.events = events as OBDELIXMapPointAppEvents;
                try 
                {
                    // Interface id handed to FindConnectionPoint, which looks up the host's
                    // connection point for that outgoing interface.
                    Guid oGuid = new Guid("91848759-5033-4956-8E9C-B840F11C6045");
                    // Explicit cast: an app object that is not a connection point container throws
                    // here, and the catch turns that into false.
                    UCOMIConnectionPointContainer oConnectionPointContainer = (UCOMIConnectionPointContainer)app;
                    oConnectionPointContainer.FindConnectionPoint(ref oGuid, out m_oConnectionPoint);
                    if (m_oConnectionPoint != null) 
                    {
                        // Registers this object as the sink and fills m_Cookie. If no connection
                        // point was found, the cookie stays 0.
                        m_oConnectionPoint.Advise(this, out m_Cookie);
                    }
                    oConnectionPointContainer = null;
                }
                catch 
                {
                    return false;
                }
                // For example, a cookie of 7 gives true, while 0 (no connection point, or Advise
                // returned nothing) gives false.
                return (m_Cookie > 0);
            }

            /// <summary>
            /// Does nothing unless both a cookie and a connection point are present. Unadvise
            /// errors are swallowed so that the connection point is still released and both fields
            /// reset, which leaves the sink ready for a fresh ConnectTo.
            /// </summary>
            internal void RemoveConnection() 
            {
                if (m_Cookie != 0 && m_oConnectionPoint != null) 
                {
                    try 
                    {
                        m_oConnectionPoint.Unadvise(m_Cookie);
                    }
                    catch 
                    {
                    }
                    Globals.ReleaseComObject(m_oConnectionPoint);
                    m_oConnectionPoint = null;
                    m_Cookie = 0;
                }
            }

            /// <summary>
            /// These callbacks carry no COM object, so they only forward and have nothing to
            /// release.
            /// </summary>
            void IMapPointApplicationEvents.New()
            {
                if (events != null)
                    events.DoNew();
            }
            void IMapPointApplicationEvents.Open()
            {
                if (events != null)
                    events.DoOpen();
            }
            void IMapPointApplicationEvents.Quit()
            {
                if (events != null)
                    events.DoQuit();
            }
            /// <summary>
            /// saveAsUI arrives by value and cancel by ref, so the events object can only veto the
            /// save, and its choice returns to the host.
            /// </summary>
            void IMapPointApplicationEvents.BeforeSave(bool saveAsUI, ref bool cancel)
            {
                if (events != null)
                    events.DoBeforeSave(saveAsUI, ref cancel);
            }
            /// <summary>
            /// Setting cancel in the events object is how the host's close is stopped; nothing else
            /// here reads it.
            /// </summary>
            void IMapPointApplicationEvents.BeforeClose(ref bool cancel)
            {
                if (events != null)
                    events.DoBeforeClose(ref cancel);
            }
        }
        /// <summary>
        /// Same connect, disconnect and dispose lifecycle as the sink above, with a different
        /// interface id; each callback that carries a window, view or document releases it after
        /// forwarding.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public class PublisherApplicationEvents_SinkHelper : IPublisherApplicationEvents, System.IDisposable
        {
            UCOMIConnectionPoint m_oConnectionPoint;
            int m_Cookie;
            OBDELIXAddinModule owner;
            private bool disposed = false;

            /// <summary>
            /// Stays null unless ConnectTo received an object of this exact events type, and then
            /// every callback only releases its argument.
            /// </summary>
            private OBDELIXPublisherAppEvents events = null;

            public PublisherApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
            {
                m_oConnectionPoint = null;
                m_Cookie = 0;
                this.owner = owner;
            }
            ~PublisherApplicationEvents_SinkHelper()
            {
                Dispose();
            }
            public void Dispose()
            {
                if (!disposed)
                {
                    disposed = true;
                    owner = null;
                    if (m_oConnectionPoint != null)
                        Globals.ReleaseComObject(m_oConnectionPoint);
                }
                System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Same guard and flow as the other ConnectTo: refuse when already advised, store
            /// events if the type matches, and report success only for a positive cookie.
            /// </summary>
            internal bool ConnectTo(object app, object events)
            {
                if (m_Cookie != 0)
                    return false;
                if (events is OBDELIXPublisherAppEvents)
                    this.events = events as OBDELIXPublisherAppEvents;
                try
                {
                    // Interface id passed to FindConnectionPoint for this host's event source.
                    Guid oGuid = new Guid("00021240-0000-0000-C000-000000000046");
                    UCOMIConnectionPointContainer oConnectionPointContainer = (UCOMIConnectionPointContainer)app;
                    oConnectionPointContainer.FindConnectionPoint(ref oGuid, out m_oConnectionPoint);
                    if (m_oConnectionPoint != null)
                    {
                        m_oConnectionPoint.Advise(this, out m_Cookie);
                    }
                    oConnectionPointContainer = null;
                }
                catch
                {
                    return false;
                }
                return (m_Cookie > 0);
            }

            internal void RemoveConnection()
            {
                if (m_Cookie != 0 && m_oConnectionPoint != null)
                {
                    try
                    {
                        m_oConnectionPoint.Unadvise(m_Cookie);
                    }
                    catch
                    {
                    }
                    Globals.ReleaseComObject(m_oConnectionPoint);
                    m_oConnectionPoint = null;
                    m_Cookie = 0;
                }
            }

            /// <summary>
            /// The window object goes to the handler first and to Globals.ReleaseComObject after,
            /// so handlers must not cache it.
            /// </summary>
            void IPublisherApplicationEvents.WindowActivate(object window)
            {
                if (events != null)
                    events.DoWindowActivate(window);
                Globals.ReleaseComObject(window);
            }
            void IPublisherApplicationEvents.WindowDeactivate(object window)
            {
                if (events != null)
                    events.DoWindowDeactivate(window);
                Globals.ReleaseComObject(window);
            }
            void IPublisherApplicationEvents.WindowPageChange(object view)
            {
                if (events != null)
                    events.DoWindowPageChange(view);
                Globals.ReleaseComObject(view);
            }
            /// <summary>
            /// Quit has no COM argument, so nothing is released here.
            /// </summary>
            void IPublisherApplicationEvents.Quit()
            {
                if (events != null)
                    events.DoQuit();
            }
            void IPublisherApplicationEvents.NewDocument(object document)
            {
                if (events != null)
                    events.DoNewDocument(document);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.DocumentOpen(object document)
            {
                if (events != null)
                    events.DoDocumentOpen(document);
                Globals.ReleaseComObject(document);
            }
            /// <summary>
            /// cancel is forwarded by ref, so the handler can stop the close, and the document is
            /// released afterwards either way.
            /// </summary>
            void IPublisherApplicationEvents.DocumentBeforeClose(object document, ref bool cancel)
            {
                if (events != null)
                    events.DoDocumentBeforeClose(document, ref cancel);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.MailMergeAfterMerge(object document)
            {
                if (events != null)
                    events.DoMailMergeAfterMerge(document);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.MailMergeAfterRecordMerge(object document)
            {
                if (events != null)
                    events.DoMailMergeAfterRecordMerge(document);
                Globals.ReleaseComObject(document);
            }
            /// <summary>
            /// startRecord and endRecord arrive by value; only cancel can be changed by the handler
            /// and sent back to the host.
            /// </summary>
            void IPublisherApplicationEvents.MailMergeBeforeMerge(object document, long startRecord, long endRecord, ref bool cancel)
            {
                if (events != null)
                    events.DoMailMergeBeforeMerge(document, startRecord, endRecord, ref cancel);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.MailMergeBeforeRecordMerge(object document, ref bool cancel)
            {
                if (events != null)
                    events.DoMailMergeBeforeRecordMerge(document, ref cancel);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.MailMergeDataSourceLoad(object document)
            {
                if (events != null)
                    events.DoMailMergeDataSourceLoad(document);
                Globals.ReleaseComObject(document);
            }
            void IPublisherApplicationEvents.MailMergeWizardSendToCustom(object document)
            {
                if (events != null)
                    events.DoMailMergeWizardSendToCustom(document);
                Globals.ReleaseComObject(document);
            }
            /// <summary>
            /// fromState is forwarded unchanged; only the document object is released.
            /// </summary>
            void IPublisherApplicationEvents.MailMergeWizardStateChange(object document, int fromState)
            {
                if (events != null)
                    events.DoMailMergeWizardStateChange(document, fromState);
                Globals.ReleaseComObject(document);
            }
            /// <summary>
            /// handled is by ref, so the handler's value is returned to the host; the document is
            /// released after the handler returns.
            /// </summary>
            void IPublisherApplicationEvents.MailMergeDataSourceValidate(object document, ref bool handled)
            {
                if (events != null)
                    events.DoMailMergeDataSourceValidate(document, ref handled);
                Globals.ReleaseComObject(document);
            }
        }
        /// <summary>
        /// Third sink with the same lifecycle; callbacks release their web, page window or web
        /// window argument after forwarding.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public class FrontPageApplicationEvents_SinkHelper : IFrontPageApplicationEvents, System.IDisposable
        {
            UCOMIConnectionPoint m_oConnectionPoint;
            int m_Cookie;
            OBDELIXAddinModule owner;
            private bool disposed = false;

            private OBDELIXFrontPageAppEvents events = null;

            public FrontPageApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
            {
                m_oConnectionPoint = null;
                m_Cookie = 0;
                this.owner = owner;
            }
            ~FrontPageApplicationEvents_SinkHelper()
            {
                Dispose();
            }
            public void Dispose()
            {
                if (!disposed)
                {
                    disposed = true;
                    owner = null;
                    if (m_oConnectionPoint != null)
                        Globals.ReleaseComObject(m_oConnectionPoint);
                }
                System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Identical flow to the other ConnectTo methods, differing only in the events type
            /// accepted and the interface id used.
            /// </summary>
            internal bool ConnectTo(object app, object events)
            {
                if (m_Cookie != 0)
                    return false;
                if (events is OBDELIXFrontPageAppEvents)
                    this.events = events as OBDELIXFrontPageAppEvents;
                try
                {
                    // Interface id passed to FindConnectionPoint for this host's event source.
                    Guid oGuid = new Guid("F5D15700-E9D8-11D1-B0DF-00C04FA30A8B");
                    UCOMIConnectionPointContainer oConnectionPointContainer = (UCOMIConnectionPointContainer)app;
                    oConnectionPointContainer.FindConnectionPoint(ref oGuid, out m_oConnectionPoint);
                    if (m_oConnectionPoint != null)
                    {
                        m_oConnectionPoint.Advise(this, out m_Cookie);
                    }
                    oConnectionPointContainer = null;
                }
                catch
                {
                    return false;
                }
                return (m_Cookie > 0);
            }

            internal void RemoveConnection()
            {
                if (m_Cookie != 0 && m_oConnectionPoint != null)
                {
                    try
                    {
                        m_oConnectionPoint.Unadvise(m_Cookie);
                    }
                    catch
                    {
                    }
                    Globals.ReleaseComObject(m_oConnectionPoint);
                    m_oConnectionPoint = null;
                    m_Cookie = 0;
                }
            }

            /// <summary>
            /// Releases web after forwarding, so handlers must finish using it inside the call.
            /// </summary>
            void IFrontPageApplicationEvents.OnWebNew(object web)
            {
                if (events != null)
                    events.DoOnWebNew(web);
                Globals.ReleaseComObject(web);
            }
            void IFrontPageApplicationEvents.OnWebOpen(object web)
            {
                if (events != null)
                    events.DoOnWebOpen(web);
                Globals.ReleaseComObject(web);
            }
            void IFrontPageApplicationEvents.OnWebClose(object web, ref bool cancel)
            {
                if (events != null)
                    events.DoOnWebClose(web, ref cancel);
                Globals.ReleaseComObject(web);
            }
            /// <summary>
            /// destination is a string and needs no release; cancel lets the handler block the
            /// publish, and only web is released.
            /// </summary>
            void IFrontPageApplicationEvents.OnBeforeWebPublish(object web, string destination, ref bool cancel)
            {
                if (events != null)
                    events.DoOnBeforeWebPublish(web, destination, ref cancel);
                Globals.ReleaseComObject(web);
            }
            /// <summary>
            /// success is by ref, so the handler's value flows back to the host after the publish.
            /// </summary>
            void IFrontPageApplicationEvents.OnAfterWebPublish(object web, ref bool success)
            {
                if (events != null)
                    events.DoOnAfterWebPublish(web, ref success);
                Globals.ReleaseComObject(web);
            }
            void IFrontPageApplicationEvents.OnPageNew(object pageWindow)
            {
                if (events != null)
                    events.DoOnPageNew(pageWindow);
                Globals.ReleaseComObject(pageWindow);
            }
            void IFrontPageApplicationEvents.OnPageOpen(object pageWindow)
            {
                if (events != null)
                    events.DoOnPageOpen(pageWindow);
                Globals.ReleaseComObject(pageWindow);
            }
            void IFrontPageApplicationEvents.OnPageClose(object pageWindow, ref bool cancel)
            {
                if (events != null)
                    events.DoOnPageClose(pageWindow, ref cancel);
                Globals.ReleaseComObject(pageWindow);
            }
            /// <summary>
            /// Both saveAsUI and cancel are by ref here, so the handler may change either before
            /// the page window is released.
            /// </summary>
            void IFrontPageApplicationEvents.OnBeforePageSave(object pageWindow, ref bool saveAsUI, ref bool cancel)
            {
                if (events != null)
                    events.DoOnBeforePageSave(pageWindow, ref saveAsUI, ref cancel);
                Globals.ReleaseComObject(pageWindow);
            }
            void IFrontPageApplicationEvents.OnAfterPageSave(object pageWindow, ref bool success)
            {
                if (events != null)
                    events.DoOnAfterPageSave(pageWindow, ref success);
                Globals.ReleaseComObject(pageWindow);
            }
            /// <summary>
            /// Same forward-then-release pattern applied to the web window object.
            /// </summary>
            void IFrontPageApplicationEvents.WindowActivate(object webWindow)
            {
                if (events != null)
                    events.DoWindowActivate(webWindow);
                Globals.ReleaseComObject(webWindow);
            }
            void IFrontPageApplicationEvents.WindowDeactivate(object webWindow)
            {
                if (events != null)
                    events.DoWindowDeactivate(webWindow);
                Globals.ReleaseComObject(webWindow);
            }
        }
    }

    #region Commandbars

    #region ObdelixBuiltInControl

    /// <summary>
    /// This object adds hooking to built-in command bar buttons/comboboxes and changes their tag.
    /// Use Id property to identify a built-in control you want to handle.
    /// </summary>
    [
    System.ComponentModel.ToolboxItem(false),
    System.ComponentModel.DesignTimeVisible(true),
    System.ComponentModel.DesignerAttribute(typeof(OBDELIXBuiltInControlDesigner)),
    System.Runtime.InteropServices.ComVisible(false),
    ToolboxBitmap(typeof(OBDELIXBuiltInControl), "BuiltinControl.bmp"),
    ]
    public sealed partial class OBDELIXBuiltInControl : System.ComponentModel.Component
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This constructor is for Visual Studio .NET to use only. Do not use this constructor.
        /// </summary>
        /// <param name="container">An IContainer that represents the container for the control.</param>
        public OBDELIXBuiltInControl(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            // InitializeComponent gives every new instance a fresh GUID string as officeTag, so
            // separately created components start with distinct tags.
            InitializeComponent();
        }

        /// <summary>
        /// This constructor is for Visual Studio .NET to use only. Do not use this constructor.
        /// </summary>
        public OBDELIXBuiltInControl() : base()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal is the hooked host control released and the command bar
            // link dropped; the base disposal runs in every case.
            if (disposing)
            {
                if (control != null)
                    Globals.ReleaseComObject(control);
                commandBar = null;
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            officeTag = System.Guid.NewGuid().ToString();
        }
        #endregion

        /// <summary>
        /// When set, Uninstall searches only this bar for the control; when null, it searches the
        /// application's whole command bar set.
        /// </summary>
        private OBDELIXCommandBar commandBar = null;
        /// <summary>
        /// A reference to an OBDELIXCommandBar that contains the hooked command bar control.
        /// </summary>
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("A reference to an OBDELIXCommandBar that contains the hooked command bar control.")
        ]
        public OBDELIXCommandBar CommandBar
        {
            get
            {
                return commandBar;
            }
            set
            {
                commandBar = value;
            }
        }

        /// <summary>
        /// Copied into the host's handled flag on a button click, and only when at least one Action
        /// handler is attached.
        /// </summary>
        private bool disableStandardAction = false;
        /// <summary>
        /// Specifies whether or not to run the standard action.
        /// </summary>
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Description("Disables the standard action of the built-in control.")
        ]
        public bool DisableStandardAction
        {
            get
            {
                return disableStandardAction;
            }
            set
            {
                disableStandardAction = value;
            }
        }

        /// <summary>
        /// The tag this component stamps on its host control. ControlTag keeps it current even
        /// while no control is bound, so a later Connect applies it.
        /// </summary>
        private string officeTag = "";

        /// <summary>
        /// 1 is both the default and the lowest allowed value, and Uninstall skips a component
        /// whose Id is 1.
        /// </summary>
        private int id = 1;
        /// <summary>
        /// Id of a built-in control you will hook.
        /// </summary>
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.DefaultValue(1),
        System.ComponentModel.Description("An ID of the hooked command bar control.")
        ]
        public int Id
        {
            get
            {
                return id;
            }
            // Values of zero or below are clamped, so setting -5 stores 1.
            set
            {
                id = value;
                if (id <= 0)
                    id = 1;
            }
        }

        /// <summary>
        /// Reads and writes a user-defined value.
        /// </summary>
        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("Specifies a Tag."),
        System.ComponentModel.Editor(typeof(OBDELIXNewGuidEditor), typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter(typeof(OBDELIXNewGuidConvertor))
        ]
        public string ControlTag
        {
            // The IsConnected check writes officeTag to the host control before control.Tag is
            // read, so while connected the result is the host's copy of that same tag.
            get
            {
                if (IsConnected)
                    return control.Tag;
                else 
                    return officeTag;
            }
            // While connected, IsConnected first writes the old officeTag to the host, and then
            // the new value overwrites it. officeTag is updated in every case, so the value
            // survives a later reconnect.
            set
            {
                if (IsConnected)
                    control.Tag = value;
                officeTag = value;
            }
        }

        private Microsoft.Office.Core.CommandBarControl control = null;
        /// <summary>
        /// Set by Connect when a real control is bound; cleared by Disconnect.
        /// </summary>
        private bool isConnectedControl = false;
        /// <summary>
        /// This property is not available at design time. You can use this property to check whether the control was connected or not.
        /// </summary>
        [
        System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Browsable(false)
        ]
        public bool IsConnected
        {
            // Not a plain read: while connected it writes officeTag to the host control as a
            // liveness probe. If the write throws, the component disconnects, the control goes to
            // ReleaseComObject, and setting ControlObj to null runs Connect(null), which leaves
            // control null. The result is then false.
            get
            {
                if (isConnectedControl)
                    try
                    {
                        (ControlObj as Microsoft.Office.Core.CommandBarControl).Tag = officeTag;
                    }
                    catch
                    {
                        Disconnect();
                        Globals.ReleaseComObject(ControlObj);
                        ControlObj = null;
                    }
                return isConnectedControl;
            }
        }
        /// <summary>
        /// This property is not available at design time. You can use this property to get a reference to the underlyied command bar control.
        /// </summary>
        [
        System.ComponentModel.DefaultValue(null),
        System.ComponentModel.Browsable(false)
        ]
        public object ControlObj
        {
            get
            {
                return control;
            }
            // Assignment goes through Connect, so setting this property unhooks any previous
            // control and hooks the new one.
            set
            {
                Connect(value);
            }
        }

        /// <summary>
        /// Used in the click handlers to report errors and in Uninstall to reach the application's
        /// command bars.
        /// </summary>
        private OBDELIXAddinModule addinModule = null;
        internal OBDELIXAddinModule AddinModule 
        {
            get
            {
                return addinModule;
            }
            set
            {
                addinModule = value;
            }
        }

        /// <summary>
        /// Use this method to update control's management
        /// </summary>
        public void UpdateControlObj(OBDELIXAddinModule addinModule)
        {
            // A null argument keeps the current module; in either case the tag is stamped again on
            // a connected control.
            if (addinModule != null)
                this.addinModule = addinModule;
            UpdateOfficeTag();
        }

        /// <summary>
        /// IsConnected already writes officeTag when the control is connected, so the assignment
        /// repeats the same value. When disconnected, nothing happens.
        /// </summary>
        internal void UpdateOfficeTag()
        {
            if (IsConnected)
                (ControlObj as Microsoft.Office.Core.CommandBarControl).Tag = officeTag;
        }

        /// <summary>
        /// Binds the component to a host control, or with null unbinds it: the control is kept,
        /// given this component's tag and marked connected, and the host's Click of a button or
        /// Change of a combo box is routed to Action. A control bound before is unhooked first.
        /// </summary>
        private void Connect(object controlObj)
        {
            // Unhooking the previous control first keeps one component from holding handlers on
            // two host controls.
            if (isConnectedControl)
                Disconnect();
            // A null or non-control argument leaves control null, so isConnectedControl stays
            // false after the Disconnect above.
            control = controlObj as Microsoft.Office.Core.CommandBarControl;
            if (control != null)
            {
                control.Tag = officeTag;
                // Buttons are checked before combo boxes. Any other control kind is still marked
                // connected but never raises Action.
                if (control is Office.CommandBarButton)
                    (control as Office.CommandBarButton).Click += new Office._CommandBarButtonEvents_ClickEventHandler(OnButtonClick);
                else if (control is Office.CommandBarComboBox)
                    (control as Office.CommandBarComboBox).Change += new Office._CommandBarComboBoxEvents_ChangeEventHandler(OnControlChange);
                isConnectedControl = true;
            }
        }

        /// <summary>
        /// Unhooks the host control's events and marks the component disconnected. The reference
        /// itself is left to the caller.
        /// </summary>
        private void Disconnect()
        {
            // Removal builds a new delegate for the same method and target, and delegate equality
            // makes it match the one Connect added.
            try
            {
                if (control is Office.CommandBarButton)
                    (control as Office.CommandBarButton).Click -= new Office._CommandBarButtonEvents_ClickEventHandler(OnButtonClick);
                else if (control is Office.CommandBarComboBox)
                    (control as Office.CommandBarComboBox).Change -= new Office._CommandBarComboBoxEvents_ChangeEventHandler(OnControlChange);
            }
            catch
            {
                // A host control that has gone away cannot be unhooked.
            }
            // Cleared even when unhooking threw, so IsConnected reports false afterwards.
            isConnectedControl = false;
        }

        #region Built-in control handler
        private OBDELIXAction_EventHandler action;
        /// <summary>
        /// Occurs when user clicks the standard built-in control.
        /// </summary>
        [System.ComponentModel.Description("This event fires before the host application begins the standard action of the built-in control.")]
        public event OBDELIXAction_EventHandler Action
        {
            // Synchronized accessors lock the instance, so concurrent subscribe and unsubscribe
            // calls cannot lose each other's changes to action.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                action += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                action -= value;
            }
        }

        /// <summary>
        /// handled starts false, so with no subscribers the host always runs its standard action.
        /// With subscribers it takes DisableStandardAction before they run: with true and one
        /// handler, the host skips its action even if the handler throws. Changing
        /// DisableStandardAction inside a handler affects only the next click.
        /// </summary>
        private void OnButtonClick(Office.CommandBarButton button, ref bool handled)
        {
            handled = false;//When nonzero, specifies that the host application should not perform its standard click action.
            if (action != null)
            {
                handled = disableStandardAction;
                try
                {
                    action(this);

                }
                catch (Exception ex)
                {
                    // Handler exceptions go to the module's DoError rather than into the host,
                    // which requires AddinModule to be set before the first click.
                    AddinModule.DoError(ex);
                }
            }
            // The button argument is released after the handlers return, so handlers should keep a
            // reference to this component rather than to the button.
            Globals.ReleaseComObject(button);
        }
        /// <summary>
        /// Change has no handled flag, so the host's own behavior for the combo box is never
        /// suppressed here.
        /// </summary>
        private void OnControlChange(Office.CommandBarComboBox combo)
        {
            if (action != null) 
            {
                try
                {
                    action(this);

                }
                catch (Exception ex)
                {
                    AddinModule.DoError(ex);
                }
            }
            Globals.ReleaseComObject(combo);
        }
        #endregion //Built-in control handler
        /// <summary>
        /// Resets a hooked built-in control to the host's default and drops it. This does nothing
        /// without an add-in module or when Id is 1. With CommandBar set, only that bar is
        /// searched; otherwise the application's command bars are loaded if needed and searched.
        /// Assigning ControlObj binds the found control.
        /// </summary>
        internal void Uninstall() 
        {
            if (addinModule != null)
            {
                if (id == 1)
                    return;
                if (commandBar != null)
                {
                    // When the bar is not connected, ControlObj keeps whatever control was bound
                    // before, and that control is the one reset below.
                    if (commandBar.IsConnected)
                        ControlObj = (commandBar.CommandBarObj as Microsoft.Office.Core.CommandBar).
                            FindControl(Type.Missing, id, Type.Missing,Type.Missing,true);//do not hide this button
                }
                else
                {
                    // The application's command bars are fetched on first use and cached on the
                    // module for later calls.
                    if (addinModule.CommandBarsObj == null)
                        addinModule.CommandBarsObj = addinModule.GetAppCommandBars();
                    if (addinModule.CommandBarsObj != null) 
                    {
                        ControlObj = (addinModule.CommandBarsObj as Microsoft.Office.Core._CommandBars).
                            FindControl(Type.Missing, id, Type.Missing,Type.Missing);
                    }
                }
                // After Reset and release, assigning null through ControlObj clears control, so
                // the component no longer refers to the host control.
                if (IsConnected)
                {
                    (ControlObj as Microsoft.Office.Core.CommandBarControl).Reset();
                    Globals.ReleaseComObject(ControlObj);
                    ControlObj = null;
                }
            }
        }
    }

    #endregion //ObdelixBuiltInControl

    #region CommandBarControlCollections

    /// <summary>
    /// This is a base class for the OBDELIXCommandBarControlCollection.
    /// </summary>
    [
    System.Runtime.InteropServices.ComVisible(false)
    ]
    public abstract class OBDELIXBaseControlCollection: CollectionBase
    {
        /// <summary>
        /// A reference to the host command bar object
        /// </summary>
        public abstract object Owner{ get;}
        /// <summary>
        /// Returns an indexed member of the collection.
        /// </summary>
        /// <param name="index">The indexed member to be returned from the collection.</param>
        public OBDELIXCommandBarControl this[int index] 
        {
            // Read-only; an index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
            // underlying list.
            get 
            {
                return ((OBDELIXCommandBarControl)(List[index]));
            }
        }
        /// <summary>
        /// Adds a new control to the collection.
        /// </summary>
        /// <param name="control">Instance of OBDELIXCommandBarControl to be added.</param>
        public OBDELIXCommandBarControl Add(OBDELIXCommandBarControl control)
        {
            // Adding an instance that is already present returns it without a second entry. A null
            // argument is rejected by CollectionBase's validation before insertion. A successful
            // insert raises OnInsertComplete in the derived class.
            if (List.Contains(control))
                return control;
            // List.Add returns the new index, which is 0 or more on success; the null branch
            // covers anything else.
            if (List.Add(control)>=0)
                return control;
            else
                return null;
        }
        /// <summary>
        /// Adds a new control to the collection.
        /// </summary>
        /// <param name="controlType">Specifies the class of the new object.</param>
        /// <param name="controlTag">Specifies a custom mark/key to be assigned to the Tag property of the new command bar control.</param>
        /// <param name="id">Specifies an identifier for a built-in command bar control you want to create.</param>
        /// <param name="before">Specifies the relative position of the command bar control.</param>
        /// <param name="temporary">Specifies whether the control is temporary.</param>
        public abstract OBDELIXCommandBarControl Add (System.Type controlType, string controlTag, int id, int before, bool temporary);
        /// <summary>
        /// Adds a new control to the collection.
        /// </summary>
        /// <param name="controlType">The type of the new object.</param>
        public OBDELIXCommandBarControl Add(System.Type controlType)
        {
            // Defaults: a fresh GUID tag, Id 1 (no built-in control), position 0 (host default)
            // and a permanent control.
            return Add(controlType, System.Guid.NewGuid().ToString (), 1, 0, false);
        }
        /// <summary>
        /// Remove all items in the collection and delete the corresponding UI artifacts.
        /// </summary>
        public void Clear()
        {
            // Each pass disposes the current first item and then checks Count again, so the loop
            // relies on disposal removing that item from the list. This method hides
            // CollectionBase.Clear; code typed as CollectionBase runs the base version instead.
            while (List.Count > 0)
                this[0].Dispose ();
        }
        /// <summary>
        /// Removes the object at the specified index in the collection and deletes the corresponding UI artifacts.
        /// </summary>
        /// <param name="index">The index of the object that you want to remove.</param>
        public void RemoveAt(int index)
        {
             // An out-of-range index is ignored silently instead of throwing; removal happens
             // through the item's Dispose, not directly in the list.
             if (index >= 0 && index < Count)
                 this[index].Dispose ();
        }
        /// <summary>
        /// Returns the index position of a specific object in the collection.
        /// </summary>
        /// <param name="control">The object you want to get the index position of.</param>
        /// <returns>The index of the object in the collection.</returns>
        public int IndexOf (OBDELIXCommandBarControl control)
        {
            return List.IndexOf(control);
        }
        /// <summary>
        /// Determines whether a specific object is in the collection.
        /// </summary>
        /// <param name="control">The object to locate in the collection.</param>
        /// <returns>
        ///Returns true if the collection contains the specified object; false otherwise.
        ///</returns>
        public bool Contains(Object control)
        {
            return List.Contains (control);
        }
        /// <summary>
        /// Use this method to delete a control from the collection and its UI artifacts from off the corresponding command bar.
        /// </summary>
        /// <param name="control">The object you want to remove.</param>
        public void Remove (OBDELIXCommandBarControl control)
        {
            // Controls not in the list are ignored. The host artifacts go first, while the control
            // still points at this collection, then the back-reference is cleared, and the list
            // entry is removed last.
            if (List.IndexOf(control) != -1)
            {
                RemoveControl(control);
                control.SetCollection(null);
                List.Remove(control);
            }
        }
        /// <summary>
        /// This method deletes the UI artifacts of the specified control.
        /// </summary>
        protected abstract void RemoveControl(OBDELIXCommandBarControl control);
        /// <summary>
        /// Is true if the collection has been disposed.
        /// </summary>
        protected bool disposed = false;
    }
    /// <summary>
    /// Represents a collection of command bar controls.
    /// </summary>
    [
    System.ComponentModel.Editor(typeof(OBDELIXCommandBarControlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
    System.ComponentModel.TypeConverter(typeof(OBDELIXCommandBarControlCollectionConverter)),
    System.Runtime.InteropServices.ComVisible(false)
    ]
    public sealed class OBDELIXCommandBarControlCollection :  OBDELIXBaseControlCollection, System.IDisposable
    {
        /// <summary>
        /// The command bar that supplies the host bar, the add-in module and the Temporary setting
        /// for every Add.
        /// </summary>
        private OBDELIXCommandBar owner = null;
        /// <summary>
        /// This is a class constructor.
        /// </summary>
        /// <param name="commandBar">Specifies a reference to the host command bar.</param>
        public OBDELIXCommandBarControlCollection(OBDELIXCommandBar commandBar)
        {
            owner = commandBar;
        }
        /// <summary>
        /// This is a garbage collector friendly desructor.
        /// </summary>
        ~OBDELIXCommandBarControlCollection()
        {
            // Finalization runs Dispose, which disposes every remaining control.
            Dispose();
        }
        /// <summary>
        /// This is a standard destructor called from IDisposable.
        /// </summary>
        public void Dispose()
        {
            // Only the first call clears the collection; every later call just suppresses
            // finalization again.
            if (!disposed)
            {
                disposed = true;
                Clear();
            }
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// A reference to a CommandBar object that contains command bar controls of this collection.
        /// </summary>
        public override object Owner
        {
            get 
            {
                return owner;
            }
        }
        /// <summary>
        /// Adds a new command bar control to the collection.
        /// </summary>
        public override OBDELIXCommandBarControl Add (System.Type controlType, string controlTag, int id, int before, bool temporary)
        {
            // The bar must be connected and must have a module with a container; otherwise the
            // method throws with the bar's name and makes no host call.
            if (owner.IsConnected && owner.AddinModule != null && owner.AddinModule.GetContainer() != null)
            {
                // A null or empty tag, an id below 1 or a negative before each throw before
                // anything is created.
                if (controlTag == string.Empty || controlTag == null)
                    throw new System.ApplicationException("The 'ControlTag' field can not be empty.");
                if (id < 1)
                    throw new System.ApplicationException("The 'Id' field can not be less than 1.");
                if (before < 0)
                    throw new System.ApplicationException("The 'Before' field can not be less than 0.");
                // Default control kind, kept for the base and advanced wrapper types, which have
                // no kind of their own in the switch.
                Microsoft.Office.Core.MsoControlType newType = Microsoft.Office.Core.MsoControlType.msoControlButton;
                // A wrapper already registered under this tag in the module's list is reused; the
                // switch below creates a new one only when the lookup finds none.
                OBDELIXCommandBarControl obdelixControl = owner.AddinModule.GetControlTagList()[controlTag] as OBDELIXCommandBarControl;
                Microsoft.Office.Core.CommandBar commandBar = owner.CommandBarObj as Microsoft.Office.Core.CommandBar;
                // Matching uses the type's short Name only, so a type from another namespace with
                // one of these names is treated the same way.
                switch (controlType.Name) 
                {
                    case "OBDELIXCommandBarButton":
                        newType = Microsoft.Office.Core.MsoControlType.msoControlButton;
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarButton();
                        break;
                    case "OBDELIXCommandBarComboBox":
                        newType = Microsoft.Office.Core.MsoControlType.msoControlComboBox;
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarComboBox();
                        break;
                    case "OBDELIXCommandBarDropDownList":
                        newType = Microsoft.Office.Core.MsoControlType.msoControlDropdown;
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarDropDownList();
                        break;
                    case "OBDELIXCommandBarEdit":
                        newType = Microsoft.Office.Core.MsoControlType.msoControlEdit;
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarEdit();
                        break;
                    case "OBDELIXCommandBarPopup":
                        newType = Microsoft.Office.Core.MsoControlType.msoControlPopup;
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarPopup();
                        break;
                    case "OBDELIXCommandBarControl":
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarControl();
                        break;
                    case "OBDELIXCommandBarAdvancedControl":
                        if (obdelixControl == null)
                            obdelixControl = new OBDELIXCommandBarAdvancedControl();
                        break;
                    // An unknown name shows an error box. Unless a wrapper was found by tag,
                    // nothing is created and Add returns null.
                    default:
                        System.Windows.Forms.MessageBox.Show("Unsupported type.","ObroVik .NET",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                }
                if (obdelixControl != null)
                {
                    Microsoft.Office.Core.CommandBarControl officeControl = null;
                    try
                    {
                        // Popups with an Id above 1 are matched by Id, first on this bar and then
                        // anywhere through the module; no popup is created here.
                        if (obdelixControl is OBDELIXCommandBarPopup && id > 1)
                        {
                            officeControl = owner.AddinModule.FindControlObj(commandBar, 
                                Microsoft.Office.Core.MsoControlType.msoControlPopup, id) as Microsoft.Office.Core.CommandBarControl;
                            if (officeControl == null)
                                officeControl = owner.AddinModule.FindControlObj(
                                    Microsoft.Office.Core.MsoControlType.msoControlPopup, id) as Microsoft.Office.Core.CommandBarPopup;
                        }
                        else
                        {
                            // Other controls are matched by tag, first on this bar and then
                            // anywhere. Only when both lookups fail and the bar's controls
                            // collection exists is a new host control added.
                            officeControl = owner.AddinModule.FindControlObj(commandBar, newType, controlTag) as Microsoft.Office.Core.CommandBarControl;
                            if (officeControl == null)
                            {
                                officeControl = owner.AddinModule.FindControlObj(
                                    newType, controlTag) as Microsoft.Office.Core.CommandBarControl;
                                // Id above 1 requests that built-in control, otherwise Missing is
                                // passed. A before of 0 becomes Missing (host default position),
                                // while before=3 inserts at position 3. A temporary bar forces a
                                // temporary control.
                                if (officeControl == null && owner.IsCollectionExists)
                                    officeControl = commandBar.Controls.Add(newType,
                                        id > 1 ? id : System.Type.Missing, "", before == 0 ? System.Type.Missing : before,
                                        owner.Temporary ? true : temporary) as Microsoft.Office.Core.CommandBarControl;
                            }
                        }
                        // Every wrapper field is set before ControlObj binds the host control.
                        // UpdateOfficeTag then stamps the tag, and the base Add attaches the
                        // wrapper to this collection through OnInsertComplete.
                        if (officeControl != null)
                        {
                            obdelixControl.AddinModule = owner.AddinModule;
                            obdelixControl.ControlTag = controlTag;
                            owner.AddinModule.AddToContainer(obdelixControl);
                            obdelixControl.Before = before;
                            // A temporary owner bar overrides the argument, so temporary=false
                            // still yields a temporary control on such a bar.
                            obdelixControl.Temporary = owner.Temporary ? true : temporary;
                            obdelixControl.Id = id;
                            obdelixControl.ControlObj = officeControl;
                            obdelixControl.UpdateOfficeTag();
                            return Add(obdelixControl);
                        }
                        else if (obdelixControl != null)
                            obdelixControl.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // The wrapper is disposed on any failure, including one reused by tag. The
                        // error is rethrown with the Id when it is above 1, and otherwise with the
                        // tag.
                        if (obdelixControl != null)
                            obdelixControl.Dispose();
                        if (id > 1)
                            throw new System.ApplicationException("The built-in control with Id=" + id.ToString() + " can not be added to a command bar: " + ex.Message);
                        else
                            throw new System.ApplicationException("The control with ControlTag=" + controlTag + " can not be added to a command bar: " + ex.Message);
                    }
                }
            }
            else
                throw new System.ApplicationException("The '" + owner.CommandBarName + "' command bar is not connected.");
            // Reached when no wrapper exists, for example after an unknown type name, or when no
            // host control was found or created.
            return null;
        }
        /// <summary>
        /// Removes a command bar control with the specified ControlTag property and deletes the corresponding UI artifacts.
        /// </summary>
        /// <param name="control">The OBDELIXCommandBarControl object you want to remove.</param>
        protected override void RemoveControl(OBDELIXCommandBarControl control)
        {
            // Deleting the host artifacts is left to the owning command bar, which Remove calls
            // before clearing the control's collection link.
            owner.UninstallControl(control);
        }
        /// <summary>
        /// Returns an indexed member of OBDELIXCommandBarControlCollection with the specified Tag property.
        /// </summary>
        /// <param name="tag">Specifies a user-defined mark.</param>
        public OBDELIXCommandBarControl GetControlByTag (string tag)
        {
            // Linear scan that returns the first match by the user-defined Tag, compared with
            // Globals.CompareOBDELIXStrings; null if none matches.
            for (int i =0; i < Count; i ++)
                if (Globals.CompareOBDELIXStrings(this[i].Tag, tag))
                    return this[i];
            return null;
        }
        /// <summary>
        /// Returns an indexed member of OBDELIXCommandBarControlCollection with the specified ControlTag property.
        /// </summary>
        /// <param name="controlTag">Specifies the unique ControlTag property value.</param>
        public OBDELIXCommandBarControl GetControlByControlTag(string controlTag)
        {
            // Same scan keyed on ControlTag, the key Add uses to find or create host controls,
            // rather than on Tag.
            for (int i =0; i < Count; i ++)
                if (Globals.CompareOBDELIXStrings(this[i].ControlTag, controlTag))
                    return this[i];
            return null;
        }
        /// <summary>
        /// Runs after every successful insert through List, so each control added by any path gets
        /// this collection as its owner and the bar's add-in module.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete (index, value);
            OBDELIXCommandBarControl c = value as OBDELIXCommandBarControl;
            if (c != null)
            {
                c.SetCollection(this);
                c.AddinModule = owner.AddinModule;
            }
        }
    }
    #endregion //CommandBarControlCollections
    #endregion //Commandbars
}
