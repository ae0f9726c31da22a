/*
 * Defines Outlook-facing design-time components: explorer and inspector command bars that add
 * item-type filters, a single folder name and a folder-names collection to the base command bar,
 * plus a folder property-page descriptor that keeps a back-reference to its owning collection. It
 * also defines a UserControl that implements IPropertyPage by turning Dirty and Apply into events,
 * and that reaches its ActiveX client site through reflection. The control registers itself for
 * COM by adding or removing a "Control" subkey under its class key.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OlExplorerCommandBar
	/// <summary>
	/// Command bar component that adds filter settings to the base command bar: item-type flags,
	/// one folder name and a folder-names collection.
	/// </summary>
	[DesignerAttribute(typeof(OBDELIXCommandBarDesigner))]
	[ToolboxBitmapAttribute(typeof(OBDELIXCommandBar), "OlExplorerCommandBar.bmp")]
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	public class OBDELIXOlExplorerCommandBar : ObroVik.MSO.OBDELIXCommandBar
	{
		#region Fields
		private bool disposed = false;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The initial value must equal the DefaultValue attribute on ItemTypes, or the designer
		/// will treat the default as a change and serialize it.
		/// </summary>
		private OBDELIXOlExplorerItemTypes itemTypes = ObroVik.MSO.OBDELIXOlExplorerItemTypes.olMailItem;
		private OBDELIXFolderNamesCollection folderNames = null;
        /// <summary>
        /// Matches DefaultValue("*") on FolderName.
        /// </summary>
        private string folderName = "*";
		#endregion
		
		#region Constructor
		/// <summary>
		/// The component is added to the container before initialization, so a null container
		/// throws before FolderNames is created.
		/// </summary>
		public OBDELIXOlExplorerCommandBar(System.ComponentModel.IContainer container) 
		{
			container.Add(this);
			InitializeComponent();
		}
		public OBDELIXOlExplorerCommandBar()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Both constructors run this, so FolderNames is never null after construction; the
		/// collection receives this component as its owner.
		/// </summary>
		private void InitializeComponent()
		{			
			this.components = new System.ComponentModel.Container();
			this.folderNames = new ObroVik.MSO.OBDELIXFolderNamesCollection(this);
		}
		#endregion

		
		#region IDispose implementation
		/// <summary>
		/// The disposed flag makes the folder-name clearing run once, even if Dispose is called
		/// repeatedly; base.Dispose still runs on every call.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (!disposed) 
				{
					this.disposed = true;
					if (this.folderNames != null)
						this.folderNames.Clear();
				}
			}
			
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Hidden from the property grid, and the empty setter drops any assigned value, so the
		/// getter always returns whatever the base reports.
		/// </summary>
		[Browsable(false)]
		public override ObroVik.MSO.OBDELIXOfficeHostApp SupportedApps 
		{
			get {return base.SupportedApps; }
			set {}
		}

		/// <summary>
		/// Overridden only to expose Visible in the property grid with a default of true.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		public override bool Visible 
		{
			get {return base.Visible; }
			set {base.Visible = value; }
		}

		[Browsable(true)]
		[DefaultValue(ObroVik.MSO.OBDELIXOlExplorerItemTypes.olMailItem)]
		[Description("Item types for which the command bar is shown.")]
		[TypeConverter(typeof(OBDELIXOlExplorerItemTypesConvertor))]
		[Editor(typeof(OBDELIXOlExplorerItemTypesEditor), typeof(UITypeEditor))]
		public OBDELIXOlExplorerItemTypes ItemTypes 
		{
			get { return this.itemTypes; }
			set { this.itemTypes = value; }
		}

		[Browsable(true)]
		[DefaultValue("*")]
		[Description("A folder for which the command bar is shown.")]
		public string FolderName 
		{ 
			get { return this.folderName; }
			set 
			{
				// A null assignment is stored as an empty string, so the getter never returns
				// null; note that empty differs from the "*" default and will be serialized.
				if (value == null)
					this.folderName = string.Empty;
				else 
					this.folderName = value;
			}
		}

		/// <summary>
		/// Content serialization makes the designer write the collection's items rather than assign
		/// the property, which is why no setter is needed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("Folders for which the command bar is shown.")]
		public OBDELIXFolderNamesCollection FolderNames 
		{
			get {return this.folderNames; }
		}
		#endregion
	}
	#endregion

	#region OBDELIXOlFolderPage
	/// <summary>
	/// Non-visual component that describes a property page: its ProgID, tab title, folder filters
	/// and item types, plus the collection that holds it.
	/// </summary>
	[ToolboxItem(false)]
	[ComVisible(false)]
	[DesignTimeVisible(false)]
	public sealed class OBDELIXOlFolderPage : System.ComponentModel.Component
	{
		#region Fields
		private bool disposed = false;
		private string folderName = "*";
		private string pageProgId = "";
		private string pageTitle = "";
		private OBDELIXOlFolderPageCollection collection = null;
		private OBDELIXFolderNamesCollection folderNames = null;
		private OBDELIXOlExplorerItemTypes itemTypes = ObroVik.MSO.OBDELIXOlExplorerItemTypes.olMailItem;
		#endregion

		#region Constructor
		public OBDELIXOlFolderPage(System.ComponentModel.IContainer container) 
		{
			container.Add(this);
			InitializeComponent();
		}
		public OBDELIXOlFolderPage()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (!this.disposed) 
				{
					this.disposed = true;
					// Detaches the page from its owning collection once; without this a disposed
					// page would stay listed.
					if (collection != null) collection.Remove(this);
				}
			}
			
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			folderNames = new ObroVik.MSO.OBDELIXFolderNamesCollection(this);
		}
		#endregion

		#region Properties
		[Browsable(true)]
		[DefaultValue("*")]
		[Description("A folder for which the property page will be shown.")]
		public string FolderName 
		{
			get { return this.folderName; }
			// Unlike the command bars, a null value is stored as is here.
			set { this.folderName = value; }
		}
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Folders for which the property page will be shown.")]
		public OBDELIXFolderNamesCollection FolderNames 
		{
			get {return this.folderNames; }
		}
		[Browsable(true)]
		[DefaultValue("")]
		[Description("A ProgID of the property page.")]
		public string PageProgID 
		{
			get { return this.pageProgId; }
			set { this.pageProgId = value; }
		}
		[Browsable(true)]
		[DefaultValue("")]
		[Description("A title of the property page tab.")]
		public string PageTitle 
		{
			get { return this.pageTitle; }
			set { this.pageTitle = value; }
		}
		[Browsable(true)]
		[DefaultValue(ObroVik.MSO.OBDELIXOlExplorerItemTypes.olMailItem)]
		[Description("Item types for which the property page will be shown.")]
		[TypeConverter(typeof(OBDELIXOlExplorerItemTypesConvertor))]
		[Editor(typeof(OBDELIXOlExplorerItemTypesEditor), typeof(UITypeEditor))]
		public OBDELIXOlExplorerItemTypes ItemTypes 
		{
			get { return this.itemTypes; }
			set { this.itemTypes = value; }
		}
		[Browsable(false)]
		public OBDELIXOlFolderPageCollection Collection 
		{
			get { return collection;}
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Only code in this assembly can set the back-reference that Dispose uses to remove the
		/// page.
		/// </summary>
		internal void SetCollection (OBDELIXOlFolderPageCollection collection)
		{
			this.collection = collection;
		}
		#endregion
	}
	#endregion

	#region OlInspectorCommandBar
	/// <summary>
	/// Inspector counterpart of the explorer command bar; its item types come from a separate enum
	/// and are kept in objClass.
	/// </summary>
	[ToolboxItem(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarDesigner))]
	[ToolboxBitmapAttribute(typeof(OBDELIXCommandBar), "OlInspectorCommandBar.bmp")]
	[ComVisible(false)]
	[DesignTimeVisible(true)]
	public class OBDELIXOlInspectorCommandBar : ObroVik.MSO.OBDELIXCommandBar
	{
		#region Fields
		private bool disposed = false;
		private string folderName = "*";
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Must stay equal to the DefaultValue attribute on ItemTypes.
		/// </summary>
		private ObroVik.MSO.OBDELIXOlInspectorItemTypes objClass = ObroVik.MSO.OBDELIXOlInspectorItemTypes.olMail;
		private OBDELIXFolderNamesCollection folderNames = null;
		#endregion

		#region Constructor
		public OBDELIXOlInspectorCommandBar(System.ComponentModel.IContainer container) 
		{
			container.Add(this);
			InitializeComponent();
		}
		public OBDELIXOlInspectorCommandBar()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.folderNames = new ObroVik.MSO.OBDELIXFolderNamesCollection(this);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Same one-time clearing as the explorer bar.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (!disposed) 
				{
					this.disposed = true;
					if (this.folderNames != null)
						this.folderNames.Clear();
				}
			}
			
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public override ObroVik.MSO.OBDELIXOfficeHostApp SupportedApps 
		{
			get {return base.SupportedApps; }
			set {}
		}
		[Browsable(true)]
		[DefaultValue(true)]
		public override bool Visible 
		{
			get {return base.Visible; }
			set {base.Visible = value; }
		}

		[Browsable(true)]
		[DefaultValue(ObroVik.MSO.OBDELIXOlInspectorItemTypes.olMail)]
		[Description("Item types for which the command bar is shown.")]
		[TypeConverter(typeof(OBDELIXOlInspectorItemTypesConvertor))]
		[Editor(typeof(OBDELIXOlInspectorItemTypesEditor), typeof(UITypeEditor))]
		public OBDELIXOlInspectorItemTypes ItemTypes 
		{
			get { return this.objClass; }
			set { this.objClass = value; }
		}

		[Browsable(true)]
		[DefaultValue("*")]
		[Description("A folder for which the command bar is shown.")]
		public string FolderName 
		{ 
			get { return this.folderName; }
			// Null becomes an empty string, as in the explorer bar.
			set 
			{
				if (value == null)
					this.folderName = string.Empty;
				else 
					this.folderName = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Description("Item types for which the command bar is shown.")]
		public OBDELIXFolderNamesCollection FolderNames 
		{
			get {return this.folderNames; }
		}
		#endregion
	}
	#endregion

	#region OlPropertyPage
	/// <summary>
	/// The fixed GUID gives the control a stable CLSID, so the key passed to the COM registration
	/// functions is the same on every registration.
	/// </summary>
	[ToolboxItem(false)]
	[Guid("7778C053-6FF1-409a-A0B9-CE47F50ECAC3")]
	public class OBDELIXOlPropertyPage : System.Windows.Forms.UserControl, IPropertyPage
	{
		#region Fields
		private System.ComponentModel.Container components = null;
		private string helpFile = "";
		private int helpContext = 0;
		#endregion
		
		#region Events
		[Category("Outlook")]
		public event ObroVik.MSO.OBDELIXDirty_EventHandler Dirty;
		[Category("Outlook")]
		public event EventHandler Apply;
		#endregion
		
		#region Constructor
		public OBDELIXOlPropertyPage()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.Name = "OlPropertyPage";
			this.Size = new System.Drawing.Size(168, 136);
			this.Load += new System.EventHandler(this.OlPropertyPage_Load);
		}
		#endregion

		#region IPropertyPage implementation
		/// <summary>
		/// Copies the HelpFile and HelpContext properties into the caller's ref parameters.
		/// </summary>
		void IPropertyPage.GetPageInfo(ref string helpFile, ref int helpContext)
		{
			helpFile = this.HelpFile;
			helpContext = this.HelpContext;
		}

		/// <summary>
		/// Without a Dirty handler the page always reports changes. With handlers, all of them
		/// share one args object, so the value left after the last handler is returned.
		/// </summary>
		bool IPropertyPage.Dirty
		{
			get
			{
				if(this.Dirty != null)
				{ 
					ObroVik.MSO.OBDELIXDirtyEventArgs e = new ObroVik.MSO.OBDELIXDirtyEventArgs();
					this.Dirty(this, e);
					return e.Dirty;
				}
				else
					return true;
			}
		}

		[Category("Outlook")]
		[DefaultValue("")]
		[Browsable(true)]
		public string HelpFile 
		{
			get {return this.helpFile; }
			set {this.helpFile = value; }
		}

		[Category("Outlook")]
		[DefaultValue(0)]
		[Browsable(true)]
		public int HelpContext 
		{
			get {return this.helpContext; }
			set {this.helpContext = value; }
		}

		/// <summary>
		/// Raises Apply only when something has subscribed; otherwise the call does nothing.
		/// </summary>
		void IPropertyPage.Apply()
		{
			if(this.Apply != null)
				this.Apply(this, EventArgs.Empty);
		}
		#endregion IPropertyPage implementation

		#region Implementation
		/// <summary>
		/// Linear, case-sensitive search that returns the first property with the exact name, or
		/// null.
		/// </summary>
		private PropertyInfo GetMemberByName(PropertyInfo[] properties, string name)
		{
			foreach (PropertyInfo property in properties)
			{
				if (property.Name == name)
					return property;
			}
			return null;
		}

		/// <summary>
		/// Cached client site, fetched lazily on Load or on the first OnStatusChange.
		/// </summary>
		protected object clientSite = null;
		private void GetClientSite()
		{
			try
			{
				string formsAssemblyName	= Type.GetType("System.Object").Assembly.CodeBase;
				formsAssemblyName			= formsAssemblyName.Replace("mscorlib.dll", "System.Windows.Forms.dll");
				formsAssemblyName			= formsAssemblyName.Replace("file:///", string.Empty);
				formsAssemblyName			= AssemblyName.GetAssemblyName(formsAssemblyName).FullName;
				string controlTypeName		= Assembly.CreateQualifiedName(formsAssemblyName, "System.Windows.Forms.Control");
				Type tSystemWindowsFormsControl;
				tSystemWindowsFormsControl = Type.GetType(controlTypeName);
				// Non-public members are included so that a non-public property on Control can be
				// found by name.
				BindingFlags allMembers = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
				PropertyInfo[] properties = tSystemWindowsFormsControl.GetProperties(allMembers);
				PropertyInfo activeXInstanceProperty = this.GetMemberByName(properties, "ActiveXInstance");
				// Reads the control's ActiveX wrapper and calls its GetClientSite method by name,
				// since neither member is reachable through public API.
				object objActiveXInstance = activeXInstanceProperty.GetValue(this, null);
				clientSite = objActiveXInstance.GetType().InvokeMember("GetClientSite", BindingFlags.InvokeMethod, null, objActiveXInstance, null);
			}
			catch (Exception ex)
			{
				// Any failure, such as the property not being found and then dereferenced as null,
				// ends here with a message box; clientSite stays null.
				MessageBox.Show(String.Format("{0} error: the add-in has fired an exception. ", this.GetType().Name) + ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Tells the client site that the page's status changed, fetching the site first if needed.
		/// If the site cannot be obtained, the resulting exception is swallowed and nothing is
		/// notified.
		/// </summary>
		public void OnStatusChange()
		{
			try
			{
				if (clientSite == null) this.GetClientSite();
				clientSite.GetType().InvokeMember("OnStatusChange", BindingFlags.InvokeMethod, null, clientSite, null);
			}
			catch {}
		}
		private void OlPropertyPage_Load(object sender, System.EventArgs e)
		{
			// Fetching on Load means the site is usually ready before the first status change.
			if (clientSite == null) this.GetClientSite();
		}
		#endregion

		#region COM Registration Function(s)
		/// <summary>
		/// Run during COM registration. The incoming key starts with "HKEY_CLASSES_ROOT\", which is
		/// stripped so it can be opened relative to Registry.ClassesRoot; an empty "Control" subkey
		/// is then created under the class key.
		/// </summary>
		[ComRegisterFunction()]
		public static void OlPropertyPageRegister(string key)
		{
		  // Parse the key that is passed in to get the Guid.
		  StringBuilder stringBuilderKey = new StringBuilder(key); 
		  stringBuilderKey.Replace(@"HKEY_CLASSES_ROOT\", "");

		  // Open the key for writing.
		  RegistryKey regKeyPPG = null;
		  RegistryKey regPPG = null;
		  try
		  {
			  // If the class key does not exist, nothing is written and no error is raised.
			  regKeyPPG = Registry.ClassesRoot.OpenSubKey(stringBuilderKey.ToString(), true);
              if (regKeyPPG !=null)
              {
                regPPG = regKeyPPG.CreateSubKey("Control");
                if (regPPG != null)
                  regPPG.Close();

                if (regKeyPPG != null)
                  regKeyPPG.Close();
               }
		  }
		  catch (Exception)
		  {
			  // Closes any keys left open when an exception is thrown; the exception itself is
			  // discarded.
			  if(regKeyPPG !=null) regKeyPPG.Close();
			  if(regPPG !=null) regPPG.Close();
		  }
		}

		/// <summary>
		/// Reverses registration by deleting the "Control" subkey under the same class key.
		/// </summary>
		[ComUnregisterFunction()]
		public static void OlPropertyPageUnregister(string key)
		{
		  // Parse the key that is passed in to get the Guid.
		  StringBuilder stringBuilderKey = new StringBuilder(key); 
		  stringBuilderKey.Replace(@"HKEY_CLASSES_ROOT\", "");

		  // Open the key for deleting.
		  RegistryKey regKeyPPG = null;
		  try
		  {
			  // Open the registry with writing.
			  regKeyPPG = Registry.ClassesRoot.OpenSubKey(stringBuilderKey.ToString(), true);
			  if (regKeyPPG != null)
			  {
				  // Passing false means a missing subkey does not throw.
				  regKeyPPG.DeleteSubKey("Control",false);
				  regKeyPPG.Close();
			  }
		  }
		  catch (Exception)
		  {
			  // Closes the key if an exception is thrown after it was opened.
			  if(regKeyPPG !=null) regKeyPPG.Close();
		  }
		}
		#endregion
	}
	#endregion
}
