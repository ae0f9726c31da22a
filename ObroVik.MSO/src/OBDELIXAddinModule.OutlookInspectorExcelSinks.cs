/*
 * Connects COM event sinks to the host application's connection points and forwards each event to
 * the owning add-in module and, when one was supplied, to an optional events component.
 * OlInspectorsEvents_SinkHelper reads the Inspectors collection late-bound and advises on it. When
 * a new inspector opens, it reads the class of the current item. It then creates a per-inspector
 * sink, either the _10 variant or the plain one depending on the host version string, and keeps it
 * in InspectorList until that inspector closes. On activation, a per-inspector sink decides from
 * the folder name and item class which custom command bars to show, install or reconnect. The
 * namespace sink adds folder property pages, and ExcelApplicationEvents_SinkHelper relays
 * spreadsheet events and then releases the COM arguments it was given. The inspectors, inspector,
 * namespace and spreadsheet sinks follow the same protocol: ConnectTo while the cookie is zero,
 * RemoveConnection to unadvise, then Dispose.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Configuration.Install;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Extensibility;
using Microsoft.Office.Core;

namespace ObroVik.MSO 
{
	#region OBDELIXAddinModule

	/// <summary>
	/// Represents the add-in module.
	/// </summary>
	public partial class OBDELIXAddinModule : System.Configuration.Install.Installer, IDTExtensibility2
	{
		#region IOlInspectorsEventsLogic

		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlInspectorsEvents_SinkHelper : IInspectorsEvents, IDisposable
		{
			/// <summary>
			/// Connection point found on the Inspectors collection during ConnectTo; it is held
			/// until RemoveConnection or Dispose releases it.
			/// </summary>
			private UCOMIConnectionPoint m_oConnectionPoint;
			/// <summary>
			/// Advise cookie. Zero means not connected: ConnectTo refuses to run while it is
			/// nonzero, and RemoveConnection sets it back to zero.
			/// </summary>
			private int m_Cookie;
			private OBDELIXAddinModule owner;
			/// <summary>
			/// Per-inspector sinks (OlInspectorEvents_BaseLogic) that connected successfully in
			/// DoNewInspector. DoInspectorClose removes single entries, and RemoveConnection clears
			/// the whole list.
			/// </summary>
			private ArrayList inspectorList;
			/// <summary>
			/// DoNewInspector searches this for the substrings "11.0" and "10.0" to decide which
			/// per-inspector sink class to create.
			/// </summary>
			private string hostVersion;
			private bool disposed = false;

			/// <summary>
			/// Inspectors collection obtained late-bound in ConnectTo; Dispose releases it.
			/// </summary>
			private object _inspectors = null;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXOutlookAppEvents instance; every
			/// forward through it is null-checked.
			/// </summary>
			private OBDELIXOutlookAppEvents events = null;

			/// <summary>
			/// For internal use only
			/// </summary>
			public OlInspectorsEvents_SinkHelper(OBDELIXAddinModule owner, string hostVersion)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
				this.inspectorList = new ArrayList();
				this.hostVersion = hostVersion;
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			~OlInspectorsEvents_SinkHelper()
			{
				// The finalizer goes through Dispose, and the disposed flag keeps the COM objects
				// from being released twice.
				this.Dispose();
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			public void Dispose()
			{
				// Releases the collection and the connection point only once. Unadvise is done
				// only by RemoveConnection, not here.
				if (! this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					if (this._inspectors != null)
						Globals.ReleaseComObject(this._inspectors);
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				// Runs on every call, including repeated ones, so the finalizer never runs after
				// an explicit Dispose.
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal OBDELIXAddinModule Owner
			{
				get { return this.owner; }
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal ArrayList InspectorList
			{
				get { return this.inspectorList; }
			}

			//==========================================================

			/// <summary>
			/// For internal use only
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				// A nonzero cookie means this sink is already advised, so the call returns false
				// and changes nothing.
				if (this.m_Cookie != 0)
				{
					//Call Unadvise first
					return false;
				}

				// Any other events object is ignored, and the field keeps its previous value,
				// which is null on the first call.
				if (events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;

				try
				{
					// Reads the Inspectors property through reflection, so no compile-time interop
					// type for the host application is needed.
					this._inspectors = app.GetType().InvokeMember("Inspectors"
															, BindingFlags.GetProperty
															, null		// no binder
															, app
															, null		// no args
														);
					if (this._inspectors != null)
					{
						//This is the IID of the Inspectors interface 
						Guid iid = new Guid("00063079-0000-0000-C000-000000000046");

						// The cast throws if the collection is not a connection point container;
						// the catch below turns that into a false result.
						UCOMIConnectionPointContainer cpc = (UCOMIConnectionPointContainer)this._inspectors;
						//Find the connection point
						cpc.FindConnectionPoint(ref iid, out this.m_oConnectionPoint);
						if (this.m_oConnectionPoint != null)
						{
							//Advise the connection point   
							this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
						}
						cpc = null;
					}
				}
				catch
				{
					// Any failure ends here: missing property, bad cast or failed Advise.
					// _inspectors may already be set and is released later by Dispose.
					return false;
				}
				// Success means only that Advise produced a positive cookie.
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal void RemoveConnection()
			{
				// Does nothing unless a connection exists, so repeated calls are harmless.
				if (this.m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					try
					{
						// Child sinks are unadvised and disposed before this sink unadvises. If a
						// child throws, the catch swallows it and the list is not cleared, but the
						// connection point below is still released.
						for (int i = 0; i < this.inspectorList.Count; i++)
						{
							(this.inspectorList[i] as OlInspectorEvents_BaseLogic).RemoveConnection();
							(this.inspectorList[i] as OlInspectorEvents_BaseLogic).Dispose();
						}
						//Unadvise the connection point
						this.m_oConnectionPoint.Unadvise(this.m_Cookie);
						this.inspectorList.Clear();
					}
					catch{}
					
					//Release the connection point
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					// Resetting both fields lets ConnectTo connect again later.
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// Handles a newly opened inspector. Items whose class passes the type mask and whose
			/// inspector exposes command bars get a per-inspector sink. Items that fail the mask
			/// only raise notifications with an empty folder name.
			/// </summary>
			internal void DoNewInspector(object sender, object inspector)
			{
				if (inspector == null)
					return;

				// The current item is read outside any try, so a failure here propagates out of
				// the event handler.
				object oItem = inspector.GetType().InvokeMember("CurrentItem",
																BindingFlags.GetProperty
																, null		// no binder
																, inspector
																, null
															);
				if (oItem == null)
					return;
				// Stays 0 if reading Class fails, and 0 is then what CheckOlInspectorItemTypes and
				// the sink receive.
				int itemClass = 0;
				try
				{
					itemClass = Convert.ToInt32(oItem.GetType().InvokeMember("Class",
																		BindingFlags.GetProperty
																		, null		// no binder
																		, oItem
																		, null
																	));
				}
				catch{}
				// Only the numeric class is kept; the item object is released at once.
				Globals.ReleaseComObject(oItem);
				
				// Combined flag mask: the set of item types that get a per-inspector sink. The
				// owner's CheckOlInspectorItemTypes tests itemClass against it.
				OBDELIXOlInspectorItemTypes inspectorItemTypes = OBDELIXOlInspectorItemTypes.olRecipient 
					| OBDELIXOlInspectorItemTypes.olAppointment
					| OBDELIXOlInspectorItemTypes.olMeetingRequest 
					| OBDELIXOlInspectorItemTypes.olMeetingCancellation
					| OBDELIXOlInspectorItemTypes.olMeetingResponseNegative 
					| OBDELIXOlInspectorItemTypes.olMeetingResponsePositive
					| OBDELIXOlInspectorItemTypes.olMeetingResponseTentative 
					| OBDELIXOlInspectorItemTypes.olContact
					| OBDELIXOlInspectorItemTypes.olJournal 
					| OBDELIXOlInspectorItemTypes.olMail
					| OBDELIXOlInspectorItemTypes.olPost 
					| OBDELIXOlInspectorItemTypes.olTask
					| OBDELIXOlInspectorItemTypes.olTaskRequest 
					| OBDELIXOlInspectorItemTypes.olTaskRequestUpdate
					| OBDELIXOlInspectorItemTypes.olTaskRequestAccept 
					| OBDELIXOlInspectorItemTypes.olTaskRequestDecline
					| OBDELIXOlInspectorItemTypes.olDistributionList;
				if (this.owner.CheckOlInspectorItemTypes(inspectorItemTypes, itemClass))
				{
					object oCommandBars = null;
					try
					{
						// Reading CommandBars checks that the inspector exposes command bars. If
						// it throws or returns null, no sink is created and no notification is
						// raised for this inspector.
						oCommandBars = (inspector as IOlInspector).CommandBars;
					}
					catch{}
					if (oCommandBars != null)
					{
						Globals.ReleaseComObject(oCommandBars);
						OlInspectorEvents_BaseLogic newInspectorEvents;
						// Version choice by substring. For example, "11.0.5608" and "10.0.2627"
						// both get the _10 sink, while "9.0.2720" matches neither and gets the
						// plain OlInspectorEvents_SinkHelper.
						if (Globals.IndexOfOBDELIXString(hostVersion, "11.0") >= 0)
							newInspectorEvents = new OlInspectorEvents_10_SinkHelper(this, itemClass);
						else if (Globals.IndexOfOBDELIXString(hostVersion, "10.0") >= 0)
							newInspectorEvents = new OlInspectorEvents_10_SinkHelper(this, itemClass);
						else
							newInspectorEvents = new OlInspectorEvents_SinkHelper(this, itemClass);

						// ConnectTo stores the inspector, advises and captures the folder name. If
						// it returns false, the new sink is not added to the list and nothing is
						// raised.
						if (newInspectorEvents.ConnectTo(inspector, this.events))
						{
							this.inspectorList.Add(newInspectorEvents);
							// Only OBDELIXOlInspectorCommandBar bars are visited. Within them,
							// each OBDELIXCommandBarAdvancedControl's adapter is told about the
							// new inspector.
							for (int i = 0; i < this.owner.CommandBarsCount; i++)
							{
								if (this.owner.CommandBars(i) is OBDELIXOlInspectorCommandBar)
								{
									OBDELIXCommandBar cmdBar = this.owner.CommandBars(i);
									for (int j = 0; j < cmdBar.Controls.Count; j++)
									{
										if (cmdBar.Controls[j] is OBDELIXCommandBarAdvancedControl) 
										{
											(cmdBar.Controls[j] as OBDELIXCommandBarAdvancedControl).ControlAdapter.DoNewInspector(inspector);
										}
									}
								}
							}
							// FolderName is the full name of the current folder of the active
							// explorer, captured during ConnectTo.
							owner.DoNewInspector(inspector, newInspectorEvents.FolderName);	
							if (events != null)
								events.DoNewInspector(inspector, newInspectorEvents.FolderName);
							// Runs the activation logic at once, so the new inspector's command
							// bars are set up and activation notifications are raised.
							newInspectorEvents.DoInspectorActivate();
							// Loads the saved bar state for this item class; DoInspectorClose
							// saves it through SaveInspCommandBars.
							this.owner.LoadInspCommandBars(itemClass);
							return;
						}
					}
				}
				else
				{
					// Item class rejected by the mask: notify with an empty folder name, then
					// release the inspector, since no sink keeps it.
					this.owner.DoNewInspector(inspector, ""); 
					if (events != null)
						events.DoNewInspector(inspector, "");
					Globals.ReleaseComObject(inspector);
				}
			}

			#region IOlInspectorsEvents Members
			/// <summary>
			/// COM entry point for the host's NewInspector event; sender is this sink itself.
			/// </summary>
			void IInspectorsEvents.NewInspector(object inspector)
			{
				DoNewInspector(this, inspector);
			}

			#endregion
		}
		#endregion
		
		#region IOlInspectorEventsLogic

		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public abstract class OlInspectorEvents_BaseLogic : IDisposable
		{
			/// <summary>
			/// Connection point on one inspector, found in ConnectTo using the IID from GetGUID.
			/// </summary>
			private UCOMIConnectionPoint m_oConnectionPoint;
			/// <summary>
			/// Advise cookie; zero means not connected, with the same rules as in the collection
			/// sink.
			/// </summary>
			private int m_Cookie;
			private bool disposed = false;

			/// <summary>
			/// The collection sink that created this one; owner.Owner reaches the add-in module.
			/// </summary>
			protected OlInspectorsEvents_SinkHelper owner;
			protected OBDELIXOutlookAppEvents events = null;
			/// <summary>
			/// The inspector passed to ConnectTo, held until Dispose releases it.
			/// </summary>
			private IOlInspector olInspector = null;
			/// <summary>
			/// Command bars that DoInspectorActivate installed or reconnected for this inspector.
			/// The reconnect branch adds a bar only if it is not already listed.
			/// </summary>
			private ArrayList installedCommandBars;
			/// <summary>
			/// Full name of the active explorer's current folder at connect time. It stays empty if
			/// there was no active explorer, and an empty value makes DoInspectorActivate skip
			/// command bar processing.
			/// </summary>
			private string folderName = string.Empty;
			/// <summary>
			/// Set by the constructor, re-read from the current item for each custom bar during
			/// activation, and used as the key when bars are saved on close.
			/// </summary>
			private int itemClass = 0;

			/// <summary>
			/// For internal use only
			/// </summary>
			public OlInspectorEvents_BaseLogic(OlInspectorsEvents_SinkHelper owner, int itemClass)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
				this.installedCommandBars = new ArrayList();
				this.itemClass = itemClass;
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			public void Dispose()
			{
				if (! this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					// The cookie is zeroed here without Unadvise; RemoveConnection is the only
					// code that unadvises.
					this.m_Cookie = 0;
					this.installedCommandBars.Clear();
					if (this.olInspector != null)
						Globals.ReleaseComObject(this.olInspector);
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal IOlInspector Inspector
			{
				get { return this.olInspector; }
			}
			/// <summary>
			/// For internal use only
			/// </summary>
			internal ArrayList InstalledCommandBars
			{
				get { return this.installedCommandBars; }
			}
			/// <summary>
			/// For internal use only
			/// </summary>
			internal string FolderName
			{
				get { return this.folderName; }
			}
			/// <summary>
			/// For internal use only
			/// </summary>
			internal int ItemClass
			{
				get { return this.itemClass; }
			}

			//==========================================================

			/// <summary>
			/// For internal use only
			/// </summary>
			protected abstract string GetGUID();
			/// <summary>
			/// For internal use only
			/// </summary>
			internal bool ConnectTo(object inspector, object events)
			{
				// Refuses to reconnect while already advised.
				if (this.m_Cookie != 0)
				{
					//Call Unadvise first
					return false;
				}

				if (events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;
				try
				{
					// If the object is not an IOlInspector, the as-cast yields null, nothing is
					// advised, and the cookie check returns false.
					this.olInspector = inspector as IOlInspector;
					if (this.olInspector != null)
					{
						Guid iid = new Guid(GetGUID());
						UCOMIConnectionPointContainer cpc = (UCOMIConnectionPointContainer)inspector;
						//Find the connection point
						cpc.FindConnectionPoint(ref iid, out this.m_oConnectionPoint);
						if (this.m_oConnectionPoint != null)
						{
							//Advise the connection point
							this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
							// After advising, reads ActiveExplorer from the host application. The
							// folder name therefore comes from the explorer window's current
							// folder, not from the inspector's item.
							object oExpl = owner.Owner.HostApplication.GetType().InvokeMember("ActiveExplorer"
																					, BindingFlags.GetProperty
																					, null		// no binder
																					, owner.Owner.HostApplication
																					, null
																				);
							if (oExpl != null)
							{
								object oFolder = oExpl.GetType().InvokeMember("CurrentFolder"
																				, BindingFlags.GetProperty
																				, null		// no binder
																				, oExpl
																				, null
																			);
								// GetFullFolderName turns the folder object into the string that
								// is compared with command bar FolderName values.
								this.folderName = owner.Owner.GetFullFolderName(oFolder);
								Globals.ReleaseComObject(oExpl);
							}
						}
						cpc = null;
					}
				}
				catch
				{
					return false;
				}
				// Success means only that Advise produced a positive cookie.
				return (this.m_Cookie > 0);
			}
			/// <summary>
			/// For internal use only
			/// </summary>
			internal void RemoveConnection()
			{
				// Does nothing unless connected; an Unadvise failure is ignored, and the
				// connection point is still released and the cookie reset.
				if (this.m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					//Unadvise the connection point
					try
					{
						this.m_oConnectionPoint.Unadvise(this.m_Cookie);
					}
					catch{}

					//Release the connection point
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// Applies command bar rules for this inspector, then raises activation notifications.
			/// The owner's CommandBarsObj holds this inspector's CommandBars while the method runs
			/// and is set back to null at the end.
			/// </summary>
			internal void DoInspectorActivate()
			{
				try
				{
					owner.Owner.CommandBarsObj = this.olInspector.CommandBars;
				}
				catch{}
				// The events component gets to add its own bars before the custom bars are
				// processed.
				if (this.events != null)
					events.DoInspectorAddCommandBars(this.olInspector, this.folderName);
				// Bar processing needs both an owner container and a non-empty folder name.
				// Without them the bars are left untouched, but the activate notifications below
				// are still raised.
				if (owner.Owner.GetContainer() != null && this.folderName != string.Empty)
				{
					try
					{
						object oItem;
						OBDELIXOlInspectorCommandBar currentCmdBar;
						foreach (IComponent item in owner.Owner.GetCommandBarByNameList().GetValueList())
						{
							if (item is OBDELIXOlInspectorCommandBar)
							{
								oItem = null;
								currentCmdBar = item as OBDELIXOlInspectorCommandBar;
								// Binds the bar to the module and clears its bar object, which is
								// found again by name further down.
								currentCmdBar.AddinModule = this.owner.Owner;
								currentCmdBar.CommandBarObj = null;
								// Built-in bars skip the folder and item-type filter and go
								// straight to lookup and install.
								if (!currentCmdBar.BuiltIn)
								{
									try
									{
										// The item class is refreshed from the current item for
										// each custom bar, and the refreshed value is used by
										// later steps and on close.
										oItem = this.olInspector.CurrentItem;
										this.itemClass = Convert.ToInt32(oItem.GetType().InvokeMember("Class",
													BindingFlags.GetProperty
													, null		// no binder
													, oItem
													, null
												));
										Globals.ReleaseComObject(oItem);
										// && binds tighter than ||, so a bar is hidden when its
										// folder does not match or its item types reject the
										// class. Folder mismatch means FolderName differs and is
										// not empty or "*", and folderName is not in FolderNames.
										// Example: FolderName "Tasks", folderName "Inbox", and
										// FolderNames without "Inbox" means hidden. With
										// FolderName "*", the bar is hidden only when the item
										// type is rejected.
										if (
											currentCmdBar.FolderName != folderName 
											&& currentCmdBar.FolderName != string.Empty 
											&& !Globals.CompareOBDELIXStrings(currentCmdBar.FolderName, "*")
											&& currentCmdBar.FolderNames.IndexOf(folderName) < 0
											 || !owner.Owner.CheckOlInspectorItemTypes(currentCmdBar.ItemTypes, this.itemClass)
											)
										{
											currentCmdBar.SetVisible(false);
											// A hidden bar skips install, control activation and
											// built-in control handling.
											continue;
										}
										else
										{
											currentCmdBar.SetVisible(true);
										}
									}
									catch(Exception ex)
									{
										if (oItem != null)
										{
											Globals.ReleaseComObject(oItem);
										}
										owner.Owner.DoError(ex);
										continue;
									}
								}

								// Looks up the live bar object by name, so later steps act on the
								// inspector's current bar.
								currentCmdBar.CommandBarObj = owner.Owner.FindCommandBarObj(currentCmdBar.CommandBarName);
								// A bar that is not yet connected is installed and recorded. An
								// already connected bar has its controls reconnected and is
								// recorded only once.
								if (currentCmdBar._IsConnected == false)
								{
									owner.Owner.InternalAddCmdBar(currentCmdBar, true);
									this.installedCommandBars.Add(currentCmdBar);
								}
								else
								{
									currentCmdBar.ReconnectControls();
									if (this.installedCommandBars.IndexOf(currentCmdBar) < 0)
									{
										this.installedCommandBars.Add(currentCmdBar);
									}
								}
								int i;
								// Tells every advanced control's adapter on this bar about the
								// activated inspector.
								for (i = 0; i < currentCmdBar.Controls.Count; i++)
								{
									if (currentCmdBar.Controls[i] is OBDELIXCommandBarAdvancedControl) 
									{
										(currentCmdBar.Controls[i] as OBDELIXCommandBarAdvancedControl).ControlAdapter.DoInspectorActivate(this.olInspector);
									}
								}
								// Applies the owner's per-item-class scan to this bar's controls.
								owner.Owner.ScanOlInspectorControls(this.itemClass, currentCmdBar.Controls);
								// Re-adds each built-in control whose CommandBar is the current
								// bar.
								foreach (IComponent builtInItem in owner.Owner.GetBuiltInControlTagList().GetValueList())
								{
									if (builtInItem is OBDELIXBuiltInControl)
									{
										if ((builtInItem as OBDELIXBuiltInControl).CommandBar == currentCmdBar)
										{
											owner.Owner.InternalAddBuiltInControl(builtInItem as OBDELIXBuiltInControl);
										}
									}
								}
							}
						}
					}
					catch{}
				}
				// Notifications are raised whether or not bars were processed or an error was
				// swallowed above.
				this.owner.Owner.DoInspectorActivate(this.olInspector, this.folderName);
				if (this.events != null)
					events.DoInspectorActivate(this.olInspector, this.folderName);
				// Clears the shared CommandBarsObj so it does not stay pointed at this inspector's
				// bars after activation.
				this.owner.Owner.CommandBarsObj = null;
			}
			/// <summary>
			/// Saves the bar state under the item class, then detaches the sink. The inspector
			/// parameter is the sink to remove; callers pass this. Removal, unadvise and dispose
			/// happen only if the sink is still in the owner's list, so a second close does
			/// nothing.
			/// </summary>
			internal void DoInspectorClose(OlInspectorEvents_BaseLogic inspector)
			{
				try
				{
					// If the CommandBars value is not a CommandBars instance, the as-cast passes
					// null; any failure during the save is ignored.
					owner.Owner.SaveInspCommandBars(this.olInspector.CommandBars as CommandBars, this.itemClass);
				}
				catch{}
				int index = owner.InspectorList.IndexOf(inspector);
				if (index >= 0)
				{
					owner.InspectorList.RemoveAt(index);
					inspector.RemoveConnection();
					inspector.Dispose();
				}
			}
		}
		#endregion

		#region OlInspectorEventsLogic

		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlInspectorEvents_SinkHelper : OlInspectorEvents_BaseLogic, IInspectorEvents
		{
			/// <summary>
			/// For internal use only
			/// </summary>
			public OlInspectorEvents_SinkHelper(OlInspectorsEvents_SinkHelper owner, int itemClass)
				: base(owner, itemClass)
			{
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			~OlInspectorEvents_SinkHelper()
			{
				// The finalizer goes through Dispose, which is guarded against running twice.
				this.Dispose();
			}

			//==========================================================
			protected override string GetGUID()
			{
				// IID that ConnectTo advises on for the IInspectorEvents interface this class
				// implements.
				return "0006307D-0000-0000-C000-000000000046";
			}

			#region IOlInspectorEvents members

			void IInspectorEvents.Activate()
			{
				// Host Activate event: reapplies bar rules and raises activation notifications.
				DoInspectorActivate();
			}

			void IInspectorEvents.Deactivate()
			{
				// Forwards Deactivate with the folder name captured at connect time.
				this.owner.Owner.DoInspectorDeactivate(this.Inspector, this.FolderName);
				if (this.events != null)
					events.DoInspectorDeactivate(this.Inspector, this.FolderName);
			}

			void IInspectorEvents.Close()
			{
				// The owner and events component are notified first, while Inspector is still
				// held. DoInspectorClose then unadvises and disposes this sink.
				this.owner.Owner.DoInspectorClose(this.Inspector, this.FolderName, this.ItemClass);
				if (this.events != null)
					events.DoInspectorClose(this.Inspector, this.FolderName, this.ItemClass);
				DoInspectorClose(this);
			}
			#endregion

		}
		#endregion

		#region OlInspectorEventsLogic 10+

		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlInspectorEvents_10_SinkHelper : OlInspectorEvents_BaseLogic, IInspectorEvents_10
		{
			/// <summary>
			/// For internal use only
			/// </summary>
			public OlInspectorEvents_10_SinkHelper(OlInspectorsEvents_SinkHelper owner, int itemClass)
				: base(owner, itemClass)
			{
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			~OlInspectorEvents_10_SinkHelper()
			{
				// The finalizer goes through Dispose, which is guarded against running twice.
				this.Dispose();
			}

			//==========================================================
			protected override string GetGUID()
			{
				// IID that ConnectTo advises on for the IInspectorEvents_10 interface this class
				// implements.
				return "0006302A-0000-0000-C000-000000000046";
			}
			#region IOlInspectorEvents Members

			/// <summary>
			/// The _10 interface methods return an int. They return 0 after forwarding, which is
			/// the success result to the host.
			/// </summary>
			int IInspectorEvents_10.Activate()
			{
				DoInspectorActivate();
				return 0;
			}

			int IInspectorEvents_10.Deactivate()
			{
				this.owner.Owner.DoInspectorDeactivate(this.Inspector, this.FolderName);
				if (this.events != null)
					events.DoInspectorDeactivate(this.Inspector, this.FolderName);
				return 0;
			}

			int IInspectorEvents_10.Close()
			{
				// The same close order as the plain sink: notify first, then detach and dispose.
				this.owner.Owner.DoInspectorClose(this.Inspector, this.FolderName, this.ItemClass);
				if (this.events != null)
					events.DoInspectorClose(this.Inspector, this.FolderName, this.ItemClass);
				DoInspectorClose(this);
				return 0;
			}

			/// <summary>
			/// cancel is passed by reference, so the events component can set it to veto the
			/// action. With no events component it is left unchanged.
			/// </summary>
			int IInspectorEvents_10.BeforeMaximize(ref bool cancel)
			{
				if (this.events != null)
					this.events.DoInspectorBeforeMaximize(ref cancel);
				return 0;
			}

			int IInspectorEvents_10.BeforeMinimize(ref bool cancel)
			{
				if (this.events != null)
					this.events.DoInspectorBeforeMinimize(ref cancel);
				return 0;
			}

			int IInspectorEvents_10.BeforeMove(ref bool cancel)
			{
				if (this.events != null)
					this.events.DoInspectorBeforeMove(ref cancel);
				return 0;
			}

			int IInspectorEvents_10.BeforeSize(ref bool cancel)
			{
				if (this.events != null)
					this.events.DoInspectorBeforeSize(ref cancel);
				return 0;
			}

			#endregion
		}

		#endregion

		#region IOlNameSpaceEventsLogic

		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class OlNameSpaceEvents_SinkHelper : INameSpaceEvents, IDisposable
		{
			/// <summary>
			/// Connection point on the namespace object, found in ConnectTo.
			/// </summary>
			private UCOMIConnectionPoint m_oConnectionPoint;
			private int m_Cookie;
			private OBDELIXAddinModule owner;
			private bool disposed = false;

			/// <summary>
			/// Namespace object returned by GetNamespace in ConnectTo; Dispose releases it.
			/// </summary>
			private object _namespace = null;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXOutlookAppEvents instance.
			/// </summary>
			private OBDELIXOutlookAppEvents events = null;

			/// <summary>
			/// For internal use only
			/// </summary>
			public OlNameSpaceEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			~OlNameSpaceEvents_SinkHelper()
			{
				this.Dispose();
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			public void Dispose()
			{
				if (! this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					if (this._namespace != null)
						Globals.ReleaseComObject(this._namespace);
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				GC.SuppressFinalize(this);
			}

			//==========================================================

			internal bool ConnectTo(object app, object events)
			{
				// Refuses to reconnect while already advised.
				if (this.m_Cookie != 0)
				{
					//Call Unadvise first
					return false;
				}

				if (events is OBDELIXOutlookAppEvents)
					this.events = events as OBDELIXOutlookAppEvents;

				try
				{
					// Calls the GetNamespace method late-bound with the single string argument
					// "MAPI".
					this._namespace = app.GetType().InvokeMember("GetNamespace"
															  , BindingFlags.InvokeMethod
															  , null		// no binder
															  , app
															  , new object[]{"MAPI"} //args
													  );
					if (this._namespace != null)
					{
						//This is the IID of the Events interface
						Guid iid = new Guid("0006308C-0000-0000-C000-000000000046");

						// The namespace object is cast to a connection point container; a failed
						// cast is caught and returns false.
						UCOMIConnectionPointContainer cpc = (UCOMIConnectionPointContainer)this._namespace;
						//Find the connection point
						cpc.FindConnectionPoint(ref iid, out this.m_oConnectionPoint);
						if (this.m_oConnectionPoint != null)
						{
							//Advise the connection point
							this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
						}
						cpc = null;
					}
				}
				catch
				{
					return false;
				}
				// Success means only that Advise produced a positive cookie.
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal void RemoveConnection()
			{
				// Does nothing unless connected; an Unadvise failure is ignored, and the
				// connection point is still released and the cookie reset.
				if (this.m_Cookie != 0 && this.m_oConnectionPoint != null)
				{

					//Unadvise the connection point
					try
					{
						this.m_oConnectionPoint.Unadvise(this.m_Cookie);
					}
					catch{}

					//Release the connection point
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}

			#region IOlNameSpaceEvents Members
			/// <summary>
			/// Adds the module's folder property pages for the folder being shown. A page is added
			/// when its folder matches and the owner accepts its item types for the folder's
			/// DefaultItemType.
			/// </summary>
			void INameSpaceEvents.OptionsPagesAdd(object pages, object folder)
			{
				string strFolderName = string.Empty;
				try
				{
					int folderItemType = Convert.ToInt32(folder.GetType().InvokeMember("DefaultItemType",
													  BindingFlags.GetProperty
													  , null		// no binder
													  , folder
													  , null
													));
					strFolderName = owner.GetFullFolderName(folder);
					// An empty full folder name adds no pages, but the events component is still
					// notified.
					if (strFolderName != string.Empty)
					{
						string strTitle = "";
						// Counter for default titles; it advances only when a page has no title.
						// Example: pages titled "Sync", untitled, untitled get the titles "Sync",
						// "New Page 1" and "New Page 2".
						int j = 1;
						foreach (OBDELIXOlFolderPage folderPage in this.owner.FolderPages)
						{
							// A folder matches on an exact name, a "*" wildcard, an empty
							// FolderName, or membership in FolderNames.
							if (folderPage.FolderName == strFolderName 
								|| Globals.CompareOBDELIXStrings(folderPage.FolderName, "*")
								|| folderPage.FolderName == string.Empty
								|| folderPage.FolderNames.IndexOf(strFolderName) >= 0
								)
								if (owner.CheckOlExplorerItemTypes(folderPage.ItemTypes, folderItemType))
								{
									strTitle = "New Page " + j.ToString();
									if (folderPage.PageTitle != string.Empty)
									{
										strTitle = folderPage.PageTitle;
									}
									else
									{
										j ++;
									}
									// Late-bound Add with the page's ProgID and title.
									pages.GetType().InvokeMember("Add"
																  , BindingFlags.InvokeMethod
																  , null		// no binder
																  , pages
																  , new object[]{
																				folderPage.PageProgID, strTitle
																			}
														  );
								}
						}
					}
				}
				catch(Exception ex)
				{
					// Errors are reported through DoError; the pages added before the error
					// remain.
					owner.DoError(ex);
				}
				if (events != null)
					events.DoNamespaceOptionPagesAdd(pages, folder);
				// Both COM arguments are released after the events component has been called, so
				// its handler runs before they are released.
				Globals.ReleaseComObject(folder);
				Globals.ReleaseComObject(pages);
			}
			#endregion
		}
		#endregion
		
		#region IExcelApplicationEventsLogic
		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class ExcelApplicationEvents_SinkHelper : IExcelApplicationEvents, IDisposable
		{
			/// <summary>
			/// Connection point found directly on the application object.
			/// </summary>
			private UCOMIConnectionPoint m_oConnectionPoint;
			private int m_Cookie;
			private OBDELIXAddinModule owner;
			private bool disposed = false;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXExcelAppEvents instance; every
			/// forward is null-checked.
			/// </summary>
			private OBDELIXExcelAppEvents events = null;

			/// <summary>
			/// For internal use only
			/// </summary>
			public ExcelApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			~ExcelApplicationEvents_SinkHelper()
			{
				this.Dispose();
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			public void Dispose()
			{
				if (! this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				GC.SuppressFinalize(this);
			}

			internal OBDELIXAddinModule Owner
			{
				get { return this.owner; }
			}

			//==========================================================

			/// <summary>
			/// For internal use only
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				// Refuses to reconnect while already advised.
				if (this.m_Cookie != 0)
				{
					//Call Unadvise first
					return false;
				}

				if (events is OBDELIXExcelAppEvents)
					this.events = events as OBDELIXExcelAppEvents;

				try
				{
					//This is the IID of the Excel application's AppEvents interface 
					// IID 00024413-0000-0000-C000-000000000046
					Guid iid = new Guid("00024413-0000-0000-C000-000000000046");

					// Unlike the other sinks, the application object itself is the connection
					// point container; no sub-object is fetched.
					UCOMIConnectionPointContainer cpc = (UCOMIConnectionPointContainer)app;
					//Find the connection point
					cpc.FindConnectionPoint(ref iid, out this.m_oConnectionPoint);
					if (this.m_oConnectionPoint != null)
					{
						//Advise the connection point
						this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
					}
					cpc = null;
				}
				catch
				{
					return false;
				}
				// Success means only that Advise produced a positive cookie.
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// For internal use only
			/// </summary>
			internal void RemoveConnection()
			{
				// Does nothing unless connected; an Unadvise failure is ignored, and the
				// connection point is still released and the cookie reset.
				if (this.m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					//Unadvise the connection point
					try
					{
						this.m_oConnectionPoint.Unadvise(this.m_Cookie);
					}
					catch{}

					//Release the connection point
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// Forwards only. The caller keeps ownership of workbook, which is why the interface
			/// wrapper below releases it.
			/// </summary>
			internal void DoNewWorkbook(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoNewWorkbook(workbook);
				}
			}
			#region IExcelApplicationEvents

			/// <summary>
			/// Pattern for the event methods below: forward to the events component if present,
			/// then release every COM argument. Handlers must not keep these references after
			/// returning.
			/// </summary>
			void IExcelApplicationEvents.NewWorkbook(object workbook)
			{
				DoNewWorkbook(workbook);
				Globals.ReleaseComObject(workbook);
			}

			void IExcelApplicationEvents.SheetSelectionChange(object sheet, object range)
			{
				if (this.events != null)
				{
					this.events.DoSheetSelectionChange(sheet, range);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(range);
			}

			/// <summary>
			/// cancel is passed by reference so the events component can veto the double-click; it
			/// is unchanged when there is no events component.
			/// </summary>
			void IExcelApplicationEvents.SheetBeforeDoubleClick(object sheet, object range, ref bool cancel)
			{
				if (this.events != null)
				{
					this.events.DoSheetBeforeDoubleClick(sheet, range, ref cancel);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(range);
			}

			/// <summary>
			/// cancel is passed by reference so the events component can veto the right-click.
			/// </summary>
			void IExcelApplicationEvents.SheetBeforeRightClick(object sheet, object range, ref bool cancel)
			{
				if (this.events != null)
				{
					this.events.DoSheetBeforeRightClick(sheet, range, ref cancel);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(range);
			}

			void IExcelApplicationEvents.SheetActivate(object sheet)
			{
				if (this.events != null)
				{
					this.events.DoSheetActivate(sheet);
				}
				Globals.ReleaseComObject(sheet);
			}

			void IExcelApplicationEvents.SheetDeactivate(object sheet)
			{
				if (this.events != null)
				{
					this.events.DoSheetDeactivate(sheet);
				}
				Globals.ReleaseComObject(sheet);
			}

			void IExcelApplicationEvents.SheetCalculate(object sheet)
			{
				if (this.events != null)
				{
					this.events.DoSheetCalculate(sheet);
				}
				Globals.ReleaseComObject(sheet);
			}

			void IExcelApplicationEvents.SheetChange(object sheet, object range)
			{
				if (this.events != null)
				{
					this.events.DoSheetChange(sheet, range);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(range);
			}

			/// <summary>
			/// Unlike DoWorkbookActivate and DoWindowActivate, this method releases workbook
			/// itself, so a caller passes ownership of it.
			/// </summary>
			internal void DoWorkbookOpen(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookOpen(workbook);
				}
				Globals.ReleaseComObject(workbook);
			}
			void IExcelApplicationEvents.WorkbookOpen(object workbook)
			{
				DoWorkbookOpen(workbook);
			}

			/// <summary>
			/// Forwards only; the caller releases workbook.
			/// </summary>
			internal void DoWorkbookActivate(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookActivate(workbook);
				}
			}
			void IExcelApplicationEvents.WorkbookActivate(object workbook)
			{
				DoWorkbookActivate(workbook);
				Globals.ReleaseComObject(workbook);
			}

			void IExcelApplicationEvents.WorkbookDeactivate(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookDeactivate(workbook);
				}
				Globals.ReleaseComObject(workbook);
			}

			/// <summary>
			/// cancel is passed by reference so the events component can stop the close.
			/// </summary>
			void IExcelApplicationEvents.WorkbookBeforeClose(object workbook, ref bool cancel)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookBeforeClose(workbook, ref cancel);
				}
				Globals.ReleaseComObject(workbook);
			}

			/// <summary>
			/// saveAsUI is passed through unchanged, and cancel by reference so the save can be
			/// vetoed.
			/// </summary>
			void IExcelApplicationEvents.WorkbookBeforeSave(object workbook, bool saveAsUI, ref bool cancel)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookBeforeSave(workbook, saveAsUI, ref cancel);
				}
				Globals.ReleaseComObject(workbook);
			}

			/// <summary>
			/// cancel is passed by reference so the events component can stop printing.
			/// </summary>
			void IExcelApplicationEvents.WorkbookBeforePrint(object workbook, ref bool cancel)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookBeforePrint(workbook, ref cancel);
				}
				Globals.ReleaseComObject(workbook);
			}

			void IExcelApplicationEvents.WorkbookNewSheet(object workbook, object sheet)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookNewSheet(workbook, sheet);
				}
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(sheet);
			}

			void IExcelApplicationEvents.WorkbookAddinInstall(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookAddinInstall(workbook);
				}
				Globals.ReleaseComObject(workbook);
			}

			void IExcelApplicationEvents.WorkbookAddinUninstall(object workbook)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookAddinUninstall(workbook);
				}
				Globals.ReleaseComObject(workbook);
			}

			void IExcelApplicationEvents.WindowResize(object workbook, object window)
			{
				if (this.events != null)
				{
					this.events.DoWindowResize(workbook, window);
				}
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(window);
			}

			/// <summary>
			/// Forwards only; the caller releases workbook and window.
			/// </summary>
			internal void DoWindowActivate(object workbook, object window)
			{
				if (this.events != null)
				{
					this.events.DoWindowActivate(workbook, window);
				}
			}
			void IExcelApplicationEvents.WindowActivate(object workbook, object window)
			{
				DoWindowActivate(workbook, window);
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(window);
			}

			void IExcelApplicationEvents.WindowDeactivate(object workbook, object window)
			{
				if (this.events != null)
				{
					this.events.DoWindowDeactivate(workbook, window);
				}
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(window);
			}

			void IExcelApplicationEvents.SheetFollowHyperlink(object sheet, object hyperlink)
			{
				if (this.events != null)
				{
					this.events.DoSheetFollowHyperlink(sheet, hyperlink);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(hyperlink);
			}

			void IExcelApplicationEvents.SheetPivotTableUpdate(object sheet, object target)
			{
				if (this.events != null)
				{
					this.events.DoSheetPivotTableUpdate(sheet, target);
				}
				Globals.ReleaseComObject(sheet);
				Globals.ReleaseComObject(target);
			}

			void IExcelApplicationEvents.WorkbookPivotTableCloseConnection(object workbook, object target)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookPivotTableCloseConnection(workbook, target);
				}
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(target);
			}

			void IExcelApplicationEvents.WorkbookPivotTableOpenConnection(object workbook, object target)
			{
				if (this.events != null)
				{
					this.events.DoWorkbookPivotTableOpenConnection(workbook, target);
				}
				Globals.ReleaseComObject(workbook);
				Globals.ReleaseComObject(target);
			}

			#endregion
		}

		#endregion

		#region IProjectApplicationEventsLogic
		/// <summary>
		/// For internal use only
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public partial class ProjectApplicationEvents_SinkHelper : IProjectApplicationEvents, IDisposable
		{
			/// <summary>
			/// Connection point, Advise cookie and owning module for the project application sink,
			/// matching the fields of the other sinks.
			/// </summary>
			private UCOMIConnectionPoint m_oConnectionPoint;
			private int m_Cookie;
			private OBDELIXAddinModule owner;
		}
		#endregion

	}
	#endregion
}
