using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBar
	/// <summary>
	/// A command bar of the add-in. The module finds it in the host by its name or adds it, and puts
	/// its controls in; naming a bar of the host's own (such as "Standard") puts the controls there.
	/// </summary>
	[DesignerAttribute(typeof(OBDELIXCommandBarDesigner))]
	[ToolboxBitmapAttribute(typeof(OBDELIXCommandBar), "CommandBar.bmp")]
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	public class OBDELIXCommandBar : System.ComponentModel.Component
	{
		#region Fields
		/// <summary>
		/// Every host: by default a bar goes into each host the add-in runs in.
		/// </summary>
		private const OBDELIXOfficeHostApp allHosts = OBDELIXOfficeHostApp.ohaExcel | OBDELIXOfficeHostApp.ohaWord
			| OBDELIXOfficeHostApp.ohaOutlook | OBDELIXOfficeHostApp.ohaPowerPoint | OBDELIXOfficeHostApp.ohaAccess
			| OBDELIXOfficeHostApp.ohaProject | OBDELIXOfficeHostApp.ohaFrontPage | OBDELIXOfficeHostApp.ohaMapPoint
			| OBDELIXOfficeHostApp.ohaVisio | OBDELIXOfficeHostApp.ohaPublisher;

		private bool disposed = false;
		private OBDELIXAddinModule addinModule = null;
		private OBDELIXCommandBarControlCollection controls = null;
		private Office.CommandBar commandBarObj = null;
		private string regKey = null;
		private string commandBarName = "";
		private string commandBarTag = "";
		private string description = "";
		private OBDELIXOfficeHostApp supportedApps = allHosts;
		private OBDELIXMsoBarPosition position = OBDELIXMsoBarPosition.obdelixMsoBarFloating;
		private int left = -1;
		private int top = -1;
		private int rowIndex = -1;
		private int updateCounter = 0;
		private bool temporary = false;
		private bool visible = true;
		private bool enabled = true;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the bar and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBar(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Creates the bar.
		/// </summary>
		public OBDELIXCommandBar()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A new bar gets a new GUID as its CommandBarTag.
		/// </summary>
		private void InitializeComponent()
		{
			controls = new OBDELIXCommandBarControlCollection(this);
			commandBarTag = Guid.NewGuid().ToString();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// The bar's controls are disposed with it. The host bar is left: a permanent one stays there
		/// for the next session (a temporary one the module uninstalls when it disconnects).
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && !disposed)
			{
				disposed = true;
				controls.Dispose();
				CommandBarObj = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The name by which the bar is found in the host or added to it.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The name of the command bar in the host application.")]
		public string CommandBarName
		{
			get { return commandBarName; }
			set { commandBarName = value; }
		}

		/// <summary>
		/// Names the bar's record under the add-in's key (CommandBars\&lt;CommandBarTag&gt;).
		/// </summary>
		[Browsable(true)]
		[Description("A unique tag of the command bar.")]
		[Editor(typeof(OBDELIXNewGuidEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(OBDELIXNewGuidConvertor))]
		public string CommandBarTag
		{
			get { return commandBarTag; }
			set { commandBarTag = value; }
		}

		/// <summary>
		/// A description of the bar.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("A description of the command bar.")]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// The hosts the bar goes into.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(allHosts)]
		[Description("Specifies the host applications the command bar is added to.")]
		[Editor(typeof(OBDELIXSupportedAppsEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(OBDELIXHostAppSetConvertor))]
		public virtual OBDELIXOfficeHostApp SupportedApps
		{
			get { return supportedApps; }
			set { supportedApps = value; }
		}

		/// <summary>
		/// Whether the bar is shown: while it is bound, the host bar's.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Specifies whether the command bar is shown.")]
		public virtual bool Visible
		{
			get { return IsConnected ? commandBarObj.Visible : visible; }
			set { SetVisible(value); }
		}

		/// <summary>
		/// Whether the bar is enabled: while it is bound, the host bar's.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Specifies whether the command bar is enabled.")]
		public bool Enabled
		{
			get { return IsConnected ? commandBarObj.Enabled : enabled; }
			set
			{
				enabled = value;
				if (IsConnected)
					commandBarObj.Enabled = value;
			}
		}

		/// <summary>
		/// Where the bar is docked: while it is bound, the host bar's.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(OBDELIXMsoBarPosition.obdelixMsoBarFloating)]
		[Description("The docking position of the command bar.")]
		public OBDELIXMsoBarPosition Position
		{
			get { return IsConnected ? (OBDELIXMsoBarPosition)commandBarObj.Position : position; }
			set
			{
				position = value;
				if (IsConnected)
					commandBarObj.Position = (Office.MsoBarPosition)value;
			}
		}

		/// <summary>
		/// The left edge of the bar: while it is bound, the host bar's. Negative: the host places the
		/// bar.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(-1)]
		[Description("The left edge of the command bar; a negative value leaves it to the host.")]
		public int Left
		{
			get { return IsConnected ? commandBarObj.Left : left; }
			set
			{
				left = value;
				if (IsConnected)
					commandBarObj.Left = value;
			}
		}

		/// <summary>
		/// The top edge of the bar: while it is bound, the host bar's. Negative: the host places the
		/// bar.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(-1)]
		[Description("The top edge of the command bar; a negative value leaves it to the host.")]
		public int Top
		{
			get { return IsConnected ? commandBarObj.Top : top; }
			set
			{
				top = value;
				if (IsConnected)
					commandBarObj.Top = value;
			}
		}

		/// <summary>
		/// The docking row of the bar: while it is bound, the host bar's. Negative: the host places
		/// the bar.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(-1)]
		[Description("The docking row of the command bar; a negative value leaves it to the host.")]
		public int RowIndex
		{
			get { return IsConnected ? commandBarObj.RowIndex : rowIndex; }
			set
			{
				rowIndex = value;
				if (IsConnected)
					commandBarObj.RowIndex = value;
			}
		}

		/// <summary>
		/// A temporary bar is added for the session only and is removed when the add-in disconnects.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Specifies whether the command bar is removed when the add-in is disconnected.")]
		public bool Temporary
		{
			get { return temporary; }
			set { temporary = value; }
		}

		/// <summary>
		/// Raised by the designer on each change of the bar. When it differs from the counter recorded
		/// under the add-in's key, the bar is rebuilt at the next start: its properties are put on the
		/// host bar again and its controls, those the user deleted too, are put in again.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("A change of this number makes the command bar be rebuilt in the host.")]
		public int UpdateCounter
		{
			get { return updateCounter; }
			set { updateCounter = value; }
		}

		/// <summary>
		/// The controls of the bar.
		/// </summary>
		[Browsable(true)]
		[Description("The controls of the command bar.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OBDELIXCommandBarControlCollection Controls
		{
			get { return controls; }
		}

		/// <summary>
		/// True when the bound host bar is one of the host's own.
		/// </summary>
		[Browsable(false)]
		public bool BuiltIn
		{
			get { return IsConnected && commandBarObj.BuiltIn; }
		}

		/// <summary>
		/// Whether the bar is bound to a host bar that still exists. A host bar that has gone away
		/// (access throws) is dropped.
		/// </summary>
		[Browsable(false)]
		public bool IsConnected
		{
			get
			{
				if (commandBarObj != null)
					try
					{
						string hostName = commandBarObj.Name;
					}
					catch
					{
						CommandBarObj = null;
					}
				return commandBarObj != null;
			}
		}

		/// <summary>
		/// The host bar (Office CommandBar) the component is bound to.
		/// </summary>
		[Browsable(false)]
		public object CommandBarObj
		{
			get { return commandBarObj; }
			set
			{
				if (commandBarObj != null && commandBarObj != value)
					Globals.ReleaseComObject(commandBarObj);
				commandBarObj = value as Office.CommandBar;
			}
		}

		/// <summary>
		/// Word's Context of the bound bar: the template or document the bar is kept in. The host
		/// interface does not carry it, so it is read late-bound; a host whose bars have none gives an
		/// empty string.
		/// </summary>
		internal string Context
		{
			get
			{
				try
				{
					return Convert.ToString(commandBarObj.GetType().InvokeMember("Context", BindingFlags.GetProperty, null, commandBarObj, null));
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// The module the bar is installed by; it is passed on to the bar's controls.
		/// </summary>
		internal OBDELIXAddinModule AddinModule
		{
			get { return addinModule; }
			set
			{
				addinModule = value;
				foreach (OBDELIXCommandBarControl control in controls)
					control.AddinModule = value;
			}
		}

		/// <summary>
		/// The localized name of the bound host bar.
		/// </summary>
		internal string CommandBarNameLocal
		{
			set { commandBarObj.NameLocal = value; }
		}

		/// <summary>
		/// Whether a host bar is bound, without checking that it still exists.
		/// </summary>
		internal bool _IsConnected
		{
			get { return commandBarObj != null; }
		}

		/// <summary>
		/// Whether the bound host bar has its collection of controls.
		/// </summary>
		internal bool IsCollectionExists
		{
			get { return IsConnected && commandBarObj.Controls != null; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Keeps whether the bar is to be shown and shows or hides the bound host bar. A bar bound
		/// later takes the value when it is added or rebuilt.
		/// </summary>
		internal void SetVisible(bool visible)
		{
			this.visible = visible;
			if (IsConnected)
				commandBarObj.Visible = visible;
		}

		/// <summary>
		/// Called once the bar is bound to its host bar. The bar's properties are put on the host bar
		/// when forceUpdate is set or the UpdateCounter differs from the one recorded under
		/// CommandBars\&lt;CommandBarTag&gt; of the add-in's key, so the user's placing of the bar stays
		/// until the counter changes; a bar of the host's own is left as it is. The record keeps the
		/// bar's name as its default value (FindDebris removes the bars recorded that the add-in no
		/// longer has) and the counter. Returns whether the counter differed.
		/// </summary>
		internal bool SetProperties(string regKey, bool forceUpdate)
		{
			this.regKey = regKey;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey + "\\CommandBars\\" + commandBarTag))
			{
				bool changed = !updateCounter.Equals(key.GetValue("UpdateCounter"));
				if ((forceUpdate || changed) && !commandBarObj.BuiltIn)
				{
					commandBarObj.Position = (Office.MsoBarPosition)position;
					if (left >= 0)
						commandBarObj.Left = left;
					if (top >= 0)
						commandBarObj.Top = top;
					if (rowIndex >= 0)
						commandBarObj.RowIndex = rowIndex;
					commandBarObj.Enabled = enabled;
					commandBarObj.Visible = visible;
				}
				key.SetValue("", commandBarName);
				key.SetValue("UpdateCounter", updateCounter);
				return changed;
			}
		}

		/// <summary>
		/// Binds the controls to those of the newly bound host bar (by their tags), as the module puts
		/// them in: controls the user deleted stay deleted.
		/// </summary>
		internal void ReconnectControls()
		{
			for (int i = 0; i < controls.Count; i++)
				addinModule.InternalAddControl(controls[i], this, null, true, false);
		}

		/// <summary>
		/// Removes the bar from the host bars the module now works with (found by its name): its
		/// controls, then the bar itself unless it is one of the host's own, and the records under
		/// the add-in's key when the bar was installed in this session (an uninstall removes the
		/// whole key).
		/// </summary>
		internal void Uninstall()
		{
			CommandBarObj = addinModule.FindCommandBarObj(commandBarName);
			RegistryKey controlsKey = OpenRegKey("Controls");
			RegistryKey barsKey = OpenRegKey("CommandBars");
			try
			{
				for (int i = 0; i < controls.Count; i++)
					controls[i].Uninstall(controlsKey);
				if (IsConnected && !commandBarObj.BuiltIn)
					commandBarObj.Delete();
				if (barsKey != null)
					barsKey.DeleteSubKey(commandBarTag, false);
			}
			finally
			{
				if (controlsKey != null)
					controlsKey.Close();
				if (barsKey != null)
					barsKey.Close();
				CommandBarObj = null;
			}
		}

		/// <summary>
		/// Removes a control of the bar (at any depth) from the host, with its records, and from the
		/// module's container.
		/// </summary>
		internal void UninstallControl(OBDELIXCommandBarControl control)
		{
			RegistryKey controlsKey = OpenRegKey("Controls");
			try
			{
				control.Uninstall(controlsKey);
			}
			finally
			{
				if (controlsKey != null)
					controlsKey.Close();
			}
			addinModule.DeleteFromContainer(control);
		}

		/// <summary>
		/// Opens a subkey of the add-in's key for writing; null when the bar was not installed in this
		/// session or the subkey does not exist.
		/// </summary>
		private RegistryKey OpenRegKey(string subKey)
		{
			if (regKey == null)
				return null;
			return Registry.CurrentUser.OpenSubKey(regKey + "\\" + subKey, true);
		}
		#endregion
	}
	#endregion
}
