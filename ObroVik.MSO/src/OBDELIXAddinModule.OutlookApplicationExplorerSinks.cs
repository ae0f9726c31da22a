/*
 * Receives Word, command-bar and Outlook application, explorer-collection and explorer events
 * through COM connection points and forwards each one to the owning add-in module and to an
 * optional OBDELIXOutlookAppEvents object. Every sink keeps a connection point and a cookie.
 * ConnectTo sets the cookie through Advise, and RemoveConnection clears it through Unadvise.
 * OlExplorersEvents_SinkHelper creates one explorer sink per new explorer and keeps them in its
 * ExplorerList. Each explorer sink owns a CommandBarsEvents_SinkHelper for its explorer's command
 * bars. Explorer activation, folder switch and close use the owner's command-bar lists to connect
 * bars, show or hide bars, and save bars.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration.Install;
using Microsoft.Win32;
using ObroVik.MSO;

namespace ObroVik.MSO
{
	public partial class OBDELIXAddinModule : Installer, Extensibility.IDTExtensibility2
	{
		/// <summary>
		///   Sink helper class that sinks Microsoft Word events.
		/// </summary>
		public partial class WordApplicationEvents3_SinkHelper : WordApplicationEvents_BaseLogic, MSO.IWordApplicationEvents3
		{
			/// <summary>
			/// Forwards the event first and releases the document only afterwards, so handlers can
			/// still use the document during the call.
			/// </summary>
			void MSO.IWordApplicationEvents3.MailMergeWizardSendToCustom(object document)
			{
				if (events != null)
					events.DoMailMergeWizardSendToCustom(document);
				Globals.ReleaseComObject(document);
			}
        /// <summary>
        /// The state values and the handled flag are passed by reference, so any changes the
        /// handlers make go back to Word.
        /// </summary>
        void MSO.IWordApplicationEvents3.MailMergeWizardStateChange(object document,
          ref int fromState, ref int toState, ref Boolean handled)
			{
				if (events != null)
					events.DoMailMergeWizardStateChange(document, ref fromState, ref toState, ref handled);
				Globals.ReleaseComObject(document);
			}
        /// <summary>
        /// Both the document and the window are released after forwarding, whether or not an events
        /// object is attached.
        /// </summary>
        void MSO.IWordApplicationEvents3.WindowSize(object document, object window)
			{
				if (events != null)
					events.DoWindowSize(document, window);
				Globals.ReleaseComObject(document);
				Globals.ReleaseComObject(window);
			}
		}

		/// <summary>
		/// Sinks the command-bars update event for one explorer. It is created and driven by
		/// OlExplorerEvents_BaseLogic, which connects it to that explorer's CommandBars object.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class CommandBarsEvents_SinkHelper : ICommandBarsEvents, IDisposable
		{
			System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint; 
			/// <summary>
			/// Zero means not advised. ConnectTo refuses to run while it is nonzero, and
			/// RemoveConnection resets it.
			/// </summary>
			int m_Cookie;
			private OBDELIXAddinModule owner;
			private bool disposed = false;
			/// <summary>
			/// Set only when ConnectTo receives an OBDELIXOutlookAppEvents. Otherwise OnUpdate does
			/// nothing.
			/// </summary>
			private OBDELIXOutlookAppEvents events = null;

			public CommandBarsEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// The finalizer reuses Dispose, which guards with the disposed flag, so a second call
			/// only repeats SuppressFinalize.
			/// </summary>
			~CommandBarsEvents_SinkHelper()
			{
				Dispose();
			}

			/// <summary>
			/// Releases the connection point but does not call Unadvise. Only RemoveConnection
			/// unadvises and resets the cookie.
			/// </summary>
			public void Dispose()
			{
				if(!disposed)
				{
					disposed = true;
					this.owner = null;
					if(m_oConnectionPoint != null)
						Globals.ReleaseComObject(m_oConnectionPoint);
				}

				GC.SuppressFinalize(this);
			}

			/// <summary>
			///   Is the sink object connected or not
			/// </summary>
            public bool IsConnected
			{
				get
				{
					// A positive cookie from Advise counts as connected. Zero or a failed connect
					// reads as false.
					return m_Cookie > 0;
				}
			}

			/// <summary>
			/// Returns false when it is already advised, when commandBars is null or lacks a
			/// connection point container, and when any COM call throws. In those cases the cookie
			/// stays 0.
			/// </summary>
			internal bool ConnectTo(object commandBars, object events)
			{
				if(m_Cookie != 0)
					return false;

				// A non-matching or null events argument leaves the previously stored events
				// object in place.
				if(events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;
		
				try
				{
					if((commandBars!= null))
					{
						Guid localGuid = new Guid("000C0352-0000-0000-C000-000000000046");
						System.Runtime.InteropServices.UCOMIConnectionPointContainer 
							ucpc = commandBars as System.Runtime.InteropServices.UCOMIConnectionPointContainer;
						if(ucpc != null)
						{
							ucpc.FindConnectionPoint(ref localGuid, out m_oConnectionPoint);
							if(m_oConnectionPoint != null)
								m_oConnectionPoint.Advise(this, out m_Cookie);
							ucpc = null;
						}
					}
				}
				catch
				{
					return false;
				}

				// True only if Advise produced a positive cookie.
				return m_Cookie > 0;
			}

			/// <summary>
			/// Does nothing unless both a cookie and a connection point exist. Otherwise it
			/// unadvises, releases and resets, so a later ConnectTo can run again.
			/// </summary>
			internal void RemoveConnection()
			{
				if(m_Cookie != 0 && m_oConnectionPoint != null)
				{
					try
					{
						m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch{}
					// The release and reset run even if Unadvise throws, because the exception is
					// swallowed.
					Globals.ReleaseComObject(m_oConnectionPoint);
					m_oConnectionPoint = null;
					m_Cookie = 0;
				}
			}

			/// <summary>
			/// Forwards the host's command-bars update notification with no arguments.
			/// </summary>
			void ICommandBarsEvents.OnUpdate()
			{
				if (events != null)
					events.DoCommandBarsUpdate();
			}
		}

        /// <summary>
        /// Shared connect, disconnect and event logic for the Outlook application sinks. Subclasses
        /// supply only the connection point GUID and the interface methods, which delegate to
        /// DoItemSend, DoOptionsPagesAdd or the events object.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public abstract class OlApplicationEvents_BaseLogic : IDisposable
		{
			System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint; 
			int m_Cookie;
			private OBDELIXAddinModule owner;
		
			/// <summary>
			/// Returns the GUID text that ConnectTo parses to pick the connection point on the
			/// application object.
			/// </summary>
			protected abstract String GetGUID();
			private bool disposed = false;
			protected OBDELIXOutlookAppEvents events = null;

			public OlApplicationEvents_BaseLogic(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			public void Dispose()
			{
				if(!disposed)
				{
					disposed = true;
					this.owner = null;
					if(m_oConnectionPoint != null)
						Globals.ReleaseComObject(m_oConnectionPoint);
				}

				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Follows the same pattern as the other sinks. It refuses when already connected,
			/// stores the events object, finds the connection point and advises. Any exception,
			/// including a failed cast of app, returns false.
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				if(m_Cookie != 0)
					return false;

				if(events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;

				try
				{
					Guid localGuid = new Guid(this.GetGUID());
					System.Runtime.InteropServices.UCOMIConnectionPointContainer
						ucpc = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)app;
					ucpc.FindConnectionPoint(ref localGuid, out m_oConnectionPoint);
					if(m_oConnectionPoint != null)
						m_oConnectionPoint.Advise(this, out m_Cookie);
					ucpc = null;
				}
				catch 
				{
					return false;
				}
				
				// Startup is raised here, once, on a successful connect. The Startup interface
				// methods in both subclasses do nothing.
				if((m_Cookie > 0) && (this.events != null))
					this.events.DoStartup();
				return m_Cookie > 0;
			}

			internal void RemoveConnection()
			{
				if(m_Cookie != 0 && m_oConnectionPoint != null)
				{
					try
					{
						m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch{}
					Globals.ReleaseComObject(m_oConnectionPoint);
					m_oConnectionPoint = null;
					m_Cookie = 0;
				}
			}

			/// <summary>
			/// Class and GetInspector are read before the handlers run, and an item whose inspector
			/// cannot be obtained leaves cmdBars null and itemClass 0. Only the inspector is released
			/// here; the item itself is released last, after the handlers have used it.
			/// </summary>
			internal void DoItemSend(Object item, ref bool cancel)
			{
				Int32 itemClass = 0;
				IOlInspector oInsp = null;
				Microsoft.Office.Core.CommandBars cmdBars = null;
				try
				{
					itemClass = Convert.ToInt32(item.GetType().InvokeMember("Class", BindingFlags.GetProperty, null, item, null));
					oInsp = item.GetType().InvokeMember("GetInspector", BindingFlags.GetProperty, null, item, null) as IOlInspector;
					cmdBars = oInsp.CommandBars as Microsoft.Office.Core.CommandBars;	
				}
				catch{}
				finally	
				{
					if(oInsp != null) Globals.ReleaseComObject(oInsp);
				}

				if(events != null)
					events.DoItemSend(item, ref cancel);
				owner.SaveInspCommandBars(cmdBars, itemClass);
				Globals.ReleaseComObject(item);
			}

			/// <summary>
			/// Adds the configured options page, then forwards the event and releases pages.
			/// </summary>
			internal void DoOptionsPagesAdd(object pages)
			{
				// The page is skipped when pages is null or PageProgID is empty. Forwarding and
				// release still happen.
				if(pages != null && owner.PageProgID != String.Empty)
				{
					try 
					{
						// Example: with PageTitle empty, Add receives (PageProgID, "New Page").
						// With PageTitle "Settings", it receives (PageProgID, "Settings"). An
						// exception from Add is handed to owner.DoError and does not stop
						// forwarding.
						string pTitle = "New Page";
						if(owner.PageTitle != String.Empty)
							pTitle = owner.PageTitle;
						pages.GetType().InvokeMember
							("Add",  BindingFlags.InvokeMethod, null, pages, new object[] {owner.PageProgID, pTitle});
					}
					catch(Exception ex)
					{
						owner.DoError(ex);
					}
				}
				if(events != null)
					events.DoOptionPagesAdd(pages);
				// Released last so that the events handler can still use pages.
				Globals.ReleaseComObject(pages);
			}
		}

		/// <summary>
		///   Sink helper class that sinks Microsoft Outlook events.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
        public class OlApplicationEvents_SinkHelper : OlApplicationEvents_BaseLogic, MSO.IOutlookApplicationEvents
		{
			/// <summary>
			/// The finalizer funnels into the base Dispose.
			/// </summary>
			public OlApplicationEvents_SinkHelper(OBDELIXAddinModule owner) : base(owner) {}
			~OlApplicationEvents_SinkHelper()
			{
				Dispose();
			}
			protected override String GetGUID()
			{
				return "0006304E-0000-0000-C000-000000000046";
			}

			/// <summary>
			/// Item-send handling, including inspector lookup and command-bar saving, lives in the
			/// base class.
			/// </summary>
			void IOutlookApplicationEvents.ItemSend(object item, ref bool cancel)
			{
				DoItemSend(item, ref cancel);
			}

			void IOutlookApplicationEvents.NewMail()
			{
				if(events != null)
					events.DoNewMail();
			}

			void IOutlookApplicationEvents.Reminder(object item)
			{
				if(events != null)
					events.DoReminder(item);
				Globals.ReleaseComObject(item);
			}

            void IOutlookApplicationEvents.OptionsPagesAdd(object pages)
			{
				DoOptionsPagesAdd(pages);
			}

            /// <summary>
            /// Left empty because ConnectTo already raises DoStartup after a successful advise.
            /// </summary>
            void IOutlookApplicationEvents.Startup()
			{
			}

            void IOutlookApplicationEvents.Quit()
			{
				if(events != null)
					events.DoQuit();
			}
		}

		/// <summary>
		///  Sink helper class that sinks Microsoft Outlook events.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlApplicationEvents_10_SinkHelper : OlApplicationEvents_BaseLogic, MSO.IOutlookApplicationEvents_10
		{
			public OlApplicationEvents_10_SinkHelper(OBDELIXAddinModule owner) : base(owner) {}
			~OlApplicationEvents_10_SinkHelper()
			{
				Dispose();
			}
			protected override String GetGUID()
			{
				return "0006300E-0000-0000-C000-000000000046";
			}

            /// <summary>
            /// Each method of this variant returns 0 after the same forwarding as the non-_10 sink.
            /// </summary>
            int IOutlookApplicationEvents_10.ItemSend(object item, ref bool cancel)
			{
				DoItemSend(item, ref cancel);
				return 0;
			}

            int IOutlookApplicationEvents_10.NewMail()
			{
				if(events != null)
					events.DoNewMail();
				return 0;
			}

            int IOutlookApplicationEvents_10.Reminder(object item)
			{
				if(events != null)
					events.DoReminder(item);
				Globals.ReleaseComObject(item);
				return 0;
			}

            int IOutlookApplicationEvents_10.OptionsPagesAdd(object pages)
			{
				DoOptionsPagesAdd(pages);
				return 0;
			}

            int IOutlookApplicationEvents_10.Startup()
			{
				return 0;
			}

            int IOutlookApplicationEvents_10.Quit()
			{
				if(events != null)
					events.DoQuit();
				return 0;
			}

            /// <summary>
            /// The search object is released after forwarding, so handlers get a live object.
            /// </summary>
            void IOutlookApplicationEvents_10.AdvancedSearchComplete(object searchObject)
			{
				if(events != null)
					events.DoAdvancedSearchComplete(searchObject);
				Globals.ReleaseComObject(searchObject);
			}

            void IOutlookApplicationEvents_10.AdvancedSearchStopped(object searchObject)
			{
				if(events != null)
					events.DoAdvancedSearchStopped(searchObject);
				Globals.ReleaseComObject(searchObject);
			}

            void IOutlookApplicationEvents_10.MAPILogonComplete()
			{
				if(events != null)
					events.DoMAPILogonComplete();
			}
		}

		/// <summary>
		///   Sink helper class that sinks NewExplorer Microsoft Outlook event.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlExplorersEvents_SinkHelper : IExplorersEvents, IDisposable
		{
			/// <summary>
			/// The Explorers collection read from the application in ConnectTo. It is released in
			/// Dispose.
			/// </summary>
			private object _explorers = null;
			private System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint; 
			private int m_Cookie;
			private OBDELIXAddinModule owner;
			/// <summary>
			/// Holds one OlExplorerEvents_BaseLogic per connected explorer. DoNewExplorer adds
			/// entries, and RemoveConnection or an explorer's DoExplorerClose removes them.
			/// </summary>
			private ArrayList explorerList;
			/// <summary>
			/// Chooses which explorer sink class DoNewExplorer creates.
			/// </summary>
			private String hostVersion;
			private bool disposed = false;
			private OBDELIXOutlookAppEvents events = null;

			public OlExplorersEvents_SinkHelper(OBDELIXAddinModule owner, String hostVersion)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
				explorerList = new ArrayList();
				this.hostVersion = hostVersion;
			}

			~OlExplorersEvents_SinkHelper()
			{
				Dispose();
			}

			public void Dispose()
			{
				if(!disposed)
				{
					disposed = true;
					this.owner = null;
					if(_explorers != null)
						Globals.ReleaseComObject(_explorers);
					if(m_oConnectionPoint != null)
						Globals.ReleaseComObject(m_oConnectionPoint);
				}

				GC.SuppressFinalize(this);
			}

			internal OBDELIXAddinModule Owner
			{
				get { return owner; }
			}

			internal ArrayList ExplorerList
			{
				get { return explorerList;}
			}

			/// <summary>
			/// Reads the application's Explorers property, then advises on its connection point. A
			/// null property result leaves the cookie 0 and returns false. Any exception also
			/// returns false.
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				if(m_Cookie != 0)
					return false;

				if(events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;

				try
				{
					_explorers = app.GetType().InvokeMember("Explorers", BindingFlags.GetProperty, null, app, null);
					if(_explorers != null)
					{
						Guid localGuid = new Guid("00063078-0000-0000-C000-000000000046");
						System.Runtime.InteropServices.UCOMIConnectionPointContainer 
							ucpc = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)_explorers;
						ucpc.FindConnectionPoint(ref localGuid, out m_oConnectionPoint);
						if(m_oConnectionPoint != null)
							m_oConnectionPoint.Advise(this, out m_Cookie);
						ucpc = null;
					}
				}
				catch 
				{
					return false;
				}
				
				return m_Cookie > 0;
			}

			/// <summary>
			/// Disconnects and disposes every child explorer sink before unadvising the Explorers
			/// connection point, then empties the list.
			/// </summary>
			internal void RemoveConnection()
			{
				if(m_Cookie != 0 && m_oConnectionPoint != null)
				{
					try
					{
						// An entry that is not an OlExplorerEvents_BaseLogic would give null here
						// and throw, and the catch would skip the remaining Unadvise and Clear.
						for(int i = 0; i < explorerList.Count; i ++)
						{
							(explorerList[i] as OlExplorerEvents_BaseLogic).RemoveConnection();
							(explorerList[i] as OlExplorerEvents_BaseLogic).Dispose();
						}
						m_oConnectionPoint.Unadvise(m_Cookie);
						explorerList.Clear();
					}
					catch{}
					Globals.ReleaseComObject(m_oConnectionPoint);
					m_oConnectionPoint = null;
					m_Cookie = 0;
				}
			}

			/// <summary>
			/// Wraps a new explorer in a sink, connects it, and only on success registers it and
			/// notifies controls, the owner and the events object. A null explorer or a failed
			/// connect does nothing.
			/// </summary>
			internal void DoNewExplorer(object sender, object explorer)
			{
				if(explorer != null)
				{
					OlExplorerEvents_BaseLogic explorerHelper = null;
					// Example: a hostVersion for which Globals.IndexOfOBDELIXString finds "11.0"
					// or "10.0" gets the _10 sink. Any other version gets the plain sink.
					if(Globals.IndexOfOBDELIXString(hostVersion, "11.0") >= 0)
						explorerHelper = new ObroVik.MSO.OBDELIXAddinModule.OlExplorerEvents_10_SinkHelper(this);
					else
						if(Globals.IndexOfOBDELIXString(hostVersion, "10.0") >= 0)
						explorerHelper = new ObroVik.MSO.OBDELIXAddinModule.OlExplorerEvents_10_SinkHelper(this);
					else
						explorerHelper = new ObroVik.MSO.OBDELIXAddinModule.OlExplorerEvents_SinkHelper(this);
					if(explorerHelper != null)
					{
						if(explorerHelper.ConnectTo(explorer, events))
						{
							explorerList.Add(explorerHelper);
							// Advanced controls on every non-inspector bar supported by the
							// current host are told about the new explorer.
							for(int j = 0; j < owner.CommandBarsCount; j ++)
							{
								if(!(owner.CommandBars(j) is OBDELIXOlInspectorCommandBar))
								{
									OBDELIXCommandBar cBar = owner.CommandBars(j);
									// The supported-apps flags must contain every bit of HostType,
									// not just any of them.
									if((cBar.SupportedApps & owner.HostType) == owner.HostType)
									{
										for(int ib = 0; ib < cBar.Controls.Count; ib++)
											if(cBar.Controls[ib] is ObroVik.MSO.OBDELIXCommandBarAdvancedControl)
											{
												(cBar.Controls[ib] as ObroVik.MSO.OBDELIXCommandBarAdvancedControl).ControlAdapter.DoNewExplorer(
													explorer);
											}
									}
								}
							}
							// The owner is notified after the control adapters and before the
							// events object.
							owner.DoNewExplorer(explorer);
							if (events != null)
								events.DoNewExplorer(explorer);
                            // Explorer command bars are loaded after all new-explorer
                            // notifications have run.
                            owner.LoadExplCommandBars();
							// The interface event passes this as sender, so immediate activation
							// happens only for callers that pass null.
							if(sender == null)
							{
								explorerHelper.DoExplorerActivate(explorerHelper);
							}
						}
					}
				}
			}

            void IExplorersEvents.NewExplorer(object explorer)
			{
				DoNewExplorer(this, explorer);
			}
		}

		/// <summary>
		///    Sink helper class that sinks Explorer Microsoft Outlook event.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
        public abstract class OlExplorerEvents_BaseLogic : IDisposable
		{
			/// <summary>
			/// Shared logic for one Outlook explorer. Subclasses supply the connection point GUID
			/// and route interface events here. The owner field is the explorers sink, whose Owner
			/// is the add-in module.
			/// </summary>
			System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint;
			int m_Cookie;
			private object _explorer;
			protected OlExplorersEvents_SinkHelper owner;

			protected abstract String GetGUID();
			private bool disposed = false;
			/// <summary>
			/// Set by a successful ConnectTo so that the first folder switch also runs the
			/// activation logic once.
			/// </summary>
			private bool firstStart = false;
			protected OBDELIXOutlookAppEvents events = null;
			/// <summary>
			/// Created per explorer in the constructor, connected to that explorer's CommandBars in
			/// ConnectTo, and disposed in Dispose.
			/// </summary>
			private CommandBarsEvents_SinkHelper commandBarsUpdate = null;
			
			public OlExplorerEvents_BaseLogic(OlExplorersEvents_SinkHelper owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
				commandBarsUpdate = new CommandBarsEvents_SinkHelper(this.owner.Owner);
			}

			internal object _Explorer
			{
				get { return _explorer;}
			}

			/// <summary>
			/// Disposes the command-bars sink and releases the explorer and connection point.
			/// Callers such as DoExplorerClose run RemoveConnection first to unadvise.
			/// </summary>
			public void Dispose()
			{
				if(!disposed)
				{
					disposed = true;
					this.owner = null;
					commandBarsUpdate.Dispose();
					if(_explorer != null)
						Globals.ReleaseComObject(_explorer);
					if(m_oConnectionPoint != null)
						Globals.ReleaseComObject(m_oConnectionPoint);
				}

				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Stores the explorer even if advising later fails. On a positive cookie it also hooks
			/// the explorer's CommandBars update event and arms firstStart.
			/// </summary>
			internal bool ConnectTo(object explorer, object events)
			{
				if(m_Cookie != 0)
					return false;

				if(events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;

				try
				{
					if(explorer != null)
					{
						_explorer = explorer;
						Guid localGuid = new Guid(this.GetGUID());
						System.Runtime.InteropServices.UCOMIConnectionPointContainer 
							ucpc = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)_explorer;
						ucpc.FindConnectionPoint(ref localGuid, out m_oConnectionPoint);
						if(m_oConnectionPoint != null)
						{
							m_oConnectionPoint.Advise(this, out m_Cookie);
							if(m_Cookie > 0)
							{
								// If reading CommandBars throws, commBars stays null and the
								// command-bars sink's ConnectTo returns false, so that sink stays
								// unconnected.
								Object commBars = null;
								try
								{
									commBars = _explorer.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, _explorer, null);
								}
								catch{}
								commandBarsUpdate.ConnectTo(commBars, this.events);
								firstStart = true;
							}
						}
						ucpc = null;
					}
				}
				catch 
				{
					return false;
				}

				return m_Cookie > 0;
			}

			/// <summary>
			/// Clears firstStart and disconnects the command-bars sink even when this explorer sink
			/// itself was never advised.
			/// </summary>
			internal void RemoveConnection()
			{
				firstStart = false;
				commandBarsUpdate.RemoveConnection();
				if(m_Cookie != 0 && m_oConnectionPoint != null)
				{
					try
					{
						m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch{}
					Globals.ReleaseComObject(m_oConnectionPoint);
					m_oConnectionPoint = null;
					m_Cookie = 0;
				}
			}

			/// <summary>
			/// Points the module's CommandBarsObj at this explorer's command bars while the
			/// add-in's bars and built-in controls are connected, then raises the activate
			/// notifications.
			/// </summary>
			internal void DoExplorerActivate(OlExplorerEvents_BaseLogic explorer)
			{
				try
				{
					// Set before the bar loop so that FindCommandBarObj and InternalAddCmdBar run
					// against this explorer's bars. A read failure leaves the previous value.
					owner.Owner.CommandBarsObj = 
						explorer._Explorer.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, 
						null, explorer._Explorer, null) as Microsoft.Office.Core._CommandBars;
				}
				catch{}

				if (events != null)
					events.DoExplorerAddCommandBars(_explorer);

				// All bar work is skipped when the module has no container, but the owner and
				// events notifications still fire.
				if(explorer != null && owner.Owner.GetContainer() != null)
				{
					try
					{
						OBDELIXCommandBar cBar = null;
						// Retries the command-bars hook here in case it failed during ConnectTo.
						if(!commandBarsUpdate.IsConnected)
							commandBarsUpdate.ConnectTo(owner.Owner.CommandBarsObj, events);
						// Inspector bars are excluded. Each remaining OBDELIXCommandBar supported
						// by the host is bound to its command bar object, then either added or has
						// its controls reconnected.
						foreach(System.ComponentModel.IComponent obj in owner.Owner.GetCommandBarByNameList().GetValueList())
						{
							if(!(obj is OBDELIXOlInspectorCommandBar))
								if(obj is OBDELIXCommandBar)
								{
									cBar = obj as OBDELIXCommandBar;
									cBar.AddinModule = owner.Owner;
									if((cBar.SupportedApps & owner.Owner.HostType) == owner.Owner.HostType)
									{
										cBar.CommandBarObj = owner.Owner.FindCommandBarObj(cBar.CommandBarName);
										if(!cBar._IsConnected)
										{
											owner.Owner.InternalAddCmdBar(cBar, true);
										}
										else
										{
											cBar.ReconnectControls();
										}
										for(int i = 0; i < cBar.Controls.Count; i ++)
											if(cBar.Controls[i] is OBDELIXCommandBarAdvancedControl)
											{
												(cBar.Controls[i] as OBDELIXCommandBarAdvancedControl).ControlAdapter.DoExplorerActivate(
													_explorer);
											}
									}
								}
						}
						// Built-in controls are added after the custom bars on every activation.
						foreach(System.ComponentModel.IComponent obj in owner.Owner.GetBuiltInControlTagList().GetValueList())
						{
							if(obj is OBDELIXBuiltInControl)
							{
								owner.Owner.InternalAddBuiltInControl(obj as OBDELIXBuiltInControl);
							}
						}
					}
					catch{}
					finally
					{
						// Cleared whether the bar loop succeeds or throws. Exceptions in the loop
						// are swallowed.
						owner.Owner.CommandBarsObj = null;
					}
				}
				owner.Owner.DoExplorerActivate(_explorer);
				if (events != null)
					events.DoExplorerActivate(_explorer);
			}

			/// <summary>
			/// Shows or hides this add-in's explorer bars to match the active explorer's current
			/// folder and its default item type, then forwards the switch.
			/// </summary>
			internal void DoExplorerFolderSwitch(OlExplorerEvents_BaseLogic explorer)
			{
				// The first folder switch after connecting runs activation once, so bars are set
				// up even without a separate Activate event.
				if(firstStart)
				{
					DoExplorerActivate(this);
					firstStart = false;
				}

				if(explorer != null && owner.Owner.GetContainer() != null)
				{
					OBDELIXOlExplorerCommandBar oExplorerCommandBar;
					Int32 folderType = 0;
					String folderName = String.Empty;
					Object explorerTmp = null, folderTmp = null;
					try
					{
						// Reads the application's ActiveExplorer, which may differ from this
						// sink's explorer. If any lookup fails, folderType stays 0 and folderName
						// stays empty.
						explorerTmp = owner.Owner.HostApplication.GetType().InvokeMember("ActiveExplorer", 
							BindingFlags.GetProperty, null, 
							owner.Owner.HostApplication, null);
						folderTmp = explorerTmp.GetType().InvokeMember("CurrentFolder", 
							BindingFlags.GetProperty, null, explorerTmp, null);
						if(folderTmp != null)
						{
							folderType = Convert.ToInt32(folderTmp.GetType().InvokeMember("DefaultItemType", 
								BindingFlags.GetProperty, null, folderTmp, null));
							folderName = owner.Owner.GetFullFolderName(folderTmp);
						}
					}
					catch{}
					finally
					{
						if(folderTmp != null) Globals.ReleaseComObject(folderTmp);
						if(explorerTmp != null) Globals.ReleaseComObject(explorerTmp);
					}
					// Only non-built-in OBDELIXOlExplorerCommandBar entries are changed. An
					// exception on one bar is swallowed and the loop moves on.
					foreach(System.ComponentModel.IComponent obj in owner.Owner.GetCommandBarByNameList().GetValueList())
					{
						if(obj is OBDELIXOlExplorerCommandBar)
						{
							oExplorerCommandBar = obj as OBDELIXOlExplorerCommandBar;
							if(!oExplorerCommandBar.BuiltIn)
							{
								try
								{
									// A bar with an empty FolderName or "*" is shown for any
									// folder whose item type passes CheckOlExplorerItemTypes.
									if((oExplorerCommandBar.FolderName == String.Empty ||
										Globals.CompareOBDELIXStrings(oExplorerCommandBar.FolderName, "*")) &&
										owner.Owner.CheckOlExplorerItemTypes(oExplorerCommandBar.ItemTypes, folderType))
									{
										oExplorerCommandBar.Enabled = true;
										oExplorerCommandBar.Visible = oExplorerCommandBar.Enabled;
									}
									else
									{
										// Otherwise the bar is shown only when FolderName equals
										// the current folder name or FolderNames contains it, and
										// the item type still passes. Example: FolderNames holds
										// "A" and the current folder is "A", so the bar is enabled
										// if the type check passes. If the current folder is "B",
										// it is disabled and hidden.
										oExplorerCommandBar.Enabled = (oExplorerCommandBar.FolderName == folderName ||
											oExplorerCommandBar.FolderNames.IndexOf(folderName) >= 0) &&
											owner.Owner.CheckOlExplorerItemTypes(oExplorerCommandBar.ItemTypes, folderType);
										oExplorerCommandBar.Visible = oExplorerCommandBar.Enabled;
									}
									// Controls are rescanned against the folder type whether the
									// bar ended up shown or hidden.
									owner.Owner.ScanOlExplorerControls(folderType, oExplorerCommandBar.Controls);
								}
								catch{}
							}
						}
					}
				}
				// The owner and events notifications run even when the container is null.
				owner.Owner.DoExplorerFolderSwitch(_explorer);
				if (events != null)
					events.DoExplorerFolderSwitch(_explorer);
			}

			/// <summary>
			/// Notifies advanced controls, the owner and the events object, saves explorer bars,
			/// and then removes, disconnects and disposes the closing sink.
			/// </summary>
			internal void DoExplorerClose(OlExplorerEvents_BaseLogic explorer)
			{
				OBDELIXCommandBar cBar;
				for(int j = 0; j < owner.Owner.CommandBarsCount; j ++)
				{
					if(!(owner.Owner.CommandBars(j) is OBDELIXOlInspectorCommandBar))
					{
						cBar = owner.Owner.CommandBars(j);
						if((cBar.SupportedApps & owner.Owner.HostType) == owner.Owner.HostType)
						{
							for(int ib = 0; ib < cBar.Controls.Count; ib++)
								if(cBar.Controls[ib] is OBDELIXCommandBarAdvancedControl)
								{
									(cBar.Controls[ib] as OBDELIXCommandBarAdvancedControl).ControlAdapter.DoExplorerClose(
										_explorer);
								}
						}
					}
				}

				// Handlers run before Dispose releases the explorer object they receive.
				owner.Owner.DoExplorerClose(_explorer);
				if (events != null)
					events.DoExplorerClose(_explorer);
                // Saving happens before this sink is removed from the list and disposed.
                owner.Owner.SaveExplCommandBars();
				// If the sink is not in the list, it is neither disconnected nor disposed here.
				int index = owner.ExplorerList.IndexOf(explorer);
				if(index >= 0)
				{
					owner.ExplorerList.RemoveAt(index);
					explorer.RemoveConnection();
					explorer.Dispose();
				}
			}
		}

		/// <summary>
		///   Sink helper class that sinks Microsoft Outlook Explorer events.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
        public class OlExplorerEvents_SinkHelper : OlExplorerEvents_BaseLogic, MSO.IExplorerEvents
		{
			public OlExplorerEvents_SinkHelper(OlExplorersEvents_SinkHelper owner) : base(owner) {}
			~OlExplorerEvents_SinkHelper()
			{
				Dispose();
			}
			protected override String GetGUID()
			{
				return "0006304F-0000-0000-C000-000000000046";
			}

			void IExplorerEvents.Activate()
			{
				DoExplorerActivate(this);
			}

			void IExplorerEvents.FolderSwitch()
			{
				DoExplorerFolderSwitch(this);
			}

			/// <summary>
			/// The owner sees the cancel flag first, then the events object can read or change it.
			/// newFolder is released after both.
			/// </summary>
			void IExplorerEvents.BeforeFolderSwitch(object newFolder, ref bool cancel)
			{
				owner.Owner.DoExplorerBeforeFolderSwitch(_Explorer, newFolder, ref cancel);
				if (events != null)
					events.DoExplorerBeforeFolderSwitch(_Explorer, newFolder, ref cancel);
				Globals.ReleaseComObject(newFolder);
			}

			void IExplorerEvents.ViewSwitch()
			{
				owner.Owner.DoExplorerViewSwitch(_Explorer);
				if (events != null)
					events.DoExplorerViewSwitch(_Explorer);
			}

			/// <summary>
			/// As with the folder switch, newView is released after both handlers have had it.
			/// </summary>
			void IExplorerEvents.BeforeViewSwitch(object newView, ref bool cancel)
			{
				owner.Owner.DoExplorerBeforeViewSwitch(_Explorer, newView, ref cancel);
				if (events != null)
					events.DoExplorerBeforeViewSwitch(_Explorer, newView, ref cancel);
				Globals.ReleaseComObject(newView);
			}

			void IExplorerEvents.Deactivate()
			{
				owner.Owner.DoExplorerDeactivate(_Explorer);
				if (events != null)
					events.DoExplorerDeactivate(_Explorer);
			}

			void IExplorerEvents.SelectionChange()
			{
				owner.Owner.DoExplorerSelectionChange(_Explorer);
				if (events != null)
					events.DoExplorerSelectionChange(_Explorer);
			}

			void IExplorerEvents.Close()
			{
				DoExplorerClose(this);
			}
		}

		/// <summary>
		///  Sink helper class that sinks Microsoft Outlook Explorer events.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlExplorerEvents_10_SinkHelper : OlExplorerEvents_BaseLogic, MSO.IExplorerEvents_10
		{
			public OlExplorerEvents_10_SinkHelper(OlExplorersEvents_SinkHelper owner) : base(owner) {}
			~OlExplorerEvents_10_SinkHelper()
			{
				Dispose();
			}
			protected override String GetGUID()
			{
				return "0006300F-0000-0000-C000-000000000046";
			}

            /// <summary>
            /// The _10 variant routes the same events through the base logic and returns 0 from the
            /// methods declared with an int result.
            /// </summary>
            int IExplorerEvents_10.Activate()
			{
				DoExplorerActivate(this);
				return 0;
			}

            int IExplorerEvents_10.FolderSwitch()
			{
				DoExplorerFolderSwitch(this);
				return 0;
			}

            int IExplorerEvents_10.BeforeFolderSwitch(object newFolder, ref bool cancel)
			{
				owner.Owner.DoExplorerBeforeFolderSwitch(_Explorer, newFolder, ref cancel);
				if (events != null)
					events.DoExplorerBeforeFolderSwitch(_Explorer, newFolder, ref cancel);
				Globals.ReleaseComObject(newFolder);
				return 0;
			}

            int IExplorerEvents_10.ViewSwitch()
			{
				owner.Owner.DoExplorerViewSwitch(_Explorer);
				if (events != null)
					events.DoExplorerViewSwitch(_Explorer);
				return 0;
			}

            int IExplorerEvents_10.BeforeViewSwitch(object newView, ref bool cancel)
			{
				owner.Owner.DoExplorerBeforeViewSwitch(_Explorer, newView, ref cancel);
				if (events != null)
					events.DoExplorerBeforeViewSwitch(_Explorer, newView, ref cancel);
				Globals.ReleaseComObject(newView);
				return 0;
			}

            int IExplorerEvents_10.Deactivate()
			{
				owner.Owner.DoExplorerDeactivate(_Explorer);
				if (events != null)
					events.DoExplorerDeactivate(_Explorer);
				return 0;
			}

            int IExplorerEvents_10.SelectionChange()
			{
				owner.Owner.DoExplorerSelectionChange(_Explorer);
				if (events != null)
					events.DoExplorerSelectionChange(_Explorer);
				return 0;
			}

            int IExplorerEvents_10.Close()
			{
				DoExplorerClose(this);
				return 0;
			}

			/// <summary>
			/// Window-state and clipboard events go only to the events object, not to the owner
			/// module.
			/// </summary>
			int IExplorerEvents_10.BeforeMaximize(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeMaximize(ref cancel);
				return 0;
			}

			int IExplorerEvents_10.BeforeMinimize(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeMinimize(ref cancel);
				return 0;
			}

			int IExplorerEvents_10.BeforeMove(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeMove(ref cancel);
				return 0;
			}

			int IExplorerEvents_10.BeforeSize(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeSize(ref cancel);
				return 0;
			}

			void IExplorerEvents_10.BeforeItemCopy(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeItemCopy(ref cancel);
			}

			void IExplorerEvents_10.BeforeItemCut(ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeItemCut(ref cancel);
			}

			/// <summary>
			/// Neither clipboardContent nor folder is released here, unlike the objects passed to
			/// the folder and view switch events.
			/// </summary>
			void IExplorerEvents_10.BeforeItemPaste(object clipboardContent, object folder, ref bool cancel)
			{
				if (events != null)
					events.DoExplorerBeforeItemPaste(clipboardContent, folder, ref cancel);
			}
		}
	}
}
