/*
 * Puts the add-in's command bars and built-in control hooks into the host application's command
 * bars, clears popups out of them, and at uninstall removes everything from every supported and
 * installed host. It also reads facts from the registry: the current Excel version, whether a
 * host's ProgID is registered, and the add-in's key path per host. For Outlook it builds a
 * folder's full path, forwards explorer and inspector events to the module's events with errors
 * sent to DoError, and saves and loads the positions of temporary bars under the add-in's
 * Positions key. The methods share the module's CommandBarsObj (fetched with GetAppCommandBars
 * when null), applicationObject, progID, applicationType, startMode and the lists cmdByIndex and
 * builtInByTag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Win32;

namespace ObroVik.MSO
{
	public partial class OBDELIXAddinModule : System.Configuration.Install.Installer, Extensibility.IDTExtensibility2
	{
		/// <summary>
		/// Finds where a control goes on cmdBar. An explicit Before index wins. Otherwise the
		/// control named by BeforeID gives its own Index, or the control named by AfterID gives its
		/// Index plus one: an AfterID control at Index 3 gives 4. The searches cover only the bar's
		/// top level (recursive false). Because of the else, AfterID is not tried when BeforeID is
		/// set but not found. In every such miss the result is 0.
		/// </summary>
		private int GetControlPosition(CommandBar cmdBar, OBDELIXCommandBarControl control)
		{
			if (control.Before > 0)
				return control.Before;
			if (control.BeforeID > 0)
			{
				// Only the first three FindControl arguments are skipped with Type.Missing; Id is
				// matched and the search stays on the bar's top level.
				CommandBarControl beforeControl = cmdBar.FindControl(Type.Missing, control.BeforeID, Type.Missing, Type.Missing, false);
				if (beforeControl != null)
					return beforeControl.Index;
			}
			else if (control.AfterID > 0)
			{
				CommandBarControl afterControl = cmdBar.FindControl(Type.Missing, control.AfterID, Type.Missing, Type.Missing, false);
				if (afterControl != null)
					return afterControl.Index + 1;
			}
			return 0;
		}

		/// <summary>
		/// Looks up the host control for a child of a popup: first inside the host popup's own bar,
		/// then, when popupObj is null or has no match there, with the FindControlObj overload that
		/// takes no bar. The result may be null.
		/// </summary>
		private CommandBarControl FindPopupChild(OBDELIXCommandBarControl control, CommandBarPopup popupObj)
		{
			CommandBarControl controlObj = null;
			// A nested popup whose _Id is above 1 is looked up by that id; every other popup and
			// every plain control is looked up by its _ControlTag.
			if (control is OBDELIXCommandBarPopup && control._Id > 1)
			{
				if (popupObj != null)
					controlObj = FindControlObj(popupObj.CommandBar, control._ControlType, control._Id) as CommandBarControl;
				if (controlObj == null)
					controlObj = FindControlObj(control._ControlType, control._Id) as CommandBarControl;
			}
			else
			{
				if (popupObj != null)
					controlObj = FindControlObj(popupObj.CommandBar, control._ControlType, control._ControlTag) as CommandBarControl;
				if (controlObj == null)
					controlObj = FindControlObj(control._ControlType, control._ControlTag) as CommandBarControl;
			}
			return controlObj;
		}

		/// <summary>
		/// Clears a popup depth-first: nested popups recurse with their host popup (possibly null),
		/// and plain controls lose their registry subkey (named by tag) and their host control when
		/// one was found. Only then does the popup's own subkey go. The registry is cleared even
		/// where no host object exists.
		/// </summary>
		private void ClearPopup(RegistryKey key, OBDELIXCommandBarPopup popup, CommandBarPopup popupObj)
		{
			foreach (OBDELIXCommandBarControl control in popup.Controls)
			{
				CommandBarControl controlObj = FindPopupChild(control, popupObj);
				if (control is OBDELIXCommandBarPopup)
					ClearPopup(key, control as OBDELIXCommandBarPopup, controlObj as CommandBarPopup);
				else
				{
					// The false argument makes a missing subkey a no-op rather than an exception,
					// so clearing twice is harmless.
					key.DeleteSubKey(control._ControlTag, false);
					if (controlObj != null)
						controlObj.Delete(false);
				}
			}
			key.DeleteSubKey(popup._ControlTag, false);
			// The host popup is only deleted when its Id is 1; a popup with any other Id keeps its
			// host object and loses just its children.
			if (popupObj != null && popupObj.Id == 1)
				popupObj.Delete(false);
		}

		/// <summary>
		/// Walks the popup tree like ClearPopup, but touches neither the registry nor any popup
		/// itself: only the host objects of plain controls are deleted, at every depth.
		/// </summary>
		private void DeletePopupInPublisher(OBDELIXCommandBarPopup popup, CommandBarPopup popupObj)
		{
			foreach (OBDELIXCommandBarControl control in popup.Controls)
			{
				CommandBarControl controlObj = FindPopupChild(control, popupObj);
				if (control is OBDELIXCommandBarPopup)
					DeletePopupInPublisher(control as OBDELIXCommandBarPopup, controlObj as CommandBarPopup);
				else if (controlObj != null)
					controlObj.Delete(false);
			}
		}

		/// <summary>
		/// Removes a popup from the host with everything in it: its controls first, nested popups the
		/// same way (a host that keeps a deleted popup's controls, as Publisher does, leaves none
		/// behind), then the popup itself.
		/// </summary>
		private void DeletePopup(CommandBarPopup popup)
		{
			// Backwards, so the 1-based positions of the controls still to go stay valid.
			for (int i = popup.Controls.Count; i >= 1; i--)
			{
				CommandBarControl controlObj = popup.Controls[i];
				if (controlObj.Type == MsoControlType.msoControlPopup)
					DeletePopup(controlObj as CommandBarPopup);
				else
					controlObj.Delete(false);
			}
			popup.Delete(false);
		}

		private void InternalAddBuiltInControl(OBDELIXBuiltInControl control)
		{
			try
			{
				if (CommandBarsObj == null)
					CommandBarsObj = GetAppCommandBars();
				// A control whose Id is 1 is never bound; nothing happens either while the host
				// has no command bars.
				if (CommandBarsObj != null && control.Id != 1)
				{
					control.AddinModule = this;
					// When the control's own bar is connected, the search stays in that bar but
					// goes into its popups (recursive true); otherwise the whole command bar set
					// is searched and the first match is taken.
					if (control.CommandBar != null && control.CommandBar._IsConnected)
						control.ControlObj = (control.CommandBar.CommandBarObj as CommandBar).FindControl(Type.Missing, control.Id, Type.Missing, Type.Missing, true);
					else
						control.ControlObj = icmdBars.FindControl(Type.Missing, control.Id, Type.Missing, Type.Missing);
					// IsConnected tells whether a host control was found; without one the tag and
					// OnAction are left alone.
					if (control.IsConnected)
					{
						control.UpdateOfficeTag();
						// The "!<progID>" OnAction form hands the click to the COM add-in
						// registered under that ProgID. An empty string clears any OnAction this
						// code set earlier.
						if (control.DisableStandardAction)
							(control.ControlObj as CommandBarControl).OnAction = "!<" + progID + ">";
						else
							(control.ControlObj as CommandBarControl).OnAction = "";
					}
				}
			}
			catch (Exception err)
			{
				// Any COM or lookup error goes to DoError, so one failing built-in control does
				// not stop Install from hooking the rest.
				DoError(err);
			}
		}

		/// <summary>
		/// Puts the add-in into the host's command bars: first removes what the add-in left there and
		/// no longer has (FindDebris), then puts in each bar whose SupportedApps include the host, with
		/// its controls, and hooks the built-in controls. Outlook's explorer and inspector bars are put
		/// in per window by the explorer and inspector sinks. Nothing is done while the host has no
		/// command bars (an Outlook without a window). A first start ends here.
		/// </summary>
		internal void Install()
		{
			if (CommandBarsObj == null)
				CommandBarsObj = GetAppCommandBars();
			if (CommandBarsObj == null)
				return;
			FindDebris();
			foreach (OBDELIXCommandBar bar in cmdByIndex.GetValueList())
			{
				if (!(bar is OBDELIXOlExplorerCommandBar) && !(bar is OBDELIXOlInspectorCommandBar) && (bar.SupportedApps & HostType) == HostType)
					InternalAddCmdBar(bar, false);
			}
			// Built-in controls are hooked after the bars are put in, so a built-in control that
			// belongs to one of the add-in's bars finds that bar connected and searches only
			// inside it.
			foreach (OBDELIXBuiltInControl control in builtInByTag.GetValueList())
				InternalAddBuiltInControl(control);
			// The first start's work is done: OnStartupComplete stores the normal start mode.
			if (startMode == OBDELIXStartMode.smFirstStart)
				startMode = OBDELIXStartMode.smNormal;
		}

		/// <summary>
		/// Puts a bar into the host's command bars the module works with: binds it to the host bar of
		/// its name or adds one (with its position and Temporary), puts its properties on (see
		/// OBDELIXCommandBar.SetProperties) and then its controls with InternalAddControl. The registry
		/// decides for the controls only on a bar that was there already and whose UpdateCounter is
		/// unchanged: there a control the user deleted stays deleted. A new or changed bar gets all its
		/// controls with their properties; forceUpdate puts the properties on in any case.
		/// </summary>
		internal void InternalAddCmdBar(OBDELIXCommandBar commandBar, bool forceUpdate)
		{
			try
			{
				if (CommandBarsObj == null)
					CommandBarsObj = GetAppCommandBars();
				commandBar.AddinModule = this;
				commandBar.CommandBarObj = FindCommandBarObj(commandBar.CommandBarName);
				// A bar that FindCommandBarObj did not bind to a host bar is created here, and
				// that makes every property and control be written anew.
				bool added = !commandBar._IsConnected;
				if (added)
					commandBar.CommandBarObj = icmdBars.Add(commandBar.CommandBarName, (MsoBarPosition)commandBar.Position, Missing.Value, commandBar.Temporary);
				// SetProperties is forced for a new bar or with forceUpdate, and it reports
				// whether the stored properties differed. That result is what lets a changed bar
				// rebuild its controls.
				bool changed = commandBar.SetProperties(GetRegKey(applicationType, progID), forceUpdate || added);
				// Traced: an existing, unchanged bar with forceUpdate false passes (true, false),
				// so the registry decides and properties are left as they are. The same bar with
				// forceUpdate true passes (true, true). A new or changed bar passes (false, true).
				for (int i = 0; i < commandBar.Controls.Count; i++)
					InternalAddControl(commandBar.Controls[i], commandBar, null, !(added || changed), forceUpdate || added || changed);
			}
			catch (Exception err)
			{
				DoError(err);
			}
		}

		/// <summary>
		/// Word's template of the given full name among the open templates (Templates), or null.
		/// </summary>
		private object FindWordTemplate(string templateName)
		{
			// Templates and each template are reached late-bound through InvokeMember, so this
			// works against any Word version without a typed interop reference.
			object templates = applicationObject.GetType().InvokeMember("Templates", BindingFlags.GetProperty, null, applicationObject, null);
			try
			{
				int count = Convert.ToInt32(templates.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, templates, null));
				// Word's Templates collection is 1-based, so Item runs from 1 through Count.
				for (int i = 1; i <= count; i++)
				{
					object template = templates.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, templates, new object[] { i });
					if (Globals.CompareOBDELIXStrings(Convert.ToString(template.GetType().InvokeMember("FullName", BindingFlags.GetProperty, null, template, null)), templateName))
						return template;
					// Only non-matching templates are released here; the matching one is returned
					// alive and the caller owns it.
					Globals.ReleaseComObject(template);
				}
			}
			finally
			{
				// The collection is released in every case, also when a match returns from inside
				// the loop.
				Globals.ReleaseComObject(templates);
			}
			return null;
		}

		/// <summary>
		/// Reads the CurVer default value of Excel.Application from HKEY_CLASSES_ROOT and returns
		/// the number after its last dot: "Excel.Application.12" gives 12. A missing key, a value
		/// without a dot, or a suffix that does not parse all end at 9, and so does a missing value
		/// through its default "Excel.Application.9".
		/// </summary>
		private int GetExcelVersion()
		{
			RegistryKey key = null;
			try
			{
				key = Registry.ClassesRoot.OpenSubKey("Excel.Application\\CurVer", false);
				if (key != null)
				{
					string curVersion = key.GetValue("", "Excel.Application.9").ToString();
					key.Close();
					int dotIndex = curVersion.LastIndexOf(".");
					if (dotIndex >= 0)
					{
						// Strips everything up to and including the last dot, leaving only the
						// version digits for Convert.ToInt32.
						curVersion = curVersion.Remove(0, dotIndex + 1);
						return Convert.ToInt32(curVersion);
					}
				}
			}
			catch
			{
				if (key != null)
					key.Close();
			}
			return 9;
		}

		/// <summary>
		/// Gives the position of the member's field among the enum's public static fields as
		/// GetFields returns them. This index reads Consts.obdelixOfficeAppKeys and
		/// Consts.obdelixOfficeProgIDs, so those arrays must follow that order. A value that names
		/// no single member finds no field and yields -1.
		/// </summary>
		internal int IndexOfApp(OBDELIXOfficeHostApp host)
		{
			Type enumType = host.GetType();
			BindingFlags flags = BindingFlags.GetField | BindingFlags.Public | BindingFlags.Static;
			return Array.IndexOf(enumType.GetFields(flags), enumType.GetField(host.ToString(), flags));
		}

		/// <summary>
		/// Same lookup for start modes; the index selects the stored name from
		/// Consts.obdelixStartModeNames.
		/// </summary>
		internal int IndexOfStartUp(OBDELIXStartMode mode)
		{
			Type enumType = mode.GetType();
			BindingFlags flags = BindingFlags.GetField | BindingFlags.Public | BindingFlags.Static;
			return Array.IndexOf(enumType.GetFields(flags), enumType.GetField(mode.ToString(), flags));
		}

		/// <summary>
		/// Builds the add-in's registry path relative to a hive: Software\Microsoft\Office\&lt;app
		/// key&gt;\AddIns\&lt;pID&gt;, or for MapPoint and Visio the same path without the Office
		/// segment. UninstallControls passes an empty pID to reach the AddIns key itself.
		/// </summary>
		private string GetRegKey(OBDELIXOfficeHostApp host, string pID)
		{
			int index = IndexOfApp(host);
			if (host == OBDELIXOfficeHostApp.ohaMapPoint || host == OBDELIXOfficeHostApp.ohaVisio)
				return string.Format("Software\\Microsoft\\{0}\\AddIns\\{1}", Consts.obdelixOfficeAppKeys[index], pID);
			return string.Format("Software\\Microsoft\\Office\\{0}\\AddIns\\{1}", Consts.obdelixOfficeAppKeys[index], pID);
		}

		/// <summary>
		/// Tries the version-independent ProgID first. If that is not registered, it takes the
		/// highest numeric subkey under HKCU Software\Microsoft\Office and tries the ProgID with
		/// that version appended.
		/// </summary>
		internal bool IsHostAppInstalled(OBDELIXOfficeHostApp host)
		{
			Type appType = Type.GetTypeFromProgID(Consts.obdelixOfficeProgIDs[IndexOfApp(host)], false);
			if (appType == null)
			{
				RegistryKey officeKey = null;
				try
				{
					officeKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office", false);
					if (officeKey != null)
					{
						double maxVersion = 0d;
						foreach (string subKeyName in officeKey.GetSubKeyNames())
						{
							double version = 0d;
							try
							{
								// Names are parsed with en-US number format, so "12.0" reads as 12
								// in every locale; names that do not parse stay 0 and are ignored.
								version = Convert.ToDouble(subKeyName, CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
							}
							catch {}
							if (version > maxVersion)
								maxVersion = version;
						}
						officeKey.Close();
						// maxVersion.ToString uses the current culture, so a decimal comma is
						// turned back into a dot. For example, 11.5 written as "11,5" in such a
						// culture gives the suffix ".11.5".
						if (maxVersion != 0d)
							appType = Type.GetTypeFromProgID(Consts.obdelixOfficeProgIDs[IndexOfApp(host)] + "." + maxVersion.ToString().Replace(",", "."), false);
					}
				}
				catch
				{
					// A registry error leaves appType null, so the host counts as not installed.
					if (officeKey != null)
						officeKey.Close();
				}
			}
			return appType != null;
		}

		/// <summary>
		/// Builds a backslash-separated path by walking Parent while each object answers
		/// QueryInterface for folderIID. A folder "Inbox" under "Mailbox", whose parent is no such
		/// object, collects "\Mailbox\Inbox" and returns "Mailbox\Inbox". The object passed in is
		/// handed to Globals.ReleaseComObject on every path, so the caller must not use it
		/// afterwards.
		/// </summary>
		internal string GetFullFolderName(object folder)
		{
			string fullName = string.Empty;
			string folderName;
			object parent = folder;
			IntPtr folderIntf = IntPtr.Zero;
			Guid folderIID = new Guid("00063006-0000-0000-C000-000000000046");
			IntPtr unknown = Marshal.GetIUnknownForObject(folder);
			// QueryInterface leaves folderIntf zero when the object lacks the interface; in that
			// case the loop never runs and the result is empty.
			Marshal.QueryInterface(unknown, ref folderIID, out folderIntf);
			Marshal.Release(unknown);
			while (folderIntf != IntPtr.Zero)
			{
				// The interface pointer only serves as the test, so it is released at once and the
				// walk goes on late-bound.
				Marshal.Release(folderIntf);
				folderIntf = IntPtr.Zero;
				folderName = Convert.ToString(folder.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, folder, null));
				// Each level is put in front, so the root ends up first.
				fullName = "\\" + folderName + fullName;
				try
				{
					parent = folder.GetType().InvokeMember("Parent", BindingFlags.GetProperty, null, folder, null);
				}
				catch
				{
					parent = null;
				}
				// When Parent is not a folder, the loop ends and that object is released after the
				// loop; when Parent fails, the folder released here was the last one.
				Globals.ReleaseComObject(folder);
				if (parent != null)
				{
					unknown = Marshal.GetIUnknownForObject(parent);
					Marshal.QueryInterface(unknown, ref folderIID, out folderIntf);
					Marshal.Release(unknown);
					folder = parent;
				}
			}
			// Drops the leading backslash that the first prepend added.
			if (fullName != string.Empty && fullName[0] == '\\')
				fullName = fullName.Remove(0, 1);
			// After the loop, folder holds the last parent read, which is not a folder and is
			// released here. When Parent failed, parent is null and nothing is left to release.
			if (parent != null)
				Globals.ReleaseComObject(folder);
			return fullName;
		}

		/// <summary>
		/// Every Do* method below raises its event only when a handler is attached. A handler's
		/// exception goes to DoError instead of back into the host's event sink.
		/// </summary>
		internal void DoNewInspector(object inspector, string folderName)
		{
			if (OlNewInspector != null)
			{
				try
				{
					OlNewInspector(this, inspector, folderName);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoInspectorActivate(object inspector, string folderName)
		{
			if (OlInspectorActivate != null)
			{
				try
				{
					OlInspectorActivate(this, inspector, folderName);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoInspectorDeactivate(object inspector, string folderName)
		{
			if (OlInspectorDeactivate != null)
			{
				try
				{
					OlInspectorDeactivate(this, inspector, folderName);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoInspectorClose(object inspector, string folderName, int itemClass)
		{
			if (OlInspectorClose != null)
			{
				try
				{
					OlInspectorClose(this, inspector, folderName);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoNewExplorer(object explorer)
		{
			if (OlNewExplorer != null)
			{
				try
				{
					OlNewExplorer(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerActivate(object explorer)
		{
			if (OlExplorerActivate != null)
			{
				try
				{
					OlExplorerActivate(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerFolderSwitch(object explorer)
		{
			if (OlExplorerFolderSwitch != null)
			{
				try
				{
					OlExplorerFolderSwitch(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerClose(object explorer)
		{
			if (OlExplorerClose != null)
			{
				try
				{
					OlExplorerClose(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerBeforeFolderSwitch(object explorer, object newFolder, ref bool cancel)
		{
			if (OlExplorerBeforeFolderSwitch != null)
			{
				try
				{
					// cancel goes into the event args and comes back from them, so a handler can
					// veto the switch. If a handler throws, the assignment is skipped and cancel
					// keeps its incoming value.
					OBDELIXOlExplorerBeforeFolderSwitchEventArgs args = new OBDELIXOlExplorerBeforeFolderSwitchEventArgs(explorer, newFolder, cancel);
					OlExplorerBeforeFolderSwitch(this, args);
					cancel = args.Cancel;
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerViewSwitch(object explorer)
		{
			if (OlExplorerViewSwitch != null)
			{
				try
				{
					OlExplorerViewSwitch(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerBeforeViewSwitch(object explorer, object newView, ref bool cancel)
		{
			if (OlExplorerBeforeViewSwitch != null)
			{
				try
				{
					// Same round trip as the folder switch: the handler's Cancel becomes the
					// host's cancel flag, and a throwing handler leaves it unchanged.
					OBDELIXOlExplorerBeforeViewSwitchEventArgs args = new OBDELIXOlExplorerBeforeViewSwitchEventArgs(explorer, newView, cancel);
					OlExplorerBeforeViewSwitch(this, args);
					cancel = args.Cancel;
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerDeactivate(object explorer)
		{
			if (OlExplorerDeactivate != null)
			{
				try
				{
					OlExplorerDeactivate(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		internal void DoExplorerSelectionChange(object explorer)
		{
			if (OlExplorerSelectionChange != null)
			{
				try
				{
					OlExplorerSelectionChange(this, explorer);
				}
				catch (Exception err)
				{
					DoError(err);
				}
			}
		}

		/// <summary>
		/// Writes Position, Left, Top and RowIndex as taken from the module's own bar objects, for
		/// each temporary, non-built-in explorer bar. Each bar gets its own subkey under the
		/// add-in's Positions key, and CreateSubKey builds any missing part of the path.
		/// </summary>
		internal void SaveExplCommandBars()
		{
			using (RegistryKey positionsKey = Registry.CurrentUser.CreateSubKey(GetRegKey(applicationType, progID) + "\\CommandBars\\Positions"))
			{
				for (int i = 0; i < cmdByIndex.Count; i++)
				{
					OBDELIXOlExplorerCommandBar bar = cmdByIndex[i] as OBDELIXOlExplorerCommandBar;
					if (bar != null && !bar.BuiltIn && bar.Temporary)
					{
						using (RegistryKey barKey = positionsKey.CreateSubKey(bar.CommandBarName))
						{
							barKey.SetValue("Position", (int)bar.Position);
							barKey.SetValue("Left", bar.Left);
							barKey.SetValue("Top", bar.Top);
							barKey.SetValue("RowIndex", bar.RowIndex);
						}
					}
				}
			}
		}

		/// <summary>
		/// For inspector bars the values come from the live host bar in cmdBars, the given window's
		/// bar set, and not from the module's objects. They are stored per item class under &lt;bar
		/// name&gt;\&lt;class name&gt;, so each item class keeps its own layout.
		/// </summary>
		internal void SaveInspCommandBars(CommandBars cmdBars, int itemClass)
		{
			using (RegistryKey positionsKey = Registry.CurrentUser.CreateSubKey(GetRegKey(applicationType, progID) + "\\CommandBars\\Positions"))
			{
				for (int i = 0; i < cmdByIndex.Count; i++)
				{
					OBDELIXOlInspectorCommandBar bar = cmdByIndex[i] as OBDELIXOlInspectorCommandBar;
					if (bar != null && !bar.BuiltIn && bar.Temporary)
					{
						CommandBar barObj = null;
						try
						{
							// A bar missing from this window makes the indexer throw. barObj then
							// stays null and that bar is skipped.
							barObj = cmdBars[bar.CommandBarName];
						}
						catch {}
						if (barObj != null)
						{
							// An itemClass that is no named member of OutlookNativeObjectClasses
							// still works: ToString then gives the number, which becomes the key
							// name.
							using (RegistryKey barKey = positionsKey.CreateSubKey(bar.CommandBarName + "\\" + ((OutlookNativeObjectClasses)itemClass).ToString()))
							{
								// Maps MsoBarPosition to the numeric codes read back as
								// OBDELIXMsoBarPosition; other positions leave Position unset, so
								// loading falls back to Floating.
								switch (barObj.Position)
								{
									case MsoBarPosition.msoBarBottom:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarBottom);
										break;
									case MsoBarPosition.msoBarFloating:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarFloating);
										break;
									case MsoBarPosition.msoBarLeft:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarLeft);
										break;
									case MsoBarPosition.msoBarMenuBar:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarMenuBar);
										break;
									case MsoBarPosition.msoBarPopup:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarPopup);
										break;
									case MsoBarPosition.msoBarRight:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarRight);
										break;
									case MsoBarPosition.msoBarTop:
										barKey.SetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarTop);
										break;
								}
								// Left, Top and RowIndex are written for every position, including
								// those that left Position unset.
								barKey.SetValue("Left", barObj.Left);
								barKey.SetValue("Top", barObj.Top);
								barKey.SetValue("RowIndex", barObj.RowIndex);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads back what SaveExplCommandBars wrote. A missing Positions key or bar subkey leaves
		/// the bars as they are, and each property is assigned only when the stored value differs
		/// from the current one.
		/// </summary>
		internal void LoadExplCommandBars()
		{
			using (RegistryKey positionsKey = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\CommandBars\\Positions", false))
			{
				if (positionsKey == null)
					return;
				for (int i = 0; i < cmdByIndex.Count; i++)
				{
					OBDELIXOlExplorerCommandBar bar = cmdByIndex[i] as OBDELIXOlExplorerCommandBar;
					if (bar != null && !bar.BuiltIn && bar.Temporary)
					{
						using (RegistryKey barKey = positionsKey.OpenSubKey(bar.CommandBarName, false))
						{
							if (barKey == null)
								continue;
							try
							{
								// Missing values default to Position Floating and -1 for the coordinates.
								// A value of the wrong type throws, and the catch then skips the
								// rest of this bar.
								int value = (int)barKey.GetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarFloating);
								if ((int)bar.Position != value)
									bar.Position = (OBDELIXMsoBarPosition)value;
								value = (int)barKey.GetValue("Left", -1);
								if (bar.Left != value)
									bar.Left = value;
								value = (int)barKey.GetValue("Top", -1);
								if (bar.Top != value)
									bar.Top = value;
								value = (int)barKey.GetValue("RowIndex", -1);
								if (bar.RowIndex != value)
									bar.RowIndex = value;
							}
							catch {}
						}
					}
				}
			}
		}

		/// <summary>
		/// Inspector counterpart of LoadExplCommandBars: it reads the per-item-class subkey written
		/// by SaveInspCommandBars, with the same defaults and the same skip on a value of the wrong
		/// type.
		/// </summary>
		internal void LoadInspCommandBars(int itemClass)
		{
			using (RegistryKey positionsKey = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\CommandBars\\Positions", false))
			{
				if (positionsKey == null)
					return;
				for (int i = 0; i < cmdByIndex.Count; i++)
				{
					OBDELIXOlInspectorCommandBar bar = cmdByIndex[i] as OBDELIXOlInspectorCommandBar;
					if (bar != null && !bar.BuiltIn && bar.Temporary)
					{
						using (RegistryKey barKey = positionsKey.OpenSubKey(bar.CommandBarName + "\\" + ((OutlookNativeObjectClasses)itemClass).ToString(), false))
						{
							if (barKey == null)
								continue;
							try
							{
								int value = (int)barKey.GetValue("Position", (int)OBDELIXMsoBarPosition.obdelixMsoBarFloating);
								if ((int)bar.Position != value)
									bar.Position = (OBDELIXMsoBarPosition)value;
								value = (int)barKey.GetValue("Left", -1);
								if (bar.Left != value)
									bar.Left = value;
								value = (int)barKey.GetValue("Top", -1);
								if (bar.Top != value)
									bar.Top = value;
								value = (int)barKey.GetValue("RowIndex", -1);
								if (bar.RowIndex != value)
									bar.RowIndex = value;
							}
							catch {}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the item type of the current explorer selection to controls whose
		/// OlExplorerItemTypes differ from their bar's ItemTypes. Depending on OlItemTypeAction,
		/// such a control is shown or hidden, or enabled or disabled, and a popup's children are
		/// scanned the same way. A control whose item types equal its bar's is left alone, and so
		/// are its popup's children.
		/// </summary>
		internal void ScanOlExplorerControls(int itemType, OBDELIXBaseControlCollection collection)
		{
			for (int i = 0; i < collection.Count; i++)
			{
				OBDELIXOlExplorerCommandBar bar = CommandBarByName(collection[i].GetCommandBarName()) as OBDELIXOlExplorerCommandBar;
				if (collection[i].OlExplorerItemTypes != bar.ItemTypes)
				{
					switch (collection[i].OlItemTypeAction)
					{
						case ADXOLItemTypeAction.obdelixOlActionShow:
							// CheckOlExplorerItemTypes decides whether itemType is among the
							// control's types; the result sets Visible for the Show action and
							// Enabled for the Enable action. Any other action changes neither.
							collection[i].Visible = CheckOlExplorerItemTypes(collection[i].OlExplorerItemTypes, itemType);
							break;
						case ADXOLItemTypeAction.obdelixOlActionEnable:
							collection[i].Enabled = CheckOlExplorerItemTypes(collection[i].OlExplorerItemTypes, itemType);
							break;
					}
					if (collection[i] is OBDELIXCommandBarPopup)
						ScanOlExplorerControls(itemType, collection[i].AsPopup.Controls);
				}
			}
		}

		/// <summary>
		/// Same walk for inspector bars, comparing OlInspectorItemTypes with the inspector bar's
		/// ItemTypes and testing with CheckOlInspectorItemTypes.
		/// </summary>
		internal void ScanOlInspectorControls(int itemType, OBDELIXBaseControlCollection collection)
		{
			for (int i = 0; i < collection.Count; i++)
			{
				OBDELIXOlInspectorCommandBar bar = CommandBarByName(collection[i].GetCommandBarName()) as OBDELIXOlInspectorCommandBar;
				if (collection[i].OlInspectorItemTypes != bar.ItemTypes)
				{
					switch (collection[i].OlItemTypeAction)
					{
						case ADXOLItemTypeAction.obdelixOlActionShow:
							collection[i].Visible = CheckOlInspectorItemTypes(collection[i].OlInspectorItemTypes, itemType);
							break;
						case ADXOLItemTypeAction.obdelixOlActionEnable:
							collection[i].Enabled = CheckOlInspectorItemTypes(collection[i].OlInspectorItemTypes, itemType);
							break;
					}
					if (collection[i] is OBDELIXCommandBarPopup)
						ScanOlInspectorControls(itemType, collection[i].AsPopup.Controls);
				}
			}
		}

		/// <summary>
		/// Returns the public class in this assembly that derives directly from
		/// OBDELIXAddinAdditionalModule and whose ProgIdAttribute matches typeProgID, or null. Load and
		/// reflection errors count as not found.
		/// </summary>
		private Type TryToFindInAssembly(string typeProgID)
		{
			try
			{
				Assembly assembly = GetType().Assembly;
				if (assembly != null)
				{
					foreach (System.Reflection.Module module in assembly.GetModules())
					{
						foreach (Type type in module.GetTypes())
						{
							if (type.IsPublic && type.IsClass)
							{
								// The per-type try keeps one type's reflection failure from ending
								// the search across the other types.
								try
								{
									if (Globals.CompareOBDELIXStrings(type.BaseType.FullName, "ObroVik.MSO.OBDELIXAddinAdditionalModule"))
									{
										foreach (Attribute attr in type.GetCustomAttributes(false))
										{
											// The attribute is matched by its type's full name
											// through Globals.CompareOBDELIXStrings rather than by
											// a type test.
											if (Globals.CompareOBDELIXStrings(attr.GetType().FullName, "System.Runtime.InteropServices.ProgIdAttribute")
												&& Globals.CompareOBDELIXStrings(((ProgIdAttribute)attr).Value, typeProgID))
												return type;
										}
									}
								}
								catch {}
							}
						}
					}
				}
			}
			catch {}
			return null;
		}

		/// <summary>
		/// Removes the add-in from every host it supports that is installed. For each host it marks
		/// the add-in key for uninstall, attaches to a running host or starts one, deletes built-in
		/// control hooks and non-Outlook bars, raises Before- and AfterUninstallControls, and
		/// finally deletes the add-in's registry subtree in HKCU, and in HKLM when
		/// RegisterForAllUsers is set.
		/// </summary>
		public virtual void UninstallControls()
		{
			string addinProgID = GetProgID();
			obdelixComponents = GetContainer();
			connectMode = OBDELIXConnectMode.obdelix_cm_External;

			// Additional modules are created and their components are merged into obdelixComponents,
			// so their controls are removed along with the main module's.
			for (int i = 0; i < Modules.Count; i++)
			{
				// A fresh Container is made when GetContainer returned none, so the enabled
				// modules' components still have somewhere to go.
				if (obdelixComponents == null)
					obdelixComponents = new System.ComponentModel.Container();
				if (Modules[i].Enabled && Modules[i].ModuleProgID != string.Empty)
				{
					try
					{
						Type moduleType = Type.GetTypeFromProgID(Modules[i].ModuleProgID, false);
						// A module ProgID that COM does not know is searched among this assembly's
						// classes instead.
						if (moduleType == null)
							moduleType = TryToFindInAssembly(Modules[i].ModuleProgID);
						if (moduleType != null)
						{
							OBDELIXAddinAdditionalModule module = Activator.CreateInstance(moduleType) as OBDELIXAddinAdditionalModule;
							if (module != null)
							{
								Modules[i].SetModule(module);
								module.InitializeComponents();
								// Only modules that were created and initialized add components; a
								// module that fails anywhere is skipped by the empty catch.
								foreach (Component component in module.GetContainer().Components)
									obdelixComponents.Add(component);
							}
						}
					}
					catch {}
				}
			}

			// host takes the single-bit values 1, 2, 4 up to 512, ten in all, and each is read as
			// one OBDELIXOfficeHostApp.
			for (int host = 1; host <= 512; host *= 2)
			{
				if (((int)SupportedApps & host) != host || !IsHostAppInstalled((OBDELIXOfficeHostApp)host))
					continue;

				RegistryKey addinKey = null;
				try
				{
					addinKey = Registry.CurrentUser.OpenSubKey(GetRegKey((OBDELIXOfficeHostApp)host, addinProgID), true);
					if (addinKey != null)
					{
						// The stored uninstall start mode and LoadBehavior 0 are written before
						// any host is started. Office does not load an add-in with LoadBehavior 0
						// at startup, and that includes a host started below.
						addinKey.SetValue("OBDELIXStartMode", Consts.obdelixStartModeNames[IndexOfStartUp(OBDELIXStartMode.smUninstall)]);
						addinKey.SetValue("LoadBehavior", 0);
						addinKey.Close();
					}
				}
				catch
				{
					if (addinKey != null)
						addinKey.Close();
				}

				object app = null;
				bool startedHere = false;
				string appProgID = Consts.obdelixOfficeProgIDs[IndexOfApp((OBDELIXOfficeHostApp)host)];
				try
				{
					try
					{
						// Reset for every host, so that only an instance this loop created is told
						// to Quit.
						startedHere = false;
						app = Marshal.GetActiveObject(appProgID);
					}
					catch {}
					try
					{
						if (app == null)
						{
							Type appType = Type.GetTypeFromProgID(appProgID, false);
							// Starting the host is the fallback when no running instance was
							// found; startedHere records that this code owns it.
							app = Activator.CreateInstance(appType);
							startedHere = true;
						}
					}
					catch {}
					if (app != null)
					{
						applicationObject = app;
						// SetHostApplication runs before HostType is used in the bar filter below.
						SetHostApplication();
						if (BeforeUninstallControls != null)
						{
							try
							{
								BeforeUninstallControls(this, (OBDELIXOfficeHostApp)host, app);
							}
							catch (Exception err)
							{
								DoError(err);
							}
						}
						try
						{
							// Outlook is skipped for command bar removal; its add-in key is
							// still cleared below.
							if (host != (int)OBDELIXOfficeHostApp.ohaOutlook)
							{
								CommandBarsObj = null;
								// Command bars are fetched anew for each host, because
								// CommandBarsObj still belongs to the previous one.
								CommandBarsObj = GetAppCommandBars();
								if (CommandBarsObj != null && obdelixComponents != null)
								{
									foreach (IComponent component in obdelixComponents.Components)
									{
										OBDELIXBuiltInControl builtInControl = component as OBDELIXBuiltInControl;
										if (builtInControl != null)
										{
											builtInControl.AddinModule = this;
											// Built-in controls are uninstalled before the
											// add-in's own bars are removed.
											builtInControl.Uninstall();
										}
									}

									object normalTemplate = null;
									string templateName = string.Empty;
									// For Word the NormalTemplate full name is read, so
									// that each removed bar can also be deleted from that template
									// through OrganizerDelete.
									if (host == (int)OBDELIXOfficeHostApp.ohaWord)
									{
										normalTemplate = applicationObject.GetType().InvokeMember("NormalTemplate", BindingFlags.GetProperty, null, applicationObject, null);
										templateName = Convert.ToString(normalTemplate.GetType().InvokeMember("FullName", BindingFlags.GetProperty, null, normalTemplate, null));
									}

									foreach (IComponent component in obdelixComponents.Components)
									{
										// Outlook explorer and inspector bars and all non-bar
										// components are skipped here.
										if (component is OBDELIXOlInspectorCommandBar || component is OBDELIXOlExplorerCommandBar || !(component is OBDELIXCommandBar))
											continue;
										OBDELIXCommandBar bar = component as OBDELIXCommandBar;
										if ((bar.SupportedApps & HostType) == HostType)
										{
											bar.AddinModule = this;
											bar.Uninstall();
											if (normalTemplate != null)
											{
												string barName = bar.CommandBarName;
												try
												{
													// A failed OrganizerDelete, for instance when the
													// bar is not in the template, is ignored, and the
													// next bar is handled.
													applicationObject.GetType().InvokeMember("OrganizerDelete", BindingFlags.InvokeMethod, null, applicationObject, new object[] { templateName, barName, 2 });
												}
												catch {}
											}
										}
									}
								}
							}
						}
						finally
						{
							// The finally block raises AfterUninstallControls even when removal
							// threw. It then closes the host only if this code started it and
							// drops every reference to it, so the next host starts from a clean
							// state.
							if (AfterUninstallControls != null)
							{
								try
								{
									AfterUninstallControls(this, (OBDELIXOfficeHostApp)host, app);
								}
								catch (Exception err)
								{
									DoError(err);
								}
							}
							CommandBarsObj = null;
							if (startedHere)
								applicationObject.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, applicationObject, null);
							Globals.ReleaseComObject(app);
							applicationObject = null;
							app = null;
						}
					}
				}
				catch {}

				// The outer empty catch lets an attach or start failure fall through, so the
				// registry cleanup below still runs for this host.
				addinKey = null;
				try
				{
					// An empty ProgID opens the host's AddIns key itself, so that the add-in's
					// whole subtree can be deleted from it.
					addinKey = Registry.CurrentUser.OpenSubKey(GetRegKey((OBDELIXOfficeHostApp)host, ""), true);
					if (addinKey != null)
					{
						addinKey.DeleteSubKeyTree(addinProgID);
						addinKey.Close();
					}
				}
				catch
				{
					if (addinKey != null)
						addinKey.Close();
				}

				if (RegisterForAllUsers)
				{
					addinKey = null;
					try
					{
						// The machine-wide copy is removed only for an add-in registered for all
						// users; the registry still decides whether writing to HKLM is allowed.
						addinKey = Registry.LocalMachine.OpenSubKey(GetRegKey((OBDELIXOfficeHostApp)host, ""), true);
						if (addinKey != null)
						{
							addinKey.DeleteSubKeyTree(addinProgID);
							addinKey.Close();
						}
					}
					catch
					{
						if (addinKey != null)
							addinKey.Close();
					}
				}
			}
		}

	}

}
