using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Configuration.Install;
using Office = Microsoft.Office.Core;
using Extensibility;
using Microsoft.Office.Core;
using System.Drawing.Design;
using Microsoft.CSharp;
using System.Security.Policy;

namespace ObroVik.MSO
{
	public partial class OBDELIXAddinModule : System.Configuration.Install.Installer, Extensibility.IDTExtensibility2
	{
		#region IDTExtensibility2 Members

		/// <summary>
		/// Runs once the host has finished loading. The order is fixed: read or seed the registry
		/// start mode, take the host's command bars, raise AddinInitialize, do the host-specific setup,
		/// raise AddinStartupComplete, record the normal start mode, then hook the host's application
		/// events.
		/// </summary>
		void Extensibility.IDTExtensibility2.OnStartupComplete(ref System.Array custom)
		{
			SetHostApplication();

			RegistryKey	regKeyApp = null;
			int iFndIdx;
			string strTmp;
			int i;

			try
			{
				// Opened read-only, since this step only reads the stored start mode. Whether the
				// key exists tells a first start apart from a later one.
				regKeyApp = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID), false);
				if (regKeyApp != null)
				{
					strTmp = (string)regKeyApp.GetValue("OBDELIXStartMode", "");
					// Matches the stored text against each known start mode name and takes the
					// first name found inside it. If nothing matches, startMode keeps its current
					// value.
					for(i = 0; i < Consts.obdelixStartModeNames.Length; i++) 
					{
						iFndIdx = Globals.IndexOfOBDELIXString(strTmp, Consts.obdelixStartModeNames[i]);
						if (iFndIdx >= 0) 
						{
							// Reads the i-th public static field of OBDELIXStartMode. This relies on
							// the order of the enum members matching the order of
							// Consts.obdelixStartModeNames.
							startMode = (OBDELIXStartMode)startMode.GetType().GetFields(BindingFlags.Static | BindingFlags.Public)[i].GetValue(startMode);
							break;
						}
					}

					regKeyApp.Close();
					regKeyApp = null;
				}
				else
				{
					// No key yet means this is the first start for the current user. The key is
					// created and seeded with the values the host reads for a COM add-in, and the
					// start mode is set to first start.
					regKeyApp = Registry.CurrentUser.CreateSubKey(GetRegKey(applicationType, progID));
					if (regKeyApp != null)
					{
						// An empty AddinName falls back to the type name, so FriendlyName is never
						// empty.
						regKeyApp.SetValue("FriendlyName", (AddinName != String.Empty? AddinName : this.GetType().Name));
						regKeyApp.SetValue("Description", Description);
						regKeyApp.SetValue("CommandLineSafe", 0);
						regKeyApp.SetValue("LoadBehavior", (int)this.LoadBehavior);
						regKeyApp.SetValue("OBDELIXStartMode", Consts.obdelixStartModeNames[IndexOfStartUp(OBDELIXStartMode.smFirstStart)]);
						regKeyApp.Close();
					}
				}
			}
			catch (Exception er)
			{
				// Closes the key on failure and leaves it non-null. The later block assigns null
				// before it reuses the variable.
				if (regKeyApp != null)
				{
					regKeyApp.Close();
				}

				DoError(er);
			}

			// Must come before AddinInitialize and before Install, so handlers and toolbar creation find
			// the host's command bar collection. The setter releases any earlier COM reference.
			CommandBarsObj = GetAppCommandBars();

			// Each user event is wrapped so that an exception thrown by a handler goes to DoError
			// and does not stop the rest of startup.
			if (AddinInitialize != null)
			{
				try 
				{
					AddinInitialize(this, EventArgs.Empty);
				}
				catch(Exception er) 
				{
					DoError(er);
				}
			}

			object activeWindow;
			IComponent cmp;

			// Access resets the tracked current object and starts the polling timer. MapPoint only
			// wires its events component. Every other host goes through Install, so only those
			// hosts reach Install from this method.
			if (applicationType == OBDELIXOfficeHostApp.ohaAccess) 
			{
					currentObjectName = String.Empty;
					currentObjectType = OBDELIXAcObjectType.obdelixAcDefault;
					currentObjectState = OBDELIXAcObjectState.acObjStateDefault;
					timerLocked = false;
					acsTimer.Enabled = true;
			}
			else if (applicationType == OBDELIXOfficeHostApp.ohaMapPoint) 
			{
				// Only the first OBDELIXMapPointAppEvents component is registered under its ClassName.
				// The MapPoint sink later looks it up by that name.
				for (int idx = 0; idx < obdelixComponents.Components.Count; idx++) 
				{
					cmp = obdelixComponents.Components[idx];
					if (cmp is OBDELIXMapPointAppEvents) 
					{
						(cmp as OBDELIXMapPointAppEvents).AddinModule = this;
						evtByName[(cmp as OBDELIXMapPointAppEvents).ClassName] = cmp;
						break;
					}
				}
			}
			else
			{
				Install();
			}

