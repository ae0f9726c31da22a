using Extensibility;
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	[DesignerAttribute(typeof(AddinModuleDesigner), typeof(IRootDesigner))]
	[System.Runtime.InteropServices.GuidAttribute("8373210C-24AF-4561-9AE9-C829C4922415")]
	[ToolboxItem(false)]
	[RunInstaller(true)]
	public partial class OBDELIXAddinModule : System.Configuration.Install.Installer, Extensibility.IDTExtensibility2
	{
		#region Memebers
		object applicationObject = null;
		COMAddIn comAddinObj = null;
		IContainer obdelixComponents = null;
		_CommandBars icmdBars = null;
		WordApplicationEvents_BaseLogic wordEvents = null;
		OlApplicationEvents_BaseLogic outlookEvents = null;
		OlExplorersEvents_SinkHelper explorersEvents = null;
		OlInspectorsEvents_SinkHelper inspectorsEvents = null;
		OlNameSpaceEvents_SinkHelper nameSpaceEvents = null;
		ExcelApplicationEvents_SinkHelper excelEvents = null;
		ProjectApplicationEvents_SinkHelper projectEvents = null;
		PowerPointApplicationEvents_SinkHelper pptEvents = null;
		VisioApplicationEvents_SinkHelper visioEvents = null;
		MapPointApplicationEvents_SinkHelper mpEvents = null;
		PublisherApplicationEvents_SinkHelper publisherEvents = null;
		FrontPageApplicationEvents_SinkHelper fpEvents = null;
		#endregion
		#region Memebers
		private bool disposed = false;
		#endregion

		#region internal events

		[Category("Office Add-in"), Description("Occurs when the add-in is connected to the host application.")]
		public event OBDELIXEvents_EventHandler AddinInitialize;

		[Category("Office Add-in"), Description("Fires when the startup of the host application is complete (after the AddInInitialize event).")]
		public event OBDELIXEvents_EventHandler AddinStartupComplete;

		[Category("Office Add-in"), Description("This event fires when the add-in is disconnected from the host application, either programmatically or through the Add-in Manager.")]
		public event OBDELIXEvents_EventHandler AddinFinalize;

		[Category("Office Add-in"), Description("This event fires before the host application begins its unloading process.")]
		public event OBDELIXEvents_EventHandler AddinBeginShutdown;
		
		[Category("Office Add-in"), Description("Fires when the add-in code generates an exception.")]
		public event OBDELIXError_EventHandler OnError;

		// *** Outlook Inspector ***

		[Browsable(false)]
		[Category("Outlook Inspector"), Description("Occurs when a new inspector is opened in Outlook.")]
		public event OBDELIXOlInspector_EventHandler OlNewInspector;

		[Browsable(false)]
		[Category("Outlook Inspector"), Description("Occurs when an inspector is activated in Outlook.")]
		public event OBDELIXOlInspector_EventHandler OlInspectorActivate;

		[Category("Outlook Inspector"), Browsable(false), Description("Occurs when an inspector is deactivated in Outlook.")]
		public event OBDELIXOlInspector_EventHandler OlInspectorDeactivate;

		[Browsable(false)]
		[Category("Outlook Inspector"), Description("Occurs when an inspector is closed in Outlook.")]
		public event OBDELIXOlInspector_EventHandler OlInspectorClose;

		// *** Outlook Explorer ***

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when a new explorer is opened in Outlook.")]
		public event OBDELIXOlExplorer_EventHandler OlNewExplorer;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when an explorer is activated in Outlook.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerActivate;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs after a user has selected a folder in Outlook.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerFolderSwitch;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when an explorer is closed in Outlook.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerClose;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when a user selects a folder in Outlook.")]
		public event OBDELIXOlExplorerBeforeFolderSwitch_EventHandler OlExplorerBeforeFolderSwitch;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when the view in the Outlook explorer changes.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerViewSwitch;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs before the Outlook explorer changes.")]
		public event OBDELIXOlExplorerBeforeViewSwitch_EventHandler OlExplorerBeforeViewSwitch;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when an explorer stops being the active window in Outlook.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerDeactivate;

		[Browsable(false)]
		[Category("Outlook Explorer"), Description("Occurs when the user switches to a different item in the Outlook folder.")]
		public event OBDELIXOlExplorer_EventHandler OlExplorerSelectionChange;
		#endregion

		#region external (user) events

		[Category("Office Add-in"), Description("Occurs when uninstalls controls from the host applications."), Browsable(true)]
		public event OBDELIXUninstallControls_EventHandler BeforeUninstallControls;
		
		[Category("Office Add-in"), Description("Occurs after OBDELIX has uninstalled controls from the host applications."), Browsable(true)]
		public event OBDELIXUninstallControls_EventHandler AfterUninstallControls;

		#endregion

		#region Construction/Destruction ...
		public OBDELIXAddinModule()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The designer's constructor: the module joins the given container, as the other components
		/// of this library do.
		/// </summary>
		/// <param name="container">The container of this component.</param>
		public OBDELIXAddinModule(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		~OBDELIXAddinModule()
		{
			// On the finalizer thread only Dispose(false) runs: the teardown of the COM objects,
			// sinks and components is left to an explicit Dispose.
			Dispose(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Teardown runs at most once: FinalizeComponent sets disposed first, so a second
			// Dispose(true) skips it. A call with disposing false, as from a finalizer, never
			// touches the COM objects or sinks.
			if (disposing && !disposed) 
			{
				FinalizeComponent();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.folderPages = new ObroVik.MSO.OBDELIXOlFolderPageCollection(this);
			this.modules = new ObroVik.MSO.OBDELIXAddinAdditionalModuleCollection(this);
			this.cmdByIndex = new System.Collections.SortedList();
			this.cmdByName = new System.Collections.SortedList();
			this.crlByTag = new System.Collections.SortedList();
			this.evtByName = new System.Collections.SortedList();
			this.builtInByTag = new System.Collections.SortedList();
			this.acsTimer = new Timer();
			this.acsTimer.Enabled = false;
			this.acsTimer.Interval = 250;
			this.acsTimer.Tick += new System.EventHandler(this.AccessTick);
			this.obdelixControlAdapterClasses = new Type[typeof(OBDELIXOfficeHostApp).GetFields(
				System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy).Length];
		}
		#endregion

		#region Additional methods

		private void FinalizeComponent()
		{
			// Set before any release so that a Dispose re-entered from a sink or container
			// component does not start the teardown a second time.
			this.disposed = true;

			// Only the sink matching the connected host is released. Sinks for other hosts stay
			// null because a module connects to one host.
			switch (this.applicationType)
			{
				case OBDELIXOfficeHostApp.ohaWord:
					if(this.wordEvents != null) this.wordEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaOutlook:
					// Explorer and inspector sinks are released before the application and
					// namespace sinks.
					if(this.explorersEvents != null) this.explorersEvents.Dispose();
					if(this.inspectorsEvents != null) this.inspectorsEvents.Dispose();
					if(this.outlookEvents != null) this.outlookEvents.Dispose();
					if(this.nameSpaceEvents != null) this.nameSpaceEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaExcel:
					if(this.excelEvents != null) this.excelEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaProject:
					if(this.projectEvents != null) this.projectEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaPowerPoint:
					if(this.pptEvents != null) this.pptEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaVisio:
					if(this.visioEvents != null) this.visioEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaMapPoint:
					if(this.mpEvents != null) this.mpEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaPublisher:
					if(this.publisherEvents != null) this.publisherEvents.Dispose();
					break;
				case OBDELIXOfficeHostApp.ohaFrontPage:
					if(this.fpEvents != null) this.fpEvents.Dispose();
					break;
				// Access has no event sink here. It is served by the polling timer, so stopping
				// the timer and clearing the loaded flag ends its callbacks.
				case OBDELIXOfficeHostApp.ohaAccess:
					this.dbLoaded = false;
					this.acsTimer.Enabled = false;
					break;
				default :
					break;
			}

			// The command bars reference is released once and the field is left set. Calling this
			// method again would hit a released RCW, which the disposed flag prevents.
			if (this.icmdBars != null) Globals.ReleaseComObject(icmdBars);

			// The lookup tables only drop their entries. The lists themselves stay allocated,
			// because the constructor created them and they are never set to null.
			this.cmdByIndex.Clear();
			this.cmdByName.Clear();
			this.crlByTag.Clear();
			this.evtByName.Clear();
			this.builtInByTag.Clear();

			if(this.GetContainer() != null)
			{
				// The loop always disposes the first component. Disposing a component removes it
				// from its container, so the count shrinks each pass. A component that stays in
				// the container would keep this loop running forever.
				while(this.GetContainer().Components.Count > 0) 
				{
					this.GetContainer().Components[0].Dispose() ;
				}
				// Folder pages and extra modules are disposed only when a container exists, after
				// the container components.
				this.folderPages.Dispose();
				this.modules.Dispose();	
			}

			if (this.applicationObject != null)
			{
				// Only the Outlook and FrontPage application objects get an explicit COM release.
				// For other hosts the reference is just dropped.
				if(this.applicationType == OBDELIXOfficeHostApp.ohaOutlook ||
					this.applicationType == OBDELIXOfficeHostApp.ohaFrontPage)
				{
					Globals.ReleaseComObject(applicationObject);
				}
			}
			// Cleared unconditionally so no later call reaches the host through a released or
			// stale reference.
			applicationObject = null;
		}

		/// <summary>
		/// Required by IDTExtensibility2. This module takes no action when the host's add-in list
		/// changes.
		/// </summary>
		void IDTExtensibility2.OnAddInsUpdate(ref System.Array custom)
		{
		}

		/// <summary>
		/// The host loads the add-in. This sets what the rest of the module reads: the host and its
		/// type, the connect mode, the add-in's COMAddIn object and ProgID, the components (with those
		/// of the enabled additional modules), the lookup lists and the control adapter classes. A host
		/// that connects the add-in after its own start-up never calls OnStartupComplete, so its work
		/// is run from here then.
		/// </summary>
		void IDTExtensibility2.OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref System.Array custom)
		{
			applicationObject = Application;
			// OBDELIXConnectMode has the values of ext_ConnectMode.
			connectMode = (OBDELIXConnectMode)ConnectMode;
			comAddinObj = AddInInst as COMAddIn;
			// The host's record carries the ProgID the add-in was loaded under (a shim's, when there is
			// one); without it the module's own ProgID is used.
			progID = comAddinObj != null ? comAddinObj.ProgId : GetProgID();
			SetHostApplication();

			obdelixComponents = GetContainer();
			AddAdditionalModules();
			if (obdelixComponents != null)
			{
				foreach (IComponent component in obdelixComponents.Components)
				{
					if (component is OBDELIXBaseAppEvents)
					{
						OBDELIXBaseAppEvents events = component as OBDELIXBaseAppEvents;
						events.AddinModule = this;
						// As for MapPoint and Access, the first component of a kind is the one the sink
						// gets.
						if (evtByName[events.ClassName] == null)
							evtByName[events.ClassName] = events;
					}
					else if (component is OBDELIXCommandBar)
						AddToContainer(component as OBDELIXCommandBar);
					else if (component is OBDELIXCommandBarControl)
						AddToContainer(component as OBDELIXCommandBarControl);
					else if (component is OBDELIXBuiltInControl)
						builtInByTag[(component as OBDELIXBuiltInControl).ControlTag] = component;
				}
			}
			FindControlAdapterClasses();

			if (ConnectMode == ext_ConnectMode.ext_cm_AfterStartup)
				((IDTExtensibility2)this).OnStartupComplete(ref custom);
		}

		/// <summary>
		/// The host unloads the add-in: the host's events are unhooked, the temporary command bars are
		/// removed and AddinFinalize is raised last.
		/// </summary>
		void IDTExtensibility2.OnDisconnection(ext_DisconnectMode RemoveMode, ref System.Array custom)
		{
			// OBDELIXDisconnectMode has the values of ext_DisconnectMode.
			disconnectMode = (OBDELIXDisconnectMode)RemoveMode;

			if (wordEvents != null) wordEvents.RemoveConnection();
			if (explorersEvents != null) explorersEvents.RemoveConnection();
			if (inspectorsEvents != null) inspectorsEvents.RemoveConnection();
			if (outlookEvents != null) outlookEvents.RemoveConnection();
			if (nameSpaceEvents != null) nameSpaceEvents.RemoveConnection();
			if (excelEvents != null) excelEvents.RemoveConnection();
			if (projectEvents != null) projectEvents.RemoveConnection();
			if (pptEvents != null) pptEvents.RemoveConnection();
			if (visioEvents != null) visioEvents.RemoveConnection();
			if (mpEvents != null) mpEvents.RemoveConnection();
			if (publisherEvents != null) publisherEvents.RemoveConnection();
			if (fpEvents != null) fpEvents.RemoveConnection();
			// Access has no sink: its events come from the polling timer.
			acsTimer.Enabled = false;

			// A copy of the list, as removing a bar may take it out of the lookup lists.
			foreach (OBDELIXCommandBar bar in new ArrayList(cmdByIndex.GetValueList()))
			{
				if (bar.Temporary)
				{
					try
					{
						bar.AddinModule = this;
						bar.Uninstall();
					}
					catch (Exception er)
					{
						DoError(er);
					}
				}
			}

			if (AddinFinalize != null)
			{
				try
				{
					AddinFinalize(this, EventArgs.Empty);
				}
				catch (Exception er)
				{
					DoError(er);
				}
			}
		}

		/// <summary>
		/// Creates the enabled additional modules listed in Modules and moves their components into
		/// obdelixComponents, as UninstallControls does, so that their command bars and controls are
		/// handled as the module's own.
		/// </summary>
		private void AddAdditionalModules()
		{
			for (int i = 0; i < Modules.Count; i++)
			{
				if (obdelixComponents == null)
					obdelixComponents = new System.ComponentModel.Container();
				if (Modules[i].Enabled && Modules[i].ModuleProgID != string.Empty)
				{
					Type moduleType = null;
					// A ProgID that is not registered (or cannot be resolved, where there is no COM) is
					// looked up by its ProgIdAttribute in the add-in's assembly.
					try
					{
						moduleType = Type.GetTypeFromProgID(Modules[i].ModuleProgID, false);
					}
					catch {}
					if (moduleType == null)
						moduleType = TryToFindInAssembly(Modules[i].ModuleProgID);
					if (moduleType != null)
					{
						try
						{
							OBDELIXAddinAdditionalModule module = Activator.CreateInstance(moduleType) as OBDELIXAddinAdditionalModule;
							if (module != null)
							{
								Modules[i].SetModule(module);
								module.InitializeComponents();
								foreach (Component component in module.GetContainer().Components)
									obdelixComponents.Add(component);
							}
						}
						catch (Exception er)
						{
							DoError(er);
						}
					}
				}
			}
		}

		/// <summary>
		/// Records the control adapter class of each host: the add-in's non-abstract
		/// OBDELIXAbstractControlAdapter subclasses, in the slot of the host their HostType names. HostType
		/// is read from an instance made without running a constructor, as the adapters' constructors
		/// want the advanced control that owns them.
		/// </summary>
		private void FindControlAdapterClasses()
		{
			try
			{
				foreach (Type type in GetType().Assembly.GetTypes())
				{
					if (!type.IsAbstract && type.IsSubclassOf(typeof(OBDELIXAbstractControlAdapter)))
					{
						OBDELIXAbstractControlAdapter adapter = (OBDELIXAbstractControlAdapter)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
						GC.SuppressFinalize(adapter);
						obdelixControlAdapterClasses[IndexOfApp(adapter.GetHostType())] = type;
					}
				}
			}
			catch (Exception er)
			{
				DoError(er);
			}
		}
		#endregion
		#region Properties

		private string applicationName = "";
		private OBDELIXOlFolderPageCollection folderPages = null;
		private OBDELIXAddinAdditionalModuleCollection modules = null;

		private OBDELIXOfficeHostApp applicationType = OBDELIXOfficeHostApp.ohaUnknown;
		private string progID = string.Empty;
		/// <summary>
		/// By default the add-in is connected and loads when the host starts.
		/// </summary>
		private OBDELIXLoadBehavior loadBehavior = OBDELIXLoadBehavior.lbConnected | OBDELIXLoadBehavior.lbLoadAtStartup;
		private string description = "";
		private bool displayAlerts = false;
		private OBDELIXOfficeHostApp obdelixHostAppSet = OBDELIXOfficeHostApp.ohaUnknown;
		private OBDELIXStartMode startMode = OBDELIXStartMode.smFirstStart;
		private string pageProgID = "";
		private string pageTitle = "";
		private ImageList imageList = null;
		private string addinName = "";
		private SortedList cmdByIndex = null;
		private SortedList cmdByName = null;
		private SortedList crlByTag = null;
		private SortedList builtInByTag = null;
		private SortedList evtByName = null;
		private bool registerForAllUsers = false;
		private string shimProgID = string.Empty;
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, so the tick handler runs on the same
		/// thread as the host's COM calls. It is created disabled with a 250 ms interval.
		/// </summary>
		private System.Windows.Forms.Timer acsTimer = null;
		private bool dbLoaded = false;
		private string dbFullName= "";
		private bool timerLocked = false;
		private string currentObjectName = "";
		private OBDELIXAcObjectType currentObjectType = OBDELIXAcObjectType.obdelixAcDefault;
		private OBDELIXAcObjectState currentObjectState = OBDELIXAcObjectState.acObjStateDefault;
		private OBDELIXConnectMode connectMode = OBDELIXConnectMode.obdelix_cm_AfterStartup;
		private OBDELIXDisconnectMode disconnectMode = OBDELIXDisconnectMode.obdelix_dm_UserClosed;
		/// <summary>
		/// Sized to the number of public static fields of OBDELIXOfficeHostApp, which gives one slot
		/// per enum member.
		/// </summary>
		private Type[] obdelixControlAdapterClasses = null;
		#endregion
		#region Memebers
		/// <summary>
		/// Wizard text is always formatted with the en-US culture, whatever culture the host is
		/// running under.
		/// </summary>
		private System.Globalization.CultureInfo wizardLocalization = new System.Globalization.CultureInfo("en-US");
		#endregion
	}
}
