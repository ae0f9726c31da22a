/*
 * Finds command bars and controls through the host's command bar collection, polls Access for
 * database and current-object changes, identifies the host application, reports errors, tests
 * Outlook item kinds against flag masks, and removes command bars and controls left in the
 * registry. The lookup helpers fill CommandBarsObj lazily through GetAppCommandBars. That method
 * depends on applicationType, so SetHostApplication must run before any lookup can succeed.
 * AccessTick keeps timerLocked, dbLoaded, dbFullName and the current-object fields from one tick
 * to the next. FindDebris compares registry subkeys with the cmdByName and crlByTag lists and
 * deletes whatever is no longer listed there.
 */
using System;
using System.Runtime.InteropServices;
using Extensibility;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Office.Core;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Configuration.Install;

namespace ObroVik.MSO
{
	public partial class OBDELIXAddinModule : Installer, IDTExtensibility2
	{
		/// <summary>
		/// Gets the host's command bar collection on first use and caches it in CommandBarsObj.
		/// Returns the bar with the given name, or null when the collection can't be obtained or
		/// the indexer throws, for example because no bar has that name.
		/// </summary>
		public object FindCommandBarObj(string cmdBarName)
		{
			if(CommandBarsObj == null)
				CommandBarsObj = GetAppCommandBars();
			if(CommandBarsObj != null)
				try
				{
					return (CommandBarsObj as _CommandBars)[cmdBarName];
				}
				catch{}
			return null;
		}
		/// <summary>
		/// Searches one bar and its sub-controls (the last argument is true) for a control with
		/// this id. A null, Type.Missing or msoControlCustom type is passed as Type.Missing, so the
		/// search does not filter by type; any other value must be castable to MsoControlType. A
		/// null bar, a non-CommandBar argument or any COM error gives null.
		/// </summary>
		public object FindControlObj(object cmdBar, object type, int id)
		{
			if(cmdBar != null)
				try
				{
					if(type != null && type != Type.Missing && !type.Equals(MsoControlType.msoControlCustom))
						return (cmdBar as CommandBar).FindControl((MsoControlType)type, id, Type.Missing, Type.Missing, true);
					else
						return (cmdBar as CommandBar).FindControl(Type.Missing, id, Type.Missing, Type.Missing, true);
				}
				catch{}
			return null;
		}
		/// <summary>
		/// Same search as the id overload above, but matching on the control's tag instead of its
		/// id; the type argument is treated the same way.
		/// </summary>
		public object FindControlObj(object cmdBar, object type, string tag)
		{
			if(cmdBar != null)
				try
				{
					if(type != null && type != Type.Missing && !type.Equals(MsoControlType.msoControlCustom))
						return (cmdBar as CommandBar).FindControl((MsoControlType)type, Type.Missing, tag, Type.Missing, true);
					else
						return (cmdBar as CommandBar).FindControl(Type.Missing, Type.Missing, tag, Type.Missing, true);
				}
				catch{}
			return null;
		}
		/// <summary>
		/// Searches across every bar through icmdBars once CommandBarsObj is available. This
		/// FindControl overload takes no recursion flag, and any exception gives null.
		/// </summary>
		public object FindControlObj(object type, int id)
		{
			if(CommandBarsObj == null)
				CommandBarsObj = GetAppCommandBars();
			if(CommandBarsObj != null)
				try
				{
					if(type != null && type != Type.Missing && !type.Equals(MsoControlType.msoControlCustom))
						return icmdBars.FindControl((MsoControlType)type, id, Type.Missing, Type.Missing);
					else
						return icmdBars.FindControl(Type.Missing, id, Type.Missing, Type.Missing);
				}
				catch{}
			return null;
		}
		/// <summary>
		/// Same search across every bar as the overload above, but matching on the tag; a failed
		/// collection fetch or any COM error gives null.
		/// </summary>
		public object FindControlObj(object type, string tag)
		{
			if(CommandBarsObj == null)
				CommandBarsObj = GetAppCommandBars();
			if(CommandBarsObj != null)
				try
				{
					if(type != null && type != Type.Missing && !type.Equals(MsoControlType.msoControlCustom))
						return icmdBars.FindControl((MsoControlType)type, Type.Missing, tag, Type.Missing);
					else
						return icmdBars.FindControl(Type.Missing, Type.Missing, tag, Type.Missing);
				}
				catch{}
			return null;
		}
		/// <summary>
		/// Always returns null here; since the method is virtual, a derived class can supply a
		/// container instead.
		/// </summary>
		public virtual IContainer GetContainer()
		{
			return null;
		}
		internal Type ControlAdapterClass
		{
			get
			{
				// At run time, picks the adapter type from obdelixControlAdapterClasses at the
				// index that IndexOfApp gives for HostType. In design mode it returns null.
				if(!this.DesignMode)
					return obdelixControlAdapterClasses[this.IndexOfApp(this.HostType)];
				return null;
			}
		}
		/// <summary>
		/// Returns the module's own list object, not a copy, so changes a caller makes show up in
		/// the module's tag lookups.
		/// </summary>
		internal SortedList GetControlTagList()
		{
			return crlByTag;
		}
		/// <summary>
		/// Returns the module's own built-in control list, not a copy.
		/// </summary>
		internal SortedList GetBuiltInControlTagList()
		{
			return builtInByTag;
		}
		/// <summary>
		/// Returns the module's own name-to-bar list, not a copy; FindDebris reads the same list.
		/// </summary>
		internal SortedList GetCommandBarByNameList()
		{
			return cmdByName;
		}
		/// <summary>
		/// Timer handler that polls Access through late binding. The timerLocked flag makes a tick
		/// that arrives while the previous one is still running return at once. Without it, a
		/// handler or message box that pumps messages could re-enter the poll and raise events
		/// twice.
		/// </summary>
		private void AccessTick(object sender, EventArgs e) 
		{
			if(timerLocked)
				return;

			timerLocked = true;

			object currentProject = null;
			try
			{
				// A null CurrentProject leaves all state untouched for this tick.
				currentProject= applicationObject.GetType().InvokeMember("CurrentProject", BindingFlags.GetProperty, null, applicationObject, null);
				if(currentProject!=null)
				{
					string fullName = "";
					bool isConnected = false;
					// If IsConnected throws, both values keep their defaults and the project
					// counts as not connected. If only FullName throws, the project counts as
					// connected under an empty name.
					try
					{
						isConnected = Convert.ToBoolean(currentProject.GetType().InvokeMember("IsConnected", BindingFlags.GetProperty, null, currentProject, null));
						fullName = Convert.ToString(currentProject.GetType().InvokeMember("FullName", BindingFlags.GetProperty, null, currentProject, null));
					}
					catch{}
					if(isConnected)
					{
						// Another database replaced the loaded one: the old one is closed and its
						// bar references cleared before the open branch below runs for the new
						// name. For example, with dbFullName "A" and fullName "B", DoCloseDatabase
						// fires for A and then DoOpenDatabase fires for B.
						if(dbLoaded && dbFullName != fullName)
						{
							if(evtByName["Microsoft Access Events"] is OBDELIXAccessAppEvents)
								(evtByName["Microsoft Access Events"] as OBDELIXAccessAppEvents).DoCloseDatabase();
							this.ClearAccessCommandBarsInterfaces();
						}
						// The open branch runs on the first connected tick or after a name change.
						// Only the first OBDELIXAccessAppEvents component found is registered,
						// under its ClassName. The event is then looked up under the fixed key
						// "Microsoft Access Events", so it fires only when ClassName equals that
						// key.
						if(!dbLoaded || dbFullName != fullName)
						{
							dbLoaded = true;
							if(obdelixComponents!=null)
								foreach(System.ComponentModel.IComponent component in obdelixComponents.Components)
								{
									if(component is OBDELIXAccessAppEvents)
									{
										(component as OBDELIXAccessAppEvents).AddinModule = this;
										evtByName[(component as OBDELIXAccessAppEvents).ClassName] = component;
										break;
									}
								}
							if(evtByName["Microsoft Access Events"] is OBDELIXAccessAppEvents)
								(evtByName["Microsoft Access Events"] as OBDELIXAccessAppEvents).DoOpenDatabase();
							dbFullName = fullName;
							try
							{
								// Install runs on each database open, and any exception it throws
								// is discarded so the poll goes on.
								this.Install();
							}
							catch{}
						}
						else
						{
							// Same database as before: reads the current object's name and type.
							// The state comes from SysCmd with the arguments 10, type and name,
							// and is read only when the name is non-empty. A failed read keeps the
							// defaults set here.
							string name = null;
							OBDELIXAcObjectType type = OBDELIXAcObjectType.obdelixAcDefault;
							OBDELIXAcObjectState state = OBDELIXAcObjectState.acObjStateDefault;
							try
							{
								name = Convert.ToString(applicationObject.GetType().InvokeMember("CurrentObjectName", BindingFlags.GetProperty, null, applicationObject, null));
								type = (OBDELIXAcObjectType)Convert.ToInt32(applicationObject.GetType().InvokeMember("CurrentObjectType", BindingFlags.GetProperty, null, applicationObject, null));
								if(name != null && name != string.Empty)
									state = (OBDELIXAcObjectState)Convert.ToInt32(applicationObject.GetType().InvokeMember("SysCmd", BindingFlags.InvokeMethod, null, applicationObject, new object[]{10, type, name}));
							}
							catch{}
							// Any change in name, type or state stores the new values and raises
							// DoCurrentObjectChanged once. Each tick with nothing changed raises
							// DoAccessIdle instead.
							if(name != currentObjectName ||
								type != currentObjectType ||
								state != currentObjectState)
							{
								currentObjectName = name;
								currentObjectType = type;
								currentObjectState = state;
								if(evtByName["Microsoft Access Events"] is OBDELIXAccessAppEvents)
									(evtByName["Microsoft Access Events"] as OBDELIXAccessAppEvents).DoCurrentObjectChanged(currentObjectName, currentObjectType, currentObjectState);
							}
							else if(evtByName["Microsoft Access Events"] is OBDELIXAccessAppEvents)
								(evtByName["Microsoft Access Events"] as OBDELIXAccessAppEvents).DoAccessIdle();
						}
					}
					else if(dbLoaded)
					{
						// Connected to not connected while loaded: clearing dbLoaded makes the
						// close fire once per change, not on every later tick.
						dbLoaded = false;
						dbFullName = fullName;
						if(evtByName["Microsoft Access Events"] is OBDELIXAccessAppEvents)
							(evtByName["Microsoft Access Events"] as OBDELIXAccessAppEvents).DoCloseDatabase();
						this.ClearAccessCommandBarsInterfaces();
					}
				}
			}
			finally
			{
				// The project object is fetched fresh on every tick, so it is released here each
				// time; the poll is unlocked even when a read or a handler throws.
				Globals.ReleaseComObject(currentProject);
				timerLocked = false;
			}
		}
		/// <summary>
		/// Sets the cached COM reference to null on every command bar, control and built-in control
		/// component; other component kinds are left alone.
		/// </summary>
		private void ClearAccessCommandBarsInterfaces()
		{
			if(obdelixComponents!=null)
				foreach(System.ComponentModel.IComponent component in obdelixComponents.Components)
				{
					if(component is OBDELIXCommandBar)
						(component as OBDELIXCommandBar).CommandBarObj = null;
					else if (component is OBDELIXCommandBarControl)
						(component as OBDELIXCommandBarControl).ControlObj = null;
					else if (component is OBDELIXBuiltInControl)
						(component as OBDELIXBuiltInControl).ControlObj = null;
				}
		}
		/// <summary>
		/// Reads the host's Name and falls back to ProductName when Name is null or throws. Each
		/// entry is tried by its name and then by its key, and the first index that matches wins.
		/// </summary>
		private void SetHostApplication()
		{
			object appName = null;
			try{appName = applicationObject.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, applicationObject, null);}catch{}
			if(appName == null)
				try{appName = applicationObject.GetType().InvokeMember("ProductName", BindingFlags.GetProperty, null, applicationObject, null);}catch{}
			if(appName != null)
			{
				applicationName = (string)appName;
				int i;
				for (i = 0; i < Consts.obdelixOfficeAppNames.Length; i++)
				{
					int j = Globals.IndexOfOBDELIXString(applicationName, Consts.obdelixOfficeAppNames[i]);
					if(j == -1)
						j = Globals.IndexOfOBDELIXString(applicationName, Consts.obdelixOfficeAppKeys[i]);
					if(j >=0)
					{
						// On a match, applicationName is replaced by the listed name, so later
						// comparisons see that form rather than the raw host string.
						this.applicationName = Consts.obdelixOfficeAppNames[i];
						System.Reflection.FieldInfo[] fields = applicationType.GetType().GetFields(BindingFlags.GetField | BindingFlags.Public | BindingFlags.Static);
						// The match index i into obdelixOfficeAppNames is reused as an index into the
						// public static fields of the host-type enum, so the enum members must
						// keep the same order as obdelixOfficeAppNames and obdelixOfficeAppKeys.
						this.applicationType = (OBDELIXOfficeHostApp)(fields[i].GetValue(this.applicationType));
						break;
					}
				}
				// If no entry matched, or the matched field is ohaNone, the user is warned;
				// applicationType then keeps whatever value it had before.
				if(this.applicationType == OBDELIXOfficeHostApp.ohaNone)
					System.Windows.Forms.MessageBox.Show("Unknown application (" + appName + ").", "ObroVik .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
				System.Windows.Forms.MessageBox.Show("Unknown application (" + appName + ").", "ObroVik .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// MapPoint always gets null. Outlook takes its bars from ActiveWindow, and only when at
		/// least one explorer or inspector is open; every other host reads the application's
		/// CommandBars. Any exception gives null.
		/// </summary>
		internal _CommandBars GetAppCommandBars()
		{
			if(this.applicationType != OBDELIXOfficeHostApp.ohaMapPoint)
				try
				{
					if(this.applicationType == OBDELIXOfficeHostApp.ohaOutlook)
					{
						object exp = null, insp = null, win = null;
						try
						{
							exp = applicationObject.GetType().InvokeMember("Explorers", BindingFlags.GetProperty, null, applicationObject, null);
							insp = applicationObject.GetType().InvokeMember("Inspectors", BindingFlags.GetProperty, null, applicationObject, null);
							int explorerCount=0, inspectorCount=0;
							if(exp!=null)
								explorerCount = Convert.ToInt32(exp.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, exp, null));
							if(insp!=null)
								inspectorCount = Convert.ToInt32(insp.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, insp, null));
							// For example, Outlook with zero explorers and zero inspectors returns
							// null. CommandBarsObj then stays null, and the next lookup tries
							// again.
							if(explorerCount > 0 || inspectorCount > 0)
							{
								object bars = null;
								win = applicationObject.GetType().InvokeMember("ActiveWindow", BindingFlags.GetProperty, null, applicationObject, null);
								if(win!=null)
								{
									bars = win.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, win, null);
									if(bars != null)
										return bars as _CommandBars;
								}
							}
							return null;
						}
						finally
						{
							// The window, inspectors and explorers objects are released on every
							// path. The returned bar collection is not released here, because the
							// caller keeps it.
							if(win!=null)
								Globals.ReleaseComObject(win);
							if(insp!=null)
								Globals.ReleaseComObject(insp);
							if(exp!=null)
								Globals.ReleaseComObject(exp);
						}
					}
					return applicationObject.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, applicationObject, null) as _CommandBars;
				}
				catch{}
			return null;
		}
		/// <summary>
		/// OnError subscribers can set Handled to stop the message box. Otherwise the box shows the
		/// module's type name with the exception message and uses e.Source as its title.
		/// </summary>
		internal void DoError(System.Exception e)
		{
			OBDELIXErrorEventArgs eventArgs = new OBDELIXErrorEventArgs(e);
			if(OnError!=null)
				OnError(eventArgs);
			if(!eventArgs.Handled)
				System.Windows.Forms.MessageBox.Show(string.Format("{0} error: the add-in has fired an exception. ", this.GetType().Name) + e.Message,
					e.Source, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
			/// <summary>
			/// Maps an OlItemType value to the matching flag and returns true only when all bits of
			/// that flag are set in items. An item value with no case returns false. For example,
			/// with items set to olMailItem|olTaskItem and item set to
			/// (int)OlItemType.olContactItem, the contact flag is not set, so the result is false.
			/// </summary>
			internal bool CheckOlExplorerItemTypes(OBDELIXOlExplorerItemTypes items, int item)
			{
				bool res = false;
				switch(item)
				{
					case (int)OlItemType.olMailItem:
						if((items & OBDELIXOlExplorerItemTypes.olMailItem) == OBDELIXOlExplorerItemTypes.olMailItem)
							return true; 
						else
							return false;
					case (int)OlItemType.olAppointmentItem:
						if((items & OBDELIXOlExplorerItemTypes.olAppointmentItem) == OBDELIXOlExplorerItemTypes.olAppointmentItem)
							return true;
						else
							return false;
					case (int)OlItemType.olContactItem:
						if((items & OBDELIXOlExplorerItemTypes.olContactItem) == OBDELIXOlExplorerItemTypes.olContactItem)
							return true;
						else
							return false;
					case (int)OlItemType.olTaskItem:
						if((items & OBDELIXOlExplorerItemTypes.olTaskItem) == OBDELIXOlExplorerItemTypes.olTaskItem)
							return true;
						else
							return false;
					case (int)OlItemType.olJournalItem:
						if((items & OBDELIXOlExplorerItemTypes.olJournalItem) == OBDELIXOlExplorerItemTypes.olJournalItem)
							return true;
						else
							return false;
					case (int)OlItemType.olNoteItem:
						if((items & OBDELIXOlExplorerItemTypes.olNoteItem) == OBDELIXOlExplorerItemTypes.olNoteItem)
							return true;
						else
							return false;
					case (int)OlItemType.olPostItem:
						if((items & OBDELIXOlExplorerItemTypes.olPostItem) == OBDELIXOlExplorerItemTypes.olPostItem)
							return true;
						else
							return false;
					case (int)OlItemType.olDistributionListItem:
						if((items & OBDELIXOlExplorerItemTypes.olDistributionListItem) == OBDELIXOlExplorerItemTypes.olDistributionListItem)
							return true;
						else
							return false;
				}
				return res;
			}
		/// <summary>
		/// Same test as above for inspector items, keyed by Outlook object class values. A class
		/// with no case, or a flag missing from items, returns false.
		/// </summary>
		internal bool CheckOlInspectorItemTypes(OBDELIXOlInspectorItemTypes items, int item)
		{
			bool res = false;
			switch(item)
			{
				case (int)OutlookNativeObjectClasses.olRecipient:
					if((items & OBDELIXOlInspectorItemTypes.olRecipient) == OBDELIXOlInspectorItemTypes.olRecipient)
						return true; 
					else
						return false;
				case (int)OutlookNativeObjectClasses.olAppointment:
					if((items & OBDELIXOlInspectorItemTypes.olAppointment) == OBDELIXOlInspectorItemTypes.olAppointment)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMeetingRequest:
					if((items & OBDELIXOlInspectorItemTypes.olMeetingRequest) == OBDELIXOlInspectorItemTypes.olMeetingRequest)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMeetingCancellation:
					if((items & OBDELIXOlInspectorItemTypes.olMeetingCancellation) == OBDELIXOlInspectorItemTypes.olMeetingCancellation)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMeetingResponseNegative:
					if((items & OBDELIXOlInspectorItemTypes.olMeetingResponseNegative) == OBDELIXOlInspectorItemTypes.olMeetingResponseNegative)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMeetingResponsePositive:
					if((items & OBDELIXOlInspectorItemTypes.olMeetingResponsePositive) == OBDELIXOlInspectorItemTypes.olMeetingResponsePositive)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMeetingResponseTentative:
					if((items & OBDELIXOlInspectorItemTypes.olMeetingResponseTentative) == OBDELIXOlInspectorItemTypes.olMeetingResponseTentative)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olContact:
					if((items & OBDELIXOlInspectorItemTypes.olContact) == OBDELIXOlInspectorItemTypes.olContact)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olJournal:
					if((items & OBDELIXOlInspectorItemTypes.olJournal) == OBDELIXOlInspectorItemTypes.olJournal)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olMail:
					if((items & OBDELIXOlInspectorItemTypes.olMail) == OBDELIXOlInspectorItemTypes.olMail)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olPost:
					if((items & OBDELIXOlInspectorItemTypes.olPost) == OBDELIXOlInspectorItemTypes.olPost)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olTask:
					if((items & OBDELIXOlInspectorItemTypes.olTask) == OBDELIXOlInspectorItemTypes.olTask)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olTaskRequest:
					if((items & OBDELIXOlInspectorItemTypes.olTaskRequest) == OBDELIXOlInspectorItemTypes.olTaskRequest)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olTaskRequestUpdate:
					if((items & OBDELIXOlInspectorItemTypes.olTaskRequestUpdate) == OBDELIXOlInspectorItemTypes.olTaskRequestUpdate)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olTaskRequestAccept:
					if((items & OBDELIXOlInspectorItemTypes.olTaskRequestAccept) == OBDELIXOlInspectorItemTypes.olTaskRequestAccept)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olTaskRequestDecline:
					if((items & OBDELIXOlInspectorItemTypes.olTaskRequestDecline) == OBDELIXOlInspectorItemTypes.olTaskRequestDecline)
						return true;
					else
						return false;
				case (int)OutlookNativeObjectClasses.olDistributionList:
					if((items & OBDELIXOlInspectorItemTypes.olDistributionList) == OBDELIXOlInspectorItemTypes.olDistributionList)
						return true;
					else
						return false;
			}
			return res;
		}
		/// <summary>
		/// Runs two passes under the add-in's key in HKEY_CURRENT_USER. The first pass removes each
		/// CommandBars entry whose bar is no longer defined, together with its controls and, for a
		/// custom bar, the bar itself. The second pass removes each Controls entry whose tag is
		/// missing from crlByTag, along with that control.
		/// </summary>
		private void FindDebris()
		{
			bool find;
			CommandBar bar;
			CommandBarControl ctrl;
			RegistryKey key1 = null, key2 = null, key3 = null, key4 =  null;
			try
			{
				key1 = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\CommandBars", true);
				if(key1!=null)
				{
					string barName = string.Empty;
					string[] barNames = key1.GetSubKeyNames();
					for (int j = 0; j < barNames.Length; j++) 
					{
						key2 = key1.OpenSubKey(barNames[j]);
						if(key2!=null)
						{
							// Each CommandBars subkey is named by the bar's tag and holds the bar
							// name as its default value; a bar is kept only when a current
							// OBDELIXCommandBar with that name has the same tag.
							barName = (string)key2.GetValue("", string.Empty);
							key2.Close();
							key2 = null;
							find = false;
							if(cmdByName[barName] is OBDELIXCommandBar && Globals.CompareOBDELIXStrings((cmdByName[barName] as OBDELIXCommandBar).CommandBarTag, barNames[j]))
								find = true;
							if(!find)
							{
								// The registry entry goes first. The false argument means a subkey
								// that is already gone throws no exception.
								key1.DeleteSubKey(barNames[j], false);
								bar = FindCommandBarObj(barName) as CommandBar;
								if(bar!=null)
								{
									try
									{
										key3 = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls", true);
										if(key3!=null)
										{
											string ctrlName;
											string[] ctrlNames = key3.GetSubKeyNames();
											for (int i = 0; i < ctrlNames.Length; i++) 
											{
												key4 = key3.OpenSubKey(ctrlNames[i], true);
												if(key4!=null)
												{
													ctrlName = (string)key4.GetValue("CommandBarName", string.Empty);
													key4.Close();
													key4 = null;
													// Controls subkeys are named by tag. A control is
													// looked for on this bar first, and across all bars
													// if it isn't found there.
													if(ctrlName == barName)
													{
														key3.DeleteSubKey(ctrlNames[i], false);
														ctrl = this.FindControlObj(bar, Type.Missing, ctrlNames[i]) as CommandBarControl;
														if(ctrl == null)
															ctrl = this.FindControlObj(Type.Missing, ctrlNames[i]) as CommandBarControl;
														// Popups go to DeletePopup; every other control type
														// is deleted directly.
														if(ctrl!=null)
															if(ctrl.Type == MsoControlType.msoControlPopup)
																DeletePopup(ctrl as CommandBarPopup);
															else
																ctrl.Delete(false);
													}
												}
											}
											key3.Close();
										}
									}
									catch
									{
										if(key4!=null)
											key4.Close();
										if(key3!=null)
											key3.Close();	
									}
									// A built-in bar stays, with only the controls listed for it
									// removed above. A custom bar is emptied and then deleted; an
									// error while emptying is ignored, so bar.Delete still runs.
									if(!bar.BuiltIn)
									{
										try
										{
											// Backwards, so the 1-based positions of the controls still to go stay valid.
											for(int i = bar.Controls.Count; i >= 1; i--)
											{
												if(bar.Controls[i].Type == MsoControlType.msoControlPopup)
													DeletePopup(bar.Controls[i] as CommandBarPopup);
												else
													bar.Controls[i].Delete(false);
											}
										}
										catch{}
										bar.Delete();
									}
								}
							}
						}
					}
					key1.Close();
				}
			}
			catch
			{
				// An exception ends the first pass and closes whichever keys are still open. The
				// second pass below still runs, because it has its own try.
				if(key2!=null)
					key2.Close();
				if(key1!=null)
					key1.Close();
			}
			// Reset so the second pass's catch never closes a key object left over from the first
			// pass.
			key1 = null;
			key2 = null;
			key3 = null;
			key4 = null;
			try
			{
				key1 = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls", true);
				if(key1!=null)
				{
					string ctrlName = string.Empty;
					string[] ctrlNames = key1.GetSubKeyNames();
					for (int i = 0; i < ctrlNames.Length; i++) 
					{
						// The SortedList indexer returns null for a missing key, so only tags that
						// no current control owns are removed.
						if(crlByTag[ctrlNames[i]] == null)
						{
							key2 = key1.OpenSubKey(ctrlNames[i], true);
							if(key2!=null)
							{
								ctrlName = (string)key2.GetValue("CommandBarName", string.Empty);
								key2.Close();
								key2 = null;
								key1.DeleteSubKey(ctrlNames[i], false);
							}
							ctrl = null;
							// Looks on the bar named in the entry first, then across all bars if
							// the control isn't there.
							bar = this.FindCommandBarObj(ctrlName) as CommandBar;
							if(bar!=null)
								ctrl = this.FindControlObj(bar, Type.Missing, ctrlNames[i]) as CommandBarControl;
							if(ctrl == null)
								ctrl = this.FindControlObj(Type.Missing, ctrlNames[i]) as CommandBarControl;
							if(ctrl!=null)
								if(ctrl.Type == MsoControlType.msoControlPopup)
									DeletePopup(ctrl as CommandBarPopup);
								else
									ctrl.Delete(false);
						}
					}
					key1.Close();
				}
			}
			catch
			{
				if(key2!=null)
					key2.Close();
				if(key1!=null)
					key1.Close();
			}
		}
	}
}