			if (AddinStartupComplete != null) 
			{
				try 
				{
					AddinStartupComplete(this, EventArgs.Empty);
				}
				catch(Exception er) 
				{
					DoError(er);
				}
			}

			// Reopened writable. Once the start's work has run, the mode is stored as normal, on
			// every host (Access and MapPoint do not go through Install here); an uninstall mode
			// stays.
			regKeyApp = null;
			try
			{
				regKeyApp = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID), true);
				if (regKeyApp != null)
				{
					if (startMode != OBDELIXStartMode.smUninstall) 
					{
						regKeyApp.SetValue("OBDELIXStartMode", Consts.obdelixStartModeNames[IndexOfStartUp(OBDELIXStartMode.smNormal)]);
					}
					regKeyApp.Close();
				}

			}
			catch (Exception er) 
			{
				if (regKeyApp != null)
				{
					regKeyApp.Close();
				}

				DoError(er);
			}

			switch (applicationType) 
			{
				case OBDELIXOfficeHostApp.ohaExcel: 
					// The sink must be connected before the synthetic events below, or handlers
					// attached through evtByName would miss them.
					excelEvents = new OBDELIXAddinModule.ExcelApplicationEvents_SinkHelper(this);
					excelEvents.ConnectTo(applicationObject, evtByName["Microsoft Excel Events"]);
					object workbooks = applicationObject.GetType().InvokeMember("Workbooks", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
					int workbookCount = Convert.ToInt32(workbooks.GetType().InvokeMember("Count", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, workbooks, null));
					// Workbooks that were already open before the add-in loaded get replayed
					// new-workbook, activate and window-activate events. That gives handlers the
					// same state they would have had if the add-in had loaded first.
					if (workbookCount > 0) 
					{
						object currentWindow = null;
                        object currentWorkbook = null;
						try 
						{
                            currentWorkbook = applicationObject.GetType().InvokeMember("ActiveWorkbook", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
							currentWindow = applicationObject.GetType().InvokeMember("ActiveWindow", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
							excelEvents.DoNewWorkbook(currentWorkbook);
							excelEvents.DoWorkbookActivate(currentWorkbook);
							excelEvents.DoWindowActivate(currentWorkbook, currentWindow);
						}
						finally 
						{
							// Both references are released in finally, so an exception from a
							// replayed handler still frees the COM objects.
							if(currentWindow != null)
								Globals.ReleaseComObject(currentWindow);
                            if (currentWorkbook != null)
                                Globals.ReleaseComObject(currentWorkbook);
						}
					}
					break;
				
				case OBDELIXOfficeHostApp.ohaWord: 
					string wVer = Convert.ToString(applicationObject.GetType().InvokeMember("Version", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null));
					// Version strings "11.0" and "10.0" both get the ApplicationEvents3 sink. Any
					// other version falls back to ApplicationEvents2.
					if (Globals.IndexOfOBDELIXString(wVer, "11.0") >= 0) 
					{
						wordEvents = new OBDELIXAddinModule.WordApplicationEvents3_SinkHelper(this);
					}
					else if(Globals.IndexOfOBDELIXString(wVer, "10.0") >= 0)
					{
						wordEvents = new OBDELIXAddinModule.WordApplicationEvents3_SinkHelper(this);
					}
					else
					{
						wordEvents = new OBDELIXAddinModule.WordApplicationEvents2_SinkHelper(this);
					}
					wordEvents.ConnectTo(applicationObject, evtByName["Microsoft Word Events"]);

					object docsObj = applicationObject.GetType().InvokeMember("Documents", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
					int docCnt = Convert.ToInt32(docsObj.GetType().InvokeMember("Count", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, docsObj, null));
					if (docCnt > 0)
					{
						object doc = applicationObject.GetType().InvokeMember("ActiveDocument", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
						object docWrds = doc.GetType().InvokeMember("Words", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, doc, null);
						int docWrdsCnt = Convert.ToInt32(docWrds.GetType().InvokeMember("Count", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, docWrds, null));
						// A document with more than one word is treated as opened. Otherwise it is
						// treated as new, because an empty document still reports a Words count of
						// 1.
						if (docWrdsCnt > 1) 
						{
							wordEvents.DoDocumentOpen(doc);
						}
						else
						{
							wordEvents.DoNewDocument(doc);
						}
						Globals.ReleaseComObject(docWrds);
					}
					break;

				case OBDELIXOfficeHostApp.ohaPowerPoint: 
					pptEvents = new OBDELIXAddinModule.PowerPointApplicationEvents_SinkHelper(this);
					pptEvents.ConnectTo(applicationObject, evtByName["Microsoft PowerPoint Events"]);
					break;

				case OBDELIXOfficeHostApp.ohaOutlook: 
					string currVer = Convert.ToString(applicationObject.GetType().InvokeMember("Version", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null));
					object outlookAppEvents = evtByName["Microsoft Outlook Events"];
					// Outlook "11.0" and "10.0" use the _10 sink. Other versions use the base
					// sink.
					if (Globals.IndexOfOBDELIXString(currVer, "11.0") >= 0) 
					{
						outlookEvents = new OBDELIXAddinModule.OlApplicationEvents_10_SinkHelper(this);
					}
					else if (Globals.IndexOfOBDELIXString(currVer, "10.0") >= 0) 
					{
						outlookEvents = new OBDELIXAddinModule.OlApplicationEvents_10_SinkHelper(this);
					}
					else
					{
						outlookEvents = new OBDELIXAddinModule.OlApplicationEvents_SinkHelper(this);
					}
					outlookEvents.ConnectTo(applicationObject, outlookAppEvents);

					nameSpaceEvents = new OBDELIXAddinModule.OlNameSpaceEvents_SinkHelper(this);
					nameSpaceEvents.ConnectTo(applicationObject, outlookAppEvents);

					explorersEvents = new OBDELIXAddinModule.OlExplorersEvents_SinkHelper(this, currVer);
					// ConnectTo returns false when the collection could not be hooked. In that
					// case no synthetic event is raised.
					if (explorersEvents.ConnectTo(applicationObject, outlookAppEvents))
					{
						activeWindow = null;
						try
						{
							// An exception here is swallowed on purpose. When no explorer exists,
							// for example when the host starts without a window, activeWindow stays null
							// and the replay is skipped.
							activeWindow = applicationObject.GetType().InvokeMember("ActiveExplorer", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
						}
						catch
						{
						}
						if (activeWindow != null) 
						{
							// Replays NewExplorer for the window that was already open, passing
							// null for the collection argument.
							explorersEvents.DoNewExplorer(null, activeWindow);
						}
					}

					inspectorsEvents = new OBDELIXAddinModule.OlInspectorsEvents_SinkHelper(this, currVer);
					if (inspectorsEvents.ConnectTo(applicationObject, outlookAppEvents))
					{
						activeWindow = null;
						try
						{
							// Same pattern as for explorers: an inspector that is already open
							// gets a synthetic NewInspector event.
							activeWindow = applicationObject.GetType().InvokeMember("ActiveInspector", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
						}
						catch
						{
						}
						if (activeWindow != null) 
						{
							inspectorsEvents.DoNewInspector(null, activeWindow);
						}
					}
					break;

				case OBDELIXOfficeHostApp.ohaAccess: 
					break;

				case OBDELIXOfficeHostApp.ohaPublisher: 
					publisherEvents = new OBDELIXAddinModule.PublisherApplicationEvents_SinkHelper(this);
					publisherEvents.ConnectTo(applicationObject, evtByName["Microsoft Publisher Events"]);
					break;

				case OBDELIXOfficeHostApp.ohaVisio: 
					visioEvents = new OBDELIXAddinModule.VisioApplicationEvents_SinkHelper(this);
					visioEvents.ConnectTo(applicationObject, evtByName["Microsoft Visio Events"]);
					break;

				case OBDELIXOfficeHostApp.ohaFrontPage:
					fpEvents = new OBDELIXAddinModule.FrontPageApplicationEvents_SinkHelper(this);
					fpEvents.ConnectTo(applicationObject, evtByName["Microsoft FrontPage Events"]);
					break;

				case OBDELIXOfficeHostApp.ohaProject:
					projectEvents = new OBDELIXAddinModule.ProjectApplicationEvents_SinkHelper(this);
					projectEvents.ConnectTo(applicationObject, evtByName["Microsoft Project Events"]);
					break;

				case OBDELIXOfficeHostApp.ohaMapPoint:
					mpEvents = new OBDELIXAddinModule.MapPointApplicationEvents_SinkHelper(this);
					mpEvents.ConnectTo(applicationObject, evtByName["Microsoft MapPoint Events"]);
					break;

				default:
					break;
			}
		
		}

		/// <summary>
		/// AddinBeginShutdown is raised first, so handlers still have access to the command bars. MapPoint
		/// commands are then removed, and for Publisher the registry records which non-temporary
		/// items are no longer connected.
		/// </summary>
		void Extensibility.IDTExtensibility2.OnBeginShutdown(ref System.Array custom)
		{
			if (AddinBeginShutdown != null) 
			{
				try
				{
					AddinBeginShutdown(this, EventArgs.Empty);
				}
				catch(Exception er) 
				{
					DoError(er);
				}
			}

			if (applicationType == OBDELIXOfficeHostApp.ohaMapPoint) 
			{
				try
				{
					// Passes this module so that the host removes only the commands this add-in
					// registered.
					applicationObject.GetType().InvokeMember("RemoveCommands", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, applicationObject, new object[]{this});
				}
				catch(Exception er) 
				{
					DoError(er);
				}
			}
			else if (applicationType == OBDELIXOfficeHostApp.ohaPublisher)
			{
				RegistryKey regKeyApp = null;
				for (int i = 0; i < CommandBarsCount; i++) 
				{
					// Temporary bars are skipped. Registry presence flags are kept only for bars
					// that persist between sessions.
					if (!(CommandBars(i).Temporary)) 
					{
						for (int k = 0; k < CommandBars(i).Controls.Count; k++) 
						{
							try
							{
								// Each control has its own key under Controls, named by its tag. A
								// missing key (null) is skipped without error.
								regKeyApp = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls\\" + CommandBars(i).Controls[k]._ControlTag, true);
								if (regKeyApp != null)
								{
									if ((CommandBars(i).Controls[k] is OBDELIXCommandBarPopup) && !(CommandBars(i).Controls[k].Temporary)) 
									{
										// Non-temporary popups are walked recursively, so that
										// nested controls get their flags as well.
										SetPublisherPresentKeyInPopup(CommandBars(i).Controls[k] as OBDELIXCommandBarPopup);
									}
									if (!(CommandBars(i).Controls[k].IsConnected) && !(CommandBars(i).Controls[k].Temporary)) 
									{
										// An InPublisherPresent value of 0 marks an item that is
										// no longer connected to the host.
										regKeyApp.SetValue("InPublisherPresent", 0);
									}
									regKeyApp.Close();
								}
							}
							catch (Exception er)
							{
								if (regKeyApp != null)
								{
									regKeyApp.Close();
								}
								DoError(er);
							}
						}

						try
						{
							// Same flag at the bar level, stored under CommandBars and named by
							// CommandBarTag.
							regKeyApp = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\CommandBars\\" + CommandBars(i).CommandBarTag, true);
							if (regKeyApp != null)
							{
								if (!(CommandBars(i).IsConnected)) 
								{
									regKeyApp.SetValue("InPublisherPresent", 0);
								}
								regKeyApp.Close();
							}
						}
						catch (Exception er)
						{
							if (regKeyApp != null)
							{
								regKeyApp.Close();
							}
							DoError(er);
						}
					}
				}
			}
		}
		#endregion IDTExtensibility2 Members

		#region Additional methods

		/// <summary>
		/// Recursive helper: for every control in the popup, at any depth, it writes
		/// InPublisherPresent = 0 when the control is disconnected and not temporary. Each control
		/// is handled in its own try block, so one failure does not stop its siblings.
		/// </summary>
		private void SetPublisherPresentKeyInPopup(OBDELIXCommandBarPopup popup) 
		{
			RegistryKey regKeyApp = null;

			for (int j = 0; j < popup.Controls.Count; j++) 
			{
				try
				{
					regKeyApp = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls\\" + popup.Controls[j]._ControlTag, true);
					if (regKeyApp != null)
					{
						// Recurses even when the nested popup is temporary, unlike the top-level
						// loop in OnBeginShutdown.
						if (popup.Controls[j] is OBDELIXCommandBarPopup) 
						{
							SetPublisherPresentKeyInPopup(popup.Controls[j] as OBDELIXCommandBarPopup);
						}
						if (!(popup.Controls[j].IsConnected) && !(popup.Controls[j].Temporary)) 
						{
							regKeyApp.SetValue("InPublisherPresent", 0);
						}
						regKeyApp.Close();
					}
				}
				catch (Exception er)
				{
					if (regKeyApp != null)
					{
						regKeyApp.Close();
					}
					DoError(er);
				};
			}
		}

		#endregion Additional methods

		/// <summary>
		/// Gets an AppDomain used to execute an add-in.
		/// </summary>
		[Browsable(false)]
		public AppDomain OBDELIXAppDomain 
		{ 
			get
			{
				return AppDomain.CurrentDomain;
			}
		}

		/// <summary>
		/// Gets a number showing what method was called last to connect an object to the host application.
		/// </summary>
		[Browsable(false)]
		public OBDELIXConnectMode ConnectMode 
		{ 
			get
			{
				return connectMode;
			}
		}

		/// <summary>
		/// Gets a number indicating how an add-in disconnects from the host application.
		/// </summary>
		[Browsable(false)]
		public OBDELIXDisconnectMode DisconnectMode 
		{ 
			get
			{
				return disconnectMode;
			}
		}

		/// <summary>
		/// Gets or sets an image list that will be used to add icons to command bar buttons.		
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("Gets or sets an image list that will be used to add icons to command bar buttons.")]
		public ImageList Images 
		{ 
			get
			{
				return imageList;
			}

			set
			{
				imageList = value;
			}
		}

		/// <summary>
		/// Gets a collection of Outlook property pages related to folders.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[Description("Gets a collection of Outlook property pages related to folders.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OBDELIXOlFolderPageCollection FolderPages 
		{ 
			get
			{
				return folderPages;
			}
		}

		/// <summary>
		/// Gets a collection of additional add-in modules.
		/// </summary>
		[Browsable(true)]
		[Description("Gets a collection of additional add-in modules.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OBDELIXAddinAdditionalModuleCollection Modules 
		{
			get
			{
				return modules;
			}
		}

		/// <summary>
		/// Gets an instance of the host application.
		/// </summary>
		[Browsable(false)]
		public object HostApplication 
		{ 
			get
			{
				return applicationObject;
			}
		}

		/// <summary>
		/// Gets the name of the host application.
		/// </summary>
		[Browsable(false)]
		public string HostName
		{ 
			get
			{
				return applicationName;
			}
		}

		/// <summary>
		/// Gets a value indicating an Office host type.
		/// </summary>
		[Browsable(false)]
		public OBDELIXOfficeHostApp HostType
		{ 
			get
			{
				return applicationType;
			}
		}

		/// <summary>
		/// Specifies how the add-in will be loaded by the host app.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(OBDELIXLoadBehavior.lbConnected | OBDELIXLoadBehavior.lbLoadAtStartup)]
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		[TypeConverter(typeof(OBDELIXLoadBehaviorConvertor))]
		[Description("Specifies how the add-in will be loaded by the host app.")]
		[Editor(typeof(OBDELIXLoadBehaviorEditor), typeof(UITypeEditor))]
		public OBDELIXLoadBehavior LoadBehavior 
		{ 
			get
			{
				return loadBehavior;
			}

			set 
			{
				loadBehavior = value;
			}
		}

		/// <summary>
		/// Gets or sets an add-in description.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Gets or sets an add-in description.")]
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		public string Description
		{ 
			get
			{
				return description;
			}

			set 
			{
				description = value;
			}
		}

		/// <summary>
		/// Gets or sets a ProgID of a shim.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Gets or sets a ProgID of a shim.")]
		public string ShimProgID
		{ 
			get
			{
				return shimProgID;
			}

			set 
			{
				shimProgID = value;
			}
		}

		/// <summary>
		/// Specifies to show alerts when an add-in has being installed and the host is not closed.
		/// </summary>
		[Browsable(true)]
		[Description("Specifies to show alerts when an add-in has being installed and the host is not closed.")]
		[DefaultValue(false)]
		public bool DisplayAlerts
		{ 
			get
			{
				return displayAlerts;
			}

			set 
			{
				displayAlerts = value;
			}
		}

		/// <summary>
		/// Specifies what host applications will be supported by the add-in.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(OBDELIXOfficeHostApp.ohaUnknown)]
		[Description("Specifies what host applications will be supported by the add-in.")]
		[Editor(typeof(OBDELIXSupportedAppsEditor), typeof(UITypeEditor))]
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		[TypeConverter(typeof(OBDELIXHostAppSetConvertor))]
		public OBDELIXOfficeHostApp SupportedApps
		{ 
			get
			{
				return obdelixHostAppSet;
			}

			set 
			{
				obdelixHostAppSet = value;
			}
		}

		/// <summary>
		/// Gets or sets a ProgID of the property page that will be added to the main Outlook Options dialog box.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[DefaultValue("")]
		[Description("Gets or sets a ProgID of the property page that will be added to the main Outlook Options dialog box.")]
		public string PageProgID
		{ 
			get
			{
				return pageProgID;
			}

			set 
			{
				pageProgID = value;
			}
		}

		/// <summary>
		/// Gets or sets a title of the property page that will be added to the main Outlook Options dialog box.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[DefaultValue("")]
		[Description("Gets or sets a title of the property page that will be added to the main Outlook Options dialog box.")]
		public string PageTitle
		{ 
			get
			{
				return pageTitle;
			}

			set 
			{
				pageTitle = value;
			}
		}

		/// <summary>
		/// Gets or sets a name of the add-in.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Gets or sets a name of the add-in.")]
		public string AddinName
		{ 
			get
			{
				return addinName;
			}

			set 
			{
				addinName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value whether an add-in is registered for all users on the current PC.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Gets or sets the value whether an add-in is registered for all users on the current PC.")]
		public bool RegisterForAllUsers
		{ 
			get
			{
				return registerForAllUsers;
			}

			set 
			{
				registerForAllUsers = value;
			}
		}

		/// <summary>
		/// Gets the contents of the user documentation file for this add-in.
		/// </summary>
		[Browsable(false)]
		public override string HelpText
		{ 
			get
			{
				return "ObroVik .NET MS Office Add-ins installer";
			}
		}

		/// <summary>
		/// Gets or sets the installer instance that the current instance belongs to, if it belongs to a collection of installer instances.
		/// </summary>
		[Browsable(false)]
		public new System.Configuration.Install.Installer Parent
		{ 
			get
			{
				return base.Parent;
			}

			set 
			{
				base.Parent = value;
			}
		}

		/// <summary>
		/// Gets the ProgID for a shim.
		/// </summary>
		/// <returns>A shim ProgID</returns>
		public string GetProgID() 
		{
			// An explicit ShimProgID wins. When it is empty, the ProgId attribute on the concrete
			// type is used. If there is no attribute, the empty string is returned.
			if (shimProgID == String.Empty) 
			{
				foreach (Attribute attr in GetType().GetCustomAttributes(false)) 
				{
					// Compares by full type name, not with an is-check.
					if (Globals.CompareOBDELIXStrings(attr.GetType().FullName, "System.Runtime.InteropServices.ProgIdAttribute")) 
					{
						ProgIdAttribute attrProgID = (System.Runtime.InteropServices.ProgIdAttribute) attr;
						return attrProgID.Value;
					}
				}
			}
			return shimProgID;
		}

		[Browsable(false)]
		public object CommandBarsObj 
		{ 
			get
			{
				return icmdBars;
			}

			// Releases the previous COM wrapper before replacing it. A value that is not a
			// _CommandBars ends up stored as null.
			set 
			{
				if (icmdBars != null) 
				{
					Globals.ReleaseComObject(icmdBars);
				}
				icmdBars = value as Microsoft.Office.Core._CommandBars;
			}
		}

		/// <summary>
		/// Gets the current start mode of the add-in. 
		/// </summary>
		[Browsable(false)]
		public OBDELIXStartMode StartMode
		{ 
			get
			{
				return startMode;
			}
		}

		/// <summary>
		/// Gets an object representing the add-in COM object.
		/// </summary>
		[Browsable(false)]
		public object COMAddinObj
		{ 
			get
			{
				return comAddinObj;
			}
		}

		/// <summary>
		/// Gets the add-in command bars count.
		/// </summary>
		[Browsable(false)]
		public int CommandBarsCount 
		{ 
			get
			{
				return cmdByIndex.Count;
			}
		}

		/// <summary>
		/// Use this method to retrieve an add-in command bar by the command bar index.
		/// </summary>
		/// <param name="index">A command bar index</param>
		/// <returns>An instance of the OBDELIXCommandBar object.</returns>
		public OBDELIXCommandBar CommandBars(int index)
		{
			if (obdelixComponents != null) 
			{
				// An index out of range returns null rather than throwing.
				if ((index >= 0) && (index < cmdByIndex.Count)) 
				{
					return cmdByIndex[index] as OBDELIXCommandBar;
				}
			}
			return null;
		}

		/// <summary>
		/// Use this method to retrieve the index of an add-in command bar by the command bar name.
		/// </summary>
		/// <param name="commandBarName">A command bar name</param>
		/// <returns>A command bar index</returns>
		public int CommandBarIndexByName(string commandBarName)
		{
			if (obdelixComponents != null) 
			{
				// An empty name returns -1. A name that is not found gives a null lookup, and
				// CommandBarIndexOf turns that into -1.
				if (commandBarName != String.Empty)
				{
					return CommandBarIndexOf(cmdByName[commandBarName] as OBDELIXCommandBar);
				}
			}
			return -1;
		}

		/// <summary>
		/// Use this method to retrieve an add-in command bar by the command bar name.
		/// </summary>
		/// <param name="commandBarName">A command bar name</param>
		/// <returns>An instance of the OBDELIXCommandBar object</returns>
		public OBDELIXCommandBar CommandBarByName(string commandBarName)
		{
			if (obdelixComponents != null)
			{
				if (commandBarName != String.Empty)
				{
					return cmdByName[commandBarName] as OBDELIXCommandBar;
				}
			}
			return null;
		}

		/// <summary>
		/// Use this method to get the index of an add-in command bar.
		/// </summary>
		/// <param name="commandBar">An instance of the OBDELIXCommandBar object</param>
		/// <returns>A command bar index</returns>
		public int CommandBarIndexOf(OBDELIXCommandBar commandBar)
		{
			if (obdelixComponents != null)
			{
				if (commandBar != null)
				{
					for (int i = 0; i < cmdByIndex.Count; i++)
					{
						// Linear scan by Equals. The index is the position in cmdByIndex.
						if (cmdByIndex[i].Equals(commandBar))
						{
							return i;
						}
					}

				}
			}
			return -1;
		}

		/// <summary>
		/// Use this method to create a new non-temporary command bar with the specified name.
		/// </summary>
		/// <param name="commandBarType">A command bar type</param>
		/// <param name="commandBarName">A command bar name</param>
		/// <returns>An instance of the OBDELIXCommandBar object</returns>
		public OBDELIXCommandBar CommandBarAdd(Type commandBarType, string commandBarName)
		{
			return CommandBarAdd(commandBarType, commandBarName, OBDELIXMsoBarPosition.obdelixMsoBarFloating, false);
		}

		/// <summary>
		/// Use this method to create a command bar with the specified name.
		/// </summary>
		/// <param name="commandBarType">A command bar type</param>
		/// <param name="commandBarName">A command bar name</param>
		/// <param name="position">The position of the new command bar</param>
		/// <param name="temporary">A Boolean value that determines whether the command bar is temporary</param>
		/// <returns>An instance of the OBDELIXCommandBar object</returns>
		public OBDELIXCommandBar CommandBarAdd(Type commandBarType, string commandBarName, OBDELIXMsoBarPosition position, bool temporary)
		{
			if (obdelixComponents != null)
			{
				if (commandBarName != String.Empty)
				{
					// Only these three type names are accepted. Any other type shows a message box
					// and returns null.
					if ((!Globals.CompareOBDELIXStrings(commandBarType.Name, "OBDELIXCommandBar")) 
						&& (!Globals.CompareOBDELIXStrings(commandBarType.Name, "OBDELIXOlExplorerCommandBar")) 
						&& (!Globals.CompareOBDELIXStrings(commandBarType.Name, "OBDELIXOlInspectorCommandBar"))) 
					{
						MessageBox.Show("Unsupported type.", "ObroVik .NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return null;
					}

					// If a bar with this name is already registered, that instance is reused and
					// updated instead of creating a new one.
					OBDELIXCommandBar commandBar = cmdByName[commandBarName] as OBDELIXCommandBar;
					try 
					{
						switch (commandBarType.Name) 
						{
							case "OBDELIXCommandBar":
								if (commandBar == null)
								{
									commandBar = new OBDELIXCommandBar();
								}
								break;

							case "OBDELIXOlExplorerCommandBar":
								// The Outlook explorer and inspector bar types return null on any
								// other host.
								if (HostType == OBDELIXOfficeHostApp.ohaOutlook) 
								{
									if (commandBar == null)
									{
										commandBar = new OBDELIXOlExplorerCommandBar();
									}
								} 
								else 
								{
									return null;
								}
								break;

							case "OBDELIXOlInspectorCommandBar":
								if (HostType == OBDELIXOfficeHostApp.ohaOutlook) 
								{
									if (commandBar == null)
									{
										commandBar = new OBDELIXOlInspectorCommandBar();
									}
								} 
								else 
								{
									return null;
								}
								break;

							default:
								MessageBox.Show("Unsupported type.", "ObroVik .NET", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								break;

						}
						if (commandBar != null) 
						{
							commandBar.AddinModule = this;
							commandBar.CommandBarName = commandBarName;
							commandBar.Position = position;
							commandBar.Temporary = temporary;
							// First tries to bind to an existing host command bar with the same
							// name. The host's Add is only called when that fails.
							commandBar.CommandBarObj = FindCommandBarObj(commandBarName);

							if (!commandBar._IsConnected) 
							{
								try
								{
									commandBar.CommandBarObj = icmdBars.Add(commandBarName, position, Missing.Value, temporary);

									if (!commandBar._IsConnected) 
									{
										// If Add returned without connecting the bar, an exception
										// is forced so the catch below disposes the half-built bar
										// and returns null.
										throw new ApplicationException();
									}
								}
								catch
								{
									if (commandBar != null) 
									{
										commandBar.Dispose();
									}
									return null;
								}
							}

							if (commandBar._IsConnected) 
							{
								AddToContainer(commandBar);
								// Registered only when the bar is connected. AddToContainer
								// ignores a name that is already present.
								commandBar.CommandBarNameLocal = commandBar.CommandBarName;
							
								switch (HostType)
								{ 
									case OBDELIXOfficeHostApp.ohaWord:
										object tmpl = applicationObject.GetType().InvokeMember("NormalTemplate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, applicationObject, null);
										if (tmpl != null) 
										{
											string tname = Convert.ToString(tmpl.GetType().InvokeMember("FullName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, tmpl, null));
											// Word may create the bar in a context other than
											// Normal. Then the bar is copied into the Normal
											// template (item type 2 in
											// OrganizerCopy/OrganizerDelete) and removed from the
											// source. The source is marked Saved so the host does
											// not ask to save it.
											if (commandBar.Context != tname) 
											{
												string commonName = commandBar.Context;
												try 
												{
													applicationObject.GetType().InvokeMember("OrganizerCopy", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, applicationObject, new object[]{commonName, tname, commandBar.CommandBarName, 2});
													applicationObject.GetType().InvokeMember("OrganizerDelete", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, applicationObject, new object[]{commonName, commandBar.CommandBarName, 2});
													object wTmpl = FindWordTemplate(commonName);
													if (wTmpl != null) 
													{
														wTmpl.GetType().InvokeMember("Saved", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty, null, wTmpl, new object[]{true});
														Globals.ReleaseComObject(wTmpl);
													}
												}
												catch
												{
												}
											}
										}
										break;

									case OBDELIXOfficeHostApp.ohaExcel:
										break;

									case OBDELIXOfficeHostApp.ohaOutlook:
										break;

									case OBDELIXOfficeHostApp.ohaVisio:
										break;

									case OBDELIXOfficeHostApp.ohaPowerPoint:
										break;

									case OBDELIXOfficeHostApp.ohaPublisher:
										break;

									case OBDELIXOfficeHostApp.ohaProject:
										break;

									default: 
										break;
								}
								return commandBar;
							}
						}
					} 
					catch 
					{
						// Any failure during setup disposes the bar, and the method then returns
						// null.
						if (commandBar != null) 
						{
							commandBar.Dispose();
						}
					}
				}
			}
			return null;
		}

		public OBDELIXCommandBar AddToContainer(OBDELIXCommandBar cmdBar) 
		{
			// Duplicate names are rejected with a null return. Both maps and the designer
			// container are kept in step.
			if ((GetContainer() != null) && (cmdByName[cmdBar.CommandBarName] == null))
			{
				// Appends at key Count. This assumes the keys run 0..Count-1 with no gaps.
				cmdByIndex[cmdByIndex.GetKeyList().Count] = cmdBar;
				cmdByName[cmdBar.CommandBarName] = cmdBar;
				GetContainer().Add(cmdBar);
				return cmdBar;
			}
			return null;
		}

		public OBDELIXCommandBarControl AddToContainer(OBDELIXCommandBarControl control) 				
		{
			// Controls are keyed by _ControlTag. A duplicate tag returns null.
			if ((GetContainer() != null) && (crlByTag[control._ControlTag] == null)) 
			{
				crlByTag[control._ControlTag] = control;
				GetContainer().Add(control);
				return control;
			}
			return null;
		}

		public void DeleteFromContainer(OBDELIXCommandBar cmdBar) 
		{
			// Does nothing when the connect mode is obdelix_cm_External.
			if ((GetContainer() != null) && (connectMode != OBDELIXConnectMode.obdelix_cm_External))
			{
				cmdByName.Remove(cmdBar.CommandBarName);
				int indx = cmdByIndex.IndexOfValue(cmdBar);
				if (indx >= 0) 
				{
					// Removes by key using the index returned from IndexOfValue. The keys that
					// follow are not renumbered, which leaves a gap that AddToContainer's
					// Count-based key can then collide with.
					cmdByIndex.Remove(indx);
				}
				GetContainer().Remove(cmdBar);
			}
		}

		public void DeleteFromContainer(OBDELIXCommandBarControl control) 
		{
			if ((GetContainer() != null) && (connectMode != OBDELIXConnectMode.obdelix_cm_External))
			{
				// Removes by ControlTag, while AddToContainer keys by _ControlTag.
				crlByTag.Remove(control.ControlTag);
				GetContainer().Remove(control);
			}
		}
	} // public class OBDELIXAddinModule : System.Configuration.Install.Installer, Extensibility.IDTExtensibility2
} // namespace ObroVik.MSO
