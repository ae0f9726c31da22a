/*
 * Registers the Office add-in under the add-in registry key of each supported, installed host, and
 * unregisters it. It also runs the installer hooks that register the core and add-in assemblies,
 * keep a reference subkey and manage the global assembly cache entry, and it forwards Word
 * application events. The static OBDELIXRegister and OBDELIXUnregister entry points read the
 * type's ProgId, create a short-lived module instance, and call AddinRegister or AddinUnregister
 * with the shim ProgID or that ProgId. OnAfterInstall registers the assemblies and records a
 * reference subkey. OnBeforeUninstall and OnBeforeRollback call RemoveLibrary to undo that work,
 * using the cache reference count to decide how much of the core assembly to remove. The Word sink
 * classes share WordApplicationEvents_BaseLogic, which advises on a connection point and rebuilds
 * command bars on window activation through the owner's shared CommandBarsObj.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using Microsoft.Win32;
using Extensibility;
using ObroVik.MSO;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
    #region OBDELIXAddinModule Class

    /// <summary>
    ///  Represents an Office COM add-in. An instance of this class is demanded by the Office host application during startup.
    /// </summary>
    public partial class OBDELIXAddinModule : Installer, IDTExtensibility2
    {
        #region Designer support

        /// <summary>
        /// Opens an explorer on the default folder chosen by defFolders and stores that explorer's
        /// command bars in the module's CommandBarsObj field, not in a local. Each
        /// OBDELIXCommandBar component is given this module as AddinModule and then uninstalled.
        /// Afterwards the field is reset to null, the explorer is closed, and the explorer and
        /// folder objects are released. Every call is late-bound through InvokeMember on the
        /// namespace object.
        /// </summary>
        private void RemoveOutlookExplorerCommandBars(object olNameSpace, OBDELIXOlDefaultFolders defFolders)
        {
            // GetDefaultFolder gets the defFolders value as its single argument, and GetExplorer
            // gets Type.Missing, so the optional display-mode argument is left out.
            object defFolderObj = olNameSpace.GetType().InvokeMember("GetDefaultFolder", BindingFlags.InvokeMethod, null, olNameSpace, new object [] { defFolders });
            object explObj = defFolderObj.GetType().InvokeMember("GetExplorer", BindingFlags.InvokeMethod, null, defFolderObj, new object [] { Type.Missing });
            CommandBarsObj = explObj.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, explObj, null);
            // If the explorer exposes no command bars, no component is uninstalled, but the
            // explorer is still closed and released below.
            if (this.CommandBarsObj != null)
            {
                foreach (IComponent component in obdelixComponents.Components)
                {
                    // The is test also matches any type derived from OBDELIXCommandBar. Other
                    // component kinds in the container are skipped.
                    if (component is OBDELIXCommandBar)
                    {
                        (component as OBDELIXCommandBar).AddinModule = this;
                        (component as OBDELIXCommandBar).Uninstall();
                    }
                }
                this.CommandBarsObj = null;
            }

            // The explorer is closed before the two COM references are released: the explorer
            // first, then the folder it came from.
            explObj.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, explObj, null);
            Globals.ReleaseComObject(explObj);
            Globals.ReleaseComObject(defFolderObj);
        }

        /// <summary>
        /// Creates a temporary item of itemType and opens its inspector. Every
        /// OBDELIXOlInspectorCommandBar component is then uninstalled against that inspector's
        /// command bars, held in CommandBarsObj for the duration of the loop. The item and the
        /// inspector are closed and released at the end.
        /// </summary>
        private void RemoveOutlookInspectorCommandBars(OlItemType itemType)
        {
            object item = this.applicationObject.GetType().InvokeMember("CreateItem", BindingFlags.InvokeMethod, null, this.applicationObject, new object [] { itemType });
            object insp = item.GetType().InvokeMember("GetInspector", BindingFlags.GetProperty, null, item, null);
            this.CommandBarsObj = insp.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, insp, null);

            if (this.CommandBarsObj != null)
            {
                foreach (IComponent component in this.obdelixComponents.Components)
                {
                    if (component is OBDELIXOlInspectorCommandBar)
                    {
                        (component as OBDELIXOlInspectorCommandBar).AddinModule = this;
                        (component as OBDELIXOlInspectorCommandBar).Uninstall();
                    }
                }
                this.CommandBarsObj = null;
            }

            // The item and the inspector are each closed with the same argument 1. Then the
            // inspector is released, and after it the item.
            item.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, item, new object[] { 1 });
            insp.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, insp, new object[] { 1 });
            Globals.ReleaseComObject(insp);
            Globals.ReleaseComObject(item);
        }

        #endregion

        #region Add-in Registration

        /// <summary>
        /// Writes the add-in's load key under CurrentUser, and also under LocalMachine when
        /// RegisterForAllUsers is set, for every host flag that is both in SupportedApps and
        /// installed. pID becomes the subkey name through GetRegKey, and t is not read here. Before
        /// writing for a host, and when DisplayAlerts is on and the call does not come from Visual
        /// Studio, it blocks on a Retry/Cancel prompt until that host is no longer running.
        /// </summary>
        internal void AddinRegister(string pID, Type t, bool isFromVS)
        {
            // Shared by both registry writes, so each catch can close whichever key is open at
            // that moment.
            RegistryKey loadKey = null;

            // i takes the ten single-bit values 1, 2, 4 … 512, so each host flag of
            // OBDELIXOfficeHostApp is tested on its own against SupportedApps.
            for (int i = 1; i <= 512; i *= 2)
            {
                // Example: with SupportedApps holding flags 2 and 8, only i = 2 and i = 8 pass the
                // mask test, and each must still pass IsHostAppInstalled before anything is
                // written.
                if (((this.SupportedApps & (OBDELIXOfficeHostApp)i) == (OBDELIXOfficeHostApp)i)
                    && this.IsHostAppInstalled((OBDELIXOfficeHostApp)i))
                {
                    // When isFromVS is true, the running-host check is skipped and registration
                    // never prompts.
                    if (this.DisplayAlerts && !isFromVS)
                    {
                        bool success;
                        object obj;

                        // Repeats until GetActiveObject no longer finds a running instance of the
                        // host. Any exception from that call counts as not running.
                        do {
                            success = true;
                            obj = null;

                            try {
                                // IndexOfApp maps the flag to the same position in both the ProgID
                                // table and the display-name table.
                                obj = Marshal.GetActiveObject(Consts.obdelixOfficeProgIDs[IndexOfApp((ObroVik.MSO.OBDELIXOfficeHostApp)i)]);
                            }
                            catch {
                            }

                            if (obj != null) {
                                success = false;
                                // The active object is released at once, because only its presence
                                // matters.
                                Globals.ReleaseComObject(obj);
                                String warningMsg = "You have " + Consts.obdelixOfficeAppNames[IndexOfApp((ObroVik.MSO.OBDELIXOfficeHostApp)i)] + 
                                                    " runing at the moment. Please close the application.";

                                // Retry runs the check again. Cancel sets the global canceled
                                // flag, which OnAfterInstall reads to rethrow a cancellation
                                // instead of asking about the error, and aborts with an exception.
                                if (MessageBox.Show(warningMsg, AddinName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning ) == DialogResult.Cancel) {
                                    Globals.AddinInstallationCanceled = true;
                                    throw new ApplicationException("The registration process has been canceled.");
                                }
                            }
                        } while (!success);
                    }

                    try {
                        // The per-user key is always written for each supported, installed host.
                        // OBDELIXStartMode is written only here, not under LocalMachine.
                        loadKey = Registry.CurrentUser.CreateSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, pID));
                        if (loadKey != null) {
                            // If AddinName is empty, the runtime type name of the module is used
                            // as the friendly name.
                            loadKey.SetValue("FriendlyName", this.AddinName != string.Empty ? this.AddinName : GetType().Name);
                            loadKey.SetValue("Description", this.Description);
                            loadKey.SetValue("CommandLineSafe", 0);
                            // The start mode written is always the first-start name, looked up
                            // through IndexOfStartUp.
                            loadKey.SetValue("OBDELIXStartMode", Consts.obdelixStartModeNames[IndexOfStartUp(OBDELIXStartMode.smFirstStart)]);
                            // LoadBehavior is stored as the integer value of the enum.
                            loadKey.SetValue("LoadBehavior", (int)this.LoadBehavior);
                            loadKey.Close();
                        }
                    } catch {
                        // A registry failure for this host is swallowed after the key is closed,
                        // and the loop goes on to the next flag.
                        if (loadKey != null) {
                            loadKey.Close();
                        }
                    }

                    // Writes the same values as the per-user key except the start mode. It needs
                    // write access to LocalMachine, and a failure there is swallowed the same way.
                    if (this.RegisterForAllUsers) {
                        try {
                            loadKey = Registry.LocalMachine.CreateSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, pID));
                            if (loadKey != null) {
                                loadKey.SetValue("FriendlyName", this.AddinName != string.Empty ? this.AddinName : GetType().Name);
                                loadKey.SetValue("Description", this.Description);
                                loadKey.SetValue("CommandLineSafe", 0);
                                loadKey.SetValue("LoadBehavior", (int)this.LoadBehavior);
                                loadKey.Close();
                            }
                        } catch {
                            if (loadKey != null) {
                                loadKey.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static registration entry point for type t. It first changes the CLSID's InprocServer32
        /// default value from a bare mscoree.dll to its full path in the system folder. Then,
        /// outside the devenv process, it reads t's ProgId and registers a fresh module instance,
        /// under the shim ProgID if one is set or else under that ProgId.
        /// </summary>
        public static void OBDELIXRegister(Type t)
        {
            string pID = String.Empty;
            RegistryKey root = null;
            RegistryKey server = null;
            try
            {
                // The "B" format gives the GUID in braces, which is the form used for the CLSID
                // subkey name.
                root = Registry.ClassesRoot.OpenSubKey("CLSID\\" + t.GUID.ToString("B"), false);
                if (root != null)
                {
                    server = root.OpenSubKey("InprocServer32", true);
                    if (server != null)
                    {
                        string val = (string)server.GetValue ("", string.Empty);
                        // Only a value equal to mscoree.dll, ignoring case, is replaced, so a
                        // value that already carries a path is left alone.
                        if (string.Compare(val, "mscoree.dll", true, new CultureInfo("en-US")) == 0)
                        {
                            server.SetValue("", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "mscoree.dll"));
                        }
                        // server is set to null after it is closed, so the catch does not close it
                        // a second time.
                        server.Close();
                        server = null;
                    }
                    root.Close();
                }
            }
            catch
            {
                if (server != null) server.Close();
                if (root != null) root.Close();
            }

            // Nothing below runs when IndexOfOBDELIXString finds DEVENV in the current process
            // name.
            if (Globals.IndexOfOBDELIXString(Process.GetCurrentProcess().ProcessName, "DEVENV") == -1)
            {
                // Try to extract the ProgId from the current type first
                foreach (Attribute attr in t.GetCustomAttributes(false))
                {
                    // Attributes are matched by full type name, and the value of the last matching
                    // attribute is the one kept.
                    if (Globals.CompareOBDELIXStrings(attr.GetType().FullName, "System.Runtime.InteropServices.ProgIdAttribute"))
                    {
                        pID = ((ProgIdAttribute)attr).Value;
                    }
                }
                // A type without a ProgId is not registered with any host.
                if (pID != String.Empty)
                {
                    OBDELIXAddinModule module = null;

                    try 
                    {
                        // The module instance exists only for this call. The finally block
                        // disposes it even when AddinRegister throws, for example after a canceled
                        // prompt.
                        module = Activator.CreateInstance(t) as OBDELIXAddinModule;
                        if (module.ShimProgID == String.Empty) {
                            module.AddinRegister(pID, t, false);
                        } else {
                            module.AddinRegister(module.ShimProgID, t, false);
                        }
                    }
                    finally
                    {
                        if (module != null)
                            module.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the pID subkey tree from the add-in key of each installed host under
        /// CurrentUser, and under LocalMachine when RegisterForAllUsers is set. Unlike
        /// AddinRegister, it does not test SupportedApps, so every installed host among the ten
        /// flags is cleaned.
        /// </summary>
        internal void AddinUnregister(string pID)
        {
            RegistryKey root = null;

            for (int i = 1; i <= 512; i *= 2)
            {
                if (this.IsHostAppInstalled((OBDELIXOfficeHostApp)i)) 
                {
                    try
                    {
                        // The pID subkey is first opened read-only as a probe. Only if it exists
                        // is the parent key, built by GetRegKey with an empty id, opened writable
                        // to delete the tree.
                        root = Registry.CurrentUser.OpenSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, pID), false);
                        if (root != null)
                        {
                            root.Close();
                            root = Registry.CurrentUser.OpenSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, ""), true);
                            if (root != null)
                            {
                                root.DeleteSubKeyTree(pID);
                                root.Close();
                            }
                        }
                    }
                    catch
                    {
                        // Failures are swallowed per host, so a failure on one host does not stop
                        // the loop.
                        if (root != null) {
                            root.Close();
                        }
                    }

                    if (this.RegisterForAllUsers) {
                        // root is reset so that this catch never closes the CurrentUser key, which
                        // was already closed above.
                        root = null;
                        try {
                            root = Registry.LocalMachine.OpenSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, pID), false);
                            if (root != null) {
                                root.Close();
                                root = Registry.LocalMachine.OpenSubKey(this.GetRegKey((ObroVik.MSO.OBDELIXOfficeHostApp)i, ""), true);
                                if (root != null) {
                                    root.DeleteSubKeyTree(pID);
                                    root.Close();
                                }
                            }
                        }
                        catch {
                            if (root != null) {
                                root.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static counterpart of OBDELIXRegister. Outside devenv it reads t's ProgId, removes the
        /// add-in's controls through UninstallControls, and then deletes the registry keys under
        /// the shim ProgID or the ProgId. No InprocServer32 value is changed here.
        /// </summary>
        public static void OBDELIXUnregister(Type t)
        {
            if (Globals.IndexOfOBDELIXString(Process.GetCurrentProcess().ProcessName, "DEVENV") == -1)
            {
                string pID = String.Empty;

                // Try to extract the ProgId from the current type first
                foreach (Attribute attr in t.GetCustomAttributes(false))
                {
                    if (Globals.CompareOBDELIXStrings(attr.GetType().FullName, "System.Runtime.InteropServices.ProgIdAttribute"))
                    {
                        pID = ((ProgIdAttribute)attr).Value;
                    }
                }

                if (pID != String.Empty)
                {
                    OBDELIXAddinModule module = null;

                    try 
                    {
                        module = Activator.CreateInstance(t) as OBDELIXAddinModule;
                        // The controls are removed before the load keys are deleted.
                        module.UninstallControls();
                        if (module.ShimProgID == String.Empty) {
                            module.AddinUnregister(pID);
                        } else {
                            module.AddinUnregister(module.ShimProgID);
                        }
                    }
                    finally
                    {
                        if (module != null)
                            module.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each registrable type in the assembly that has a GUID and a ProgId. It checks
        /// that the ProgID key under the CLSID holds that same ProgId, and only then sets the
        /// InprocServer32 default value to the full mscoree.dll path. A type whose registered
        /// ProgId differs is left untouched.
        /// </summary>
        private void SetFullPathForMscoree(Assembly assembly, RegistrationServices regService)
        {
            Guid guidType = Guid.Empty;
            string progId, registeredProgId;
            RegistryKey rk = null;
			Type[] types = regService.GetRegistrableTypesInAssembly(assembly);

			foreach (Type type in types)
			{
                try
                {
                    guidType = type.GUID;
                    progId = regService.GetProgIdForType(type);
                    if (!guidType.Equals (Guid.Empty) && progId != string.Empty)
                    {
                        // Guid.ToString() gives no braces, so they are added here to form the
                        // CLSID key name.
                        rk = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + guidType.ToString() + "}\\ProgID", false);
                        if (rk != null) 
                        {
                            registeredProgId = (string) rk.GetValue("", string.Empty);
                            rk.Close();

                            if (Globals.CompareOBDELIXStrings (registeredProgId, progId))
                            {
                                rk = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + guidType.ToString() + "}\\InprocServer32", true);
                                if (rk != null) 
                                {
                                    rk.SetValue("", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "mscoree.dll"));
                                    rk.Close();
                                }
                            }
                        }
                    }

                }
                catch
                {
                    // rk may still be open if SetValue failed. A failure on one type does not stop
                    // the loop over the rest.
                    if (rk != null) rk.Close();
                }
            }
        }

        /// <summary>
        /// Runs after installation, using the Addin context parameter. In order, it registers the
        /// core assembly and its type library if the core assembly is not in the global assembly
        /// cache, adds the core assembly to the cache, registers the add-in assembly with its code
        /// base, and records a reference subkey. Each step reports errors through DoErrorQuestion,
        /// and a No answer there aborts the install.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            // The "Addin" parameter is the path of the add-in assembly; ObroVik.MSO.dll is
            // expected in the same folder.
            string addinPath = Context.Parameters["Addin"];
            // With no Addin parameter, nothing is registered and only the base handler runs.
            if (addinPath != null && addinPath != string.Empty)
            {
                string path = Path.GetDirectoryName(addinPath);
                RegistrationServices regService = new RegistrationServices();
                Assembly coreAssembly = Assembly.LoadFrom(Path.Combine (path, "ObroVik.MSO.dll"));

                // COM registration and type library export happen only while the core assembly is
                // not yet in the global assembly cache.
                if (GACInstall.IsInstalled(coreAssembly.FullName) == false)
                {
                    try
                    {
                        regService.RegisterAssembly(coreAssembly, AssemblyRegistrationFlags.None);
                        SetFullPathForMscoree(coreAssembly, regService);

                        TypelibExporter tlbExporter = new TypelibExporter();
                        // The exported library is registered with the TLB file name and that
                        // file's folder.
                        UCOMITypeLib typeLib = tlbExporter.ExportAssembly(coreAssembly);
                        if (typeLib != null)
                        {
                            Win32.RegisterTypeLib(typeLib, tlbExporter.TLBName, Path.GetDirectoryName (tlbExporter.TLBName));
                        }
                    }
                    catch(Exception e)
                    {
                        // Error codes 1 to 4 tell which step failed, in the message shown to the
                        // user.
                        this.DoErrorQuestion(e.Message, e.Source, 1);
                    }
                }

                try
                {
                    // Runs whether or not the core assembly was already cached. The add-in path is
                    // passed along with the core file path.
                    GACInstall.AddAssemblyToCache(Path.Combine(path, "ObroVik.MSO.dll"), addinPath);
                }
                catch(Exception e)
                {
                    this.DoErrorQuestion(e.Message, e.Source, 2);
                }

                try
                {
                    Assembly asm = Assembly.LoadFrom(addinPath);

                    // RegisterAssembly returns false when the assembly has no types to register,
                    // which is reported as code 3.
                    if (regService.RegisterAssembly(asm, AssemblyRegistrationFlags.SetCodeBase))
                    {
                        SetFullPathForMscoree(asm, regService);

                        // ObroVik .NET Core product reference counting
                        try
                        {
                            // The reference is a subkey named after the add-in assembly's full
                            // name, under a key named after the core assembly's full name.
                            // RemoveLibrary deletes this subkey and counts what is left. Errors
                            // while creating it are ignored.
                            RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\Pelnonia\\InstalledProducts\\" + coreAssembly.FullName + "\\" + asm.FullName);
                            if (rk != null) { rk.Close(); rk = null; }
                        }
                        catch { }
                    }
                    else
                        this.DoErrorQuestion("The assembly " + asm.FullName + " contains no eligible types.", "ObroVik .NET", 3);

                }
                catch(Exception ex)
                {
                    // If the host-running prompt in AddinRegister set the global canceled flag,
                    // the install fails with a cancellation instead of a continue prompt.
                    if (Globals.AddinInstallationCanceled) {
                        throw new ApplicationException("The registration process has been canceled.");
                    } else {
                        this.DoErrorQuestion(ex.Message, ex.Source, 4);
                    }
                }
            }

            base.OnAfterInstall(savedState);
        }

        /// <summary>
        /// Shows the message with the error code and a Yes/No prompt, titled with source. For
        /// example, code 2 appends " The error code is 2." Yes returns so the caller goes on, and
        /// No throws an Exception carrying the message.
        /// </summary>
        private void DoErrorQuestion(string message, string source, int code)
        {
            if (MessageBox.Show(message + " The error code is " + code.ToString() + ".\r\n"
                + "Click 'Yes' to continue.", source, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                throw new Exception (message);
        }

        /// <summary>
        /// Undoes OnAfterInstall for the add-in at addinPath. It deletes the add-in's reference
        /// subkey, and if the core key then has no subkeys left, the core key too. It unregisters
        /// the add-in assembly, then uses the core assembly's cache reference count to decide
        /// whether to remove the type library, shared folder, core COM registration and cache
        /// entry. progIds is not read, and each step swallows its own errors.
        /// </summary>
        private void RemoveLibrary(string addinPath, string progIds)
        {
            bool productNeedsUninstall = false;

            if (addinPath != null && addinPath != string.Empty)
            {
                RegistryKey rk = null;
                // Both assemblies are loaded outside any try here, so a missing file throws out to
                // the caller. OnBeforeUninstall and OnBeforeRollback swallow that exception.
                Assembly asm = Assembly.LoadFrom(addinPath);
                Assembly coreAsm = Assembly.LoadFrom(Path.Combine (Path.GetDirectoryName (addinPath), "ObroVik.MSO.dll"));

                try
                {
                    try
                    {
                        // Delete the corresponding product subkey
                        rk = Registry.LocalMachine.OpenSubKey("Software\\Pelnonia\\InstalledProducts\\" + coreAsm.FullName, true);
                        if (rk != null)
                            rk.DeleteSubKey(asm.FullName);
                    }
                    finally
                    {
                        if (rk != null)
                            rk.Close();
                    }

                    rk = null;
                    try
                    {
                        // The key is reopened read-only to count the subkeys that remain after the
                        // delete.
                        rk = Registry.LocalMachine.OpenSubKey("Software\\Pelnonia\\InstalledProducts\\" + coreAsm.FullName, false);
                        if (rk != null) 
                        {
                            // Are there any keys?
                            if (rk.GetSubKeyNames().Length == 0)
                                productNeedsUninstall = true;
                        }
                    }
                    finally
                    {
                        if (rk != null)
                            rk.Close();
                    }

                    rk = null;
                    if (productNeedsUninstall)
                    {
                        try
                        {
                            // Passing false to DeleteSubKey means no exception is thrown if the
                            // key is already gone.
                            rk = Registry.LocalMachine.OpenSubKey("Software\\Pelnonia\\InstalledProducts", true);
                            if (rk != null)
                                rk.DeleteSubKey(coreAsm.FullName, false);
                        }
                        finally
                        {
                            if (rk != null) rk.Close();
                        }
                    }
                }
                catch{}

                // unregister the assembly
                RegistrationServices regService = new RegistrationServices();

                try
                {
                    regService.UnregisterAssembly(asm);
                }
                catch{}

                // cnt stays 0 if the reference count lookup fails.
                int cnt = 0;
                try
                {
                    cnt = GACInstall.GetReferenceCount(coreAsm.FullName);
                }
                catch {}

                // Example: with cnt 1 or 0, cnt - 1 is at most 0, so the type library, shared
                // folder and core COM registration are removed. With cnt 2 they stay.
                if (cnt - 1 <= 0)
                {
                    try
                    {
                        Guid libGuid = Marshal.GetTypeLibGuidForAssembly(coreAsm);

                        try
                        {
                            // The type library is identified by the core assembly's major and
                            // minor version, locale 0 and SYS_WIN32.
                            Win32.UnRegisterTypeLib(ref libGuid, (ushort) coreAsm.GetName().Version.Major, 
                                (ushort) coreAsm.GetName().Version.Minor,
                                0, SYSKIND.SYS_WIN32);
                        }
                        catch {}

                        // The shared folder sits under Common Program Files, in a subfolder named
                        // after the core assembly's full name, and is deleted with everything in
                        // it.
                        string path = Environment.GetFolderPath (Environment.SpecialFolder.CommonProgramFiles);
                        path = Path.Combine(path, "Pelnonia\\ObroVik.NET\\" + coreAsm.FullName);
                        if (Directory.Exists(path))
                            Directory.Delete (path, true);

                        regService.UnregisterAssembly(coreAsm);
                    }
                    catch {}
                }

                // The cache entry is removed whenever any reference was counted, whatever the
                // outcome of the check above.
                if (cnt > 0)
                {
                    try
                    {
                        GACInstall.RemoveAssemblyFromCache(coreAsm.FullName, addinPath);
                    }
                    catch {}
                }
            }
        }

        /// <summary>
        /// Calls RemoveLibrary with the Addin and ProgId parameters. Any exception is swallowed so
        /// the base uninstall handler always runs.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            try
            {
                RemoveLibrary(Context.Parameters["Addin"], Context.Parameters["ProgId"]);
            }
            catch{}
            base.OnBeforeUninstall(savedState);
        }

        /// <summary>
        /// Rollback runs the same removal as uninstall before the base rollback, and it also
        /// swallows exceptions.
        /// </summary>
        protected override void OnBeforeRollback(IDictionary savedState)
        {
            try
            {
                RemoveLibrary(Context.Parameters["Addin"], Context.Parameters["ProgId"]);
            }
            catch{}
            base.OnBeforeRollback(savedState);
        }

        #endregion

        #region WordApplicationEvents_BaseLogic

        /// <summary>
        /// Shared logic for the Word event sinks. ConnectTo advises this object on the host's
        /// connection point for the IID from GetGUID, and RemoveConnection unadvises it. The Do*
        /// helpers forward each event to the optional OBDELIXWordAppEvents receiver and then
        /// release each COM argument.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public abstract class WordApplicationEvents_BaseLogic : IDisposable
        {
            private UCOMIConnectionPoint        m_oConnectionPoint;
            /// <summary>
            /// Cookie returned by Advise. 0 means not connected, and ConnectTo refuses to run again
            /// while it is nonzero.
            /// </summary>
            private int                         m_Cookie;
            private OBDELIXAddinModule              owner;

            protected abstract string GetGUID();

            private bool disposed = false;

            /// <summary>
            /// Receiver of forwarded events. When it is null, events are only released, not
            /// forwarded.
            /// </summary>
            protected OBDELIXWordAppEvents events = null;

            public WordApplicationEvents_BaseLogic(OBDELIXAddinModule owner)
            {
                m_oConnectionPoint = null;
                m_Cookie = 0;
                this.owner = owner;
            }

            /// <summary>
            /// Runs its body once. It drops the owner reference and releases the connection point,
            /// but it does not call Unadvise or reset m_Cookie. Ending the subscription is done by
            /// RemoveConnection.
            /// </summary>
            public void Dispose()
            {
                if (!this.disposed)
                {
                    this.disposed = true;

                    this.owner = null;

                    if (m_oConnectionPoint != null)
                        Globals.ReleaseComObject(m_oConnectionPoint);
                }

                GC.SuppressFinalize(this);
            }

            internal OBDELIXAddinModule Owner
            {
                get { return owner; }
            }

            /// <summary>
            /// Casts app to a COM connection point container, finds the point for GetGUID's IID,
            /// and advises this sink on it. Returns false if already connected or if any exception
            /// occurs. On success, and when a receiver is set, it calls DoStartup at once.
            /// </summary>
            internal bool ConnectTo(object app, object events)
            {
                if (m_Cookie != 0)
                    return false;

                // Only an OBDELIXWordAppEvents object is kept; any other value leaves events
                // unchanged.
                if (events is OBDELIXWordAppEvents)
                    this.events = events as OBDELIXWordAppEvents;

                try
                {
                    // Any failure in this block returns false with no startup call, including app
                    // not being a connection point container.
                    Guid guid = new Guid(GetGUID());
                    UCOMIConnectionPointContainer oUCOMIConnectionPointContainer = (UCOMIConnectionPointContainer) app;
                    oUCOMIConnectionPointContainer.FindConnectionPoint(ref guid, out m_oConnectionPoint);
                    if (m_oConnectionPoint != null)
                        m_oConnectionPoint.Advise(this, out m_Cookie);
                    oUCOMIConnectionPointContainer = null;
                }
                catch
                {
                    return false;
                }
                
                // A cookie of 0 after Advise counts as failure.
                if (m_Cookie > 0 && this.events != null)
                    this.events.DoStartup();

                return (m_Cookie > 0);
            }

            internal void RemoveConnection()
            {
                // Errors from Unadvise are ignored, but the point is still released and the state
                // reset, so a later ConnectTo can advise again.
                if (m_Cookie != 0 && m_oConnectionPoint != null)
                {
                    try
                    {
                        m_oConnectionPoint.Unadvise(m_Cookie);
                    }
                    catch {}

                    Globals.ReleaseComObject(m_oConnectionPoint);

                    m_oConnectionPoint = null;
                    m_Cookie = 0;
                }
            }

            internal void DoDocumentOpen(object doc)
            {
                // The document is released through Globals.ReleaseComObject after the receiver
                // returns, whether or not a receiver is set.
                if (this.events != null)
                    this.events.DoDocumentOpen(doc);

                Globals.ReleaseComObject(doc);
            }

            internal void DoNewDocument(object doc)
            {
                if (this.events != null)
                    this.events.DoNewDocument(doc);
                Globals.ReleaseComObject(doc);
            }

            /// <summary>
            /// Points the owner's CommandBarsObj at the activated document's command bars, or at
            /// the host application's when doc is null. It then reconnects or adds every command
            /// bar that applies to this host and adds each built-in control, and clears
            /// CommandBarsObj at the end. Only after that is the event forwarded and the arguments
            /// released.
            /// </summary>
            internal void DoWindowActivate(object doc, object wn)
            {
                try
                {
                    if (doc != null)
                    {
                        try
                        {
                            // If the property value is not a _CommandBars, the as cast stores
                            // null. An exception leaves the field unchanged.
                            owner.CommandBarsObj = doc.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, doc, null) as Office._CommandBars;
                        }
                        catch {}
                    }
                    else
                    {
                        try
                        {
                            owner.CommandBarsObj = owner.HostApplication.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, owner.HostApplication, null) as Office._CommandBars;
                        }
                        catch {}
                    }

                    // Nothing is rebuilt when the owner has no component container.
                    if (owner.GetContainer() != null)
                    {
                        OBDELIXCommandBar cmdBar = null;
                        foreach (IComponent component in owner.GetCommandBarByNameList().GetValueList())
                        {
                            // Outlook explorer and inspector bars are skipped. Any other bar is
                            // handled only if its SupportedApps contains HostType. Example: with
                            // HostType 4 and SupportedApps 6, 6 & 4 = 4, so the bar is handled.
                            if (!(component is OBDELIXOlExplorerCommandBar) && !(component is OBDELIXOlInspectorCommandBar) && component is OBDELIXCommandBar)
                            {
                                cmdBar = component as OBDELIXCommandBar;
                                cmdBar.AddinModule = this.owner;
                                if ((cmdBar.SupportedApps & owner.HostType) == owner.HostType)
                                {
                                    cmdBar.CommandBarObj = owner.FindCommandBarObj(cmdBar.CommandBarName);
                                    // A bar that is not yet connected is added anew. A connected
                                    // bar only reconnects its controls to the bar object just
                                    // found.
                                    if (!cmdBar._IsConnected)
                                        owner.InternalAddCmdBar(cmdBar, true);
                                    else
                                        cmdBar.ReconnectControls();
                                }
                            }
                        }

                        foreach (IComponent component in owner.GetBuiltInControlTagList().GetValueList())
                        {
                            if (component is OBDELIXBuiltInControl)
                            {
                                owner.InternalAddBuiltInControl(component as OBDELIXBuiltInControl);
                            }
                        }
                    }
                }
                finally
                {
                    // The finally block clears CommandBarsObj even if adding a bar throws, so no
                    // document's bars stay held on the owner.
                    owner.CommandBarsObj = null;
                }

                // Forwarding happens only after the command bars are rebuilt, and both arguments
                // are released after that.
                if (this.events != null)
                    this.events.DoWindowActivate(doc, wn);
                Globals.ReleaseComObject(doc);
                Globals.ReleaseComObject(wn);
            }
        }

        #endregion

        #region WordApplicationEvents2_SinkHelper

        /// <summary>
        /// Sink for the older Word application events interface. Each handler forwards to events
        /// when set and then releases every COM object argument. DocumentOpen, NewDocument and
        /// WindowActivate go through the shared base helpers.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        public class WordApplicationEvents2_SinkHelper : WordApplicationEvents_BaseLogic, IWordApplicationEvents2
        {
            public WordApplicationEvents2_SinkHelper(OBDELIXAddinModule owner) : base(owner) {}

            /// <summary>
            /// The finalizer runs the same Dispose, which releases the connection point if it is
            /// still held.
            /// </summary>
            ~WordApplicationEvents2_SinkHelper() { Dispose();}

            protected override string GetGUID()
            {
                // The IID passed to FindConnectionPoint in ConnectTo. It must identify the
                // interface this class implements.
                return "000209fe-0000-0000-c000-000000000046";
            }

            void IWordApplicationEvents2.DocumentBeforeClose(object doc, ref bool cancel)
            {
                // cancel is passed by reference, so a value set by the receiver flows back to the
                // caller of the event.
                if (this.events != null)
                    this.events.DoDocumentBeforeClose(doc, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            void IWordApplicationEvents2.DocumentBeforePrint(object doc, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoDocumentBeforePrint(doc, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            void IWordApplicationEvents2.DocumentBeforeSave(object doc, ref bool saveAsUI, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoDocumentBeforeSave(doc, ref saveAsUI, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            /// <summary>
            /// This event has no arguments, so nothing is released.
            /// </summary>
            void IWordApplicationEvents2.DocumentChange()
            {
                if (this.events != null)
                    this.events.DoDocumentChange();
            }

            void IWordApplicationEvents2.DocumentOpen(object doc)
            {
                this.DoDocumentOpen(doc);
            }

            void IWordApplicationEvents2.NewDocument(object doc)
            {
                this.DoNewDocument(doc);
            }

            void IWordApplicationEvents2.Quit()
            {
                if (this.events != null)
                    this.events.DoQuit();
            }

            /// <summary>
            /// DoStartup is also reached through ConnectTo, right after a successful advise.
            /// </summary>
            void IWordApplicationEvents2.Startup()
            {
                if (this.events != null)
                    this.events.DoStartup();
            }

            void IWordApplicationEvents2.WindowActivate(object doc, object wn)
            {
                DoWindowActivate(doc, wn);
            }

            void IWordApplicationEvents2.WindowBeforeDoubleClick(object sel, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoWindowBeforeDoubleClick(sel, ref cancel);
                Globals.ReleaseComObject(sel);
            }

            void IWordApplicationEvents2.WindowBeforeRightClick(object sel, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoWindowBeforeRightClick(sel, ref cancel);
                Globals.ReleaseComObject(sel);
            }

            /// <summary>
            /// Unlike WindowActivate, deactivation does not touch the command bars.
            /// </summary>
            void IWordApplicationEvents2.WindowDeactivate(object doc, object wn)
            {
                if (this.events != null)
                    this.events.DoWindowDeactivate(doc, wn);
                Globals.ReleaseComObject(doc);
                Globals.ReleaseComObject(wn);
            }

            void IWordApplicationEvents2.WindowSelectionChange(object sel)
            {
                if (this.events != null)
                    this.events.DoWindowSelectionChange(sel);
                Globals.ReleaseComObject(sel);
            }
        }

        #endregion

        #region WordApplicationEvents3_SinkHelper

        [ClassInterface(ClassInterfaceType.None)]
        public partial class WordApplicationEvents3_SinkHelper : WordApplicationEvents_BaseLogic, IWordApplicationEvents3
        {
            /// <summary>
            /// Sink for the newer Word events interface. It has the same handlers as the Events2
            /// sink plus the e-postage and mail merge events, and each one forwards to events when
            /// set and releases every COM argument.
            /// </summary>
            public WordApplicationEvents3_SinkHelper(OBDELIXAddinModule owner) : base(owner) {}

            /// <summary>
            /// As in the Events2 sink, the finalizer calls Dispose to release a connection point
            /// that is still held.
            /// </summary>
            ~WordApplicationEvents3_SinkHelper() { Dispose();}

            protected override string GetGUID()
            {
                // The IID for this sink's connection point. It differs from the Events2 sink's, so
                // ConnectTo advises on the other interface.
                return "00020A00-0000-0000-C000-000000000046";
            }

            void IWordApplicationEvents3.DocumentBeforeClose(object doc, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoDocumentBeforeClose(doc, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            void IWordApplicationEvents3.DocumentBeforePrint(object doc, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoDocumentBeforePrint(doc, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            /// <summary>
            /// Both saveAsUI and cancel are by reference, so the receiver can change either one.
            /// </summary>
            void IWordApplicationEvents3.DocumentBeforeSave(object doc, ref bool saveAsUI, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoDocumentBeforeSave(doc, ref saveAsUI, ref cancel);
                Globals.ReleaseComObject(doc);
            }

            void IWordApplicationEvents3.DocumentChange()
            {
                if (this.events != null)
                    this.events.DoDocumentChange();
            }

            void IWordApplicationEvents3.DocumentOpen(object doc)
            {
                this.DoDocumentOpen(doc);
            }

            void IWordApplicationEvents3.NewDocument(object doc)
            {
                this.DoNewDocument(doc);
            }

            void IWordApplicationEvents3.Quit()
            {
                if (this.events != null)
                    this.events.DoQuit();
            }

            void IWordApplicationEvents3.Startup()
            {
                if (this.events != null)
                    this.events.DoStartup();
            }

            void IWordApplicationEvents3.WindowActivate(object doc, object wn)
            {
                DoWindowActivate(doc, wn);
            }

            void IWordApplicationEvents3.WindowBeforeDoubleClick(object sel, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoWindowBeforeDoubleClick(sel, ref cancel);
                Globals.ReleaseComObject(sel);
            }

            void IWordApplicationEvents3.WindowBeforeRightClick(object sel, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoWindowBeforeRightClick(sel, ref cancel);
                Globals.ReleaseComObject(sel);
            }

            void IWordApplicationEvents3.WindowDeactivate(object doc, object wn)
            {
                if (this.events != null)
                    this.events.DoWindowDeactivate(doc, wn);
                Globals.ReleaseComObject(doc);
                Globals.ReleaseComObject(wn);
            }

            void IWordApplicationEvents3.WindowSelectionChange(object sel)
            {
                if (this.events != null)
                    this.events.DoWindowSelectionChange(sel);
                Globals.ReleaseComObject(sel);
            }

            void IWordApplicationEvents3.EPostagePropertyDialog(object document)
            {
                if (this.events != null)
                    this.events.DoEPostagePropertyDialog(document);
                Globals.ReleaseComObject(document);
            }

            void IWordApplicationEvents3.EPostageInsert(object document)
            {
                if (this.events != null)
                    this.events.DoEPostageInsert(document);
                Globals.ReleaseComObject(document);
            }

            /// <summary>
            /// Both the source document and the merge result document are released after
            /// forwarding.
            /// </summary>
            void IWordApplicationEvents3.MailMergeAfterMerge(object document, object documentResult)
            {
                if (this.events != null)
                    this.events.DoMailMergeAfterMerge(document, documentResult);
                Globals.ReleaseComObject(document);
                Globals.ReleaseComObject(documentResult);
            }

            void IWordApplicationEvents3.MailMergeAfterRecordMerge(object document)
            {
                if (this.events != null)
                    this.events.DoMailMergeAfterRecordMerge(document);
                Globals.ReleaseComObject(document);
            }

            /// <summary>
            /// startRecord and endRecord are passed by value and go through unchanged. Only cancel
            /// can be changed by the receiver.
            /// </summary>
            void IWordApplicationEvents3.MailMergeBeforeMerge(object document, long startRecord, long endRecord, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoMailMergeBeforeMerge(document, startRecord, endRecord, ref cancel);
                Globals.ReleaseComObject(document);
            }

            void IWordApplicationEvents3.MailMergeBeforeRecordMerge(object document, ref bool cancel)
            {
                if (this.events != null)
                    this.events.DoMailMergeBeforeRecordMerge(document, ref cancel);
                Globals.ReleaseComObject(document);
            }

            void IWordApplicationEvents3.MailMergeDataSourceLoad(object document)
            {
                if (this.events != null)
                    this.events.DoMailMergeDataSourceLoad(document);
                Globals.ReleaseComObject(document);
            }

            /// <summary>
            /// handled is by reference, so the receiver can report back that it dealt with the
            /// validation.
            /// </summary>
            void IWordApplicationEvents3.MailMergeDataSourceValidate(object document, ref bool handled)
            {
                if (this.events != null)
                    this.events.DoMailMergeDataSourceValidate(document, ref handled);
                Globals.ReleaseComObject(document);
            }
        }

        #endregion
    }

    #endregion
}
