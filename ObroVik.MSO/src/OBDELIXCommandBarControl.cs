using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarControl
	/// <summary>
	/// A control of an add-in's command bar or popup, and the base of the typed controls. Used by
	/// itself it puts a copy of a host's built-in control (an Id above 1) onto the bar. The module
	/// binds it to its host control (ControlObj) and puts its properties on; the ControlTag is the
	/// host control's Tag, by which the control is found again in later sessions.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXCommandBarControl), "CommandBarControl.bmp")]
	public class OBDELIXCommandBarControl : System.ComponentModel.Component
	{
		#region Fields
		private OBDELIXAddinModule addinModule = null;
		private OBDELIXBaseControlCollection collection = null;
		private Office.CommandBarControl control = null;
		private string controlTag = "";
		private string tag = "";
		private string caption = "";
		private string descriptionText = "";
		private string parameter = "";
		private int id = 1;
		private int before = 0;
		private int beforeID = 0;
		private int afterID = 0;
		private int updateCounter = 0;
		private bool temporary = false;
		private bool visible = true;
		private bool enabled = true;
		private bool beginGroup = false;
		private OBDELIXOlExplorerItemTypes olExplorerItemTypes = OBDELIXOlExplorerItemTypes.olMailItem;
		private OBDELIXOlInspectorItemTypes olInspectorItemTypes = OBDELIXOlInspectorItemTypes.olMail;
		private ADXOLItemTypeAction olItemTypeAction;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the control and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarControl(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Creates the control.
		/// </summary>
		public OBDELIXCommandBarControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A new control gets a new GUID as its ControlTag.
		/// </summary>
		private void InitializeComponent()
		{
			controlTag = Guid.NewGuid().ToString();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// A temporary control leaves the host with the add-in; a permanent one stays there for the
		/// next session (Remove of its collection is what deletes it). The control is unhooked and
		/// taken out of its collection's list, which Clear of the collection relies on.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (temporary && IsConnected)
					control.Delete(false);
				ControlObj = null;
				if (collection != null)
				{
					IList list = collection;
					collection = null;
					list.Remove(this);
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The Tag of the host control, unique among the add-in's controls; the control is found in the
		/// host by it.
		/// </summary>
		[Browsable(true)]
		[Description("Specifies the Tag of the host control, by which the control is found in the host.")]
		[Editor(typeof(OBDELIXNewGuidEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(OBDELIXNewGuidConvertor))]
		public string ControlTag
		{
			get { return controlTag; }
			set
			{
				controlTag = value;
				if (IsConnected)
					control.Tag = value;
			}
		}

		/// <summary>
		/// A user-defined value.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Reads and writes a user-defined value.")]
		public string Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// 1 for a control of the add-in's own; above 1, the Id of the host's built-in control that is
		/// put on the bar. Zero and negative values are stored as 1.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(1)]
		[Description("1 for a custom control, or the Id of a built-in control to put on the command bar.")]
		public int Id
		{
			get { return id; }
			set
			{
				id = value;
				if (id <= 0)
					id = 1;
			}
		}

		/// <summary>
		/// 1-based position of the control on its bar; 0 leaves it to BeforeID, AfterID or the end.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("The 1-based position of the control on its command bar; 0 places it by BeforeID, AfterID or at the end.")]
		public int Before
		{
			get { return before; }
			set { before = value; }
		}

		/// <summary>
		/// The Id of a control of the bar this control goes before (when Before is 0).
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("The Id of a control of the command bar this control is placed before.")]
		public int BeforeID
		{
			get { return beforeID; }
			set { beforeID = value; }
		}

		/// <summary>
		/// The Id of a control of the bar this control goes after (when Before and BeforeID are 0).
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("The Id of a control of the command bar this control is placed after.")]
		public int AfterID
		{
			get { return afterID; }
			set { afterID = value; }
		}

		/// <summary>
		/// A temporary control is added for the session only and is removed when the add-in
		/// disconnects.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Specifies whether the control is removed when the add-in is disconnected.")]
		public bool Temporary
		{
			get { return temporary; }
			set { temporary = value; }
		}

		/// <summary>
		/// The caption of the control. Left empty, the host's own caption (of a built-in control)
		/// stays.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The caption of the control.")]
		public string Caption
		{
			get { return caption; }
			set
			{
				caption = value;
				if (IsConnected)
					control.Caption = value;
			}
		}

		/// <summary>
		/// The text the host shows in its status bar for the control.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The description of the control shown in the status bar.")]
		public string DescriptionText
		{
			get { return descriptionText; }
			set
			{
				descriptionText = value;
				if (IsConnected)
					control.DescriptionText = value;
			}
		}

		/// <summary>
		/// Free text kept with the host control (the Parameter it is added with).
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Free text kept with the host control.")]
		public string Parameter
		{
			get { return parameter; }
			set
			{
				parameter = value;
				if (IsConnected)
					control.Parameter = value;
			}
		}

		/// <summary>
		/// Whether a separator precedes the control.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Specifies whether a separator precedes the control.")]
		public bool BeginGroup
		{
			get { return beginGroup; }
			set
			{
				beginGroup = value;
				if (IsConnected)
					control.BeginGroup = value;
			}
		}

		/// <summary>
		/// Whether the control is shown.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Specifies whether the control is shown.")]
		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (IsConnected)
					control.Visible = value;
			}
		}

		/// <summary>
		/// Whether the control is enabled.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Specifies whether the control is enabled.")]
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				if (IsConnected)
					control.Enabled = value;
			}
		}

		/// <summary>
		/// Raised by the designer on each change of the control. When it differs from the counter
		/// recorded under the add-in's key, the properties are put on the host control again at the
		/// next start.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("A change of this number makes the control's properties be put on the host control again.")]
		public int UpdateCounter
		{
			get { return updateCounter; }
			set { updateCounter = value; }
		}

		/// <summary>
		/// The Outlook explorer item types for which the control is shown or enabled (see
		/// OlItemTypeAction), when they differ from its bar's.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[DefaultValue(OBDELIXOlExplorerItemTypes.olMailItem)]
		[Description("Outlook explorer item types for which the control is shown or enabled.")]
		[TypeConverter(typeof(OBDELIXOlExplorerItemTypesConvertor))]
		[Editor(typeof(OBDELIXOlExplorerItemTypesEditor), typeof(UITypeEditor))]
		public OBDELIXOlExplorerItemTypes OlExplorerItemTypes
		{
			get { return olExplorerItemTypes; }
			set { olExplorerItemTypes = value; }
		}

		/// <summary>
		/// The Outlook inspector item types for which the control is shown or enabled (see
		/// OlItemTypeAction), when they differ from its bar's.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[DefaultValue(OBDELIXOlInspectorItemTypes.olMail)]
		[Description("Outlook inspector item types for which the control is shown or enabled.")]
		[TypeConverter(typeof(OBDELIXOlInspectorItemTypesConvertor))]
		[Editor(typeof(OBDELIXOlInspectorItemTypesEditor), typeof(UITypeEditor))]
		public OBDELIXOlInspectorItemTypes OlInspectorItemTypes
		{
			get { return olInspectorItemTypes; }
			set { olInspectorItemTypes = value; }
		}

		/// <summary>
		/// What the Outlook item types decide: whether the control is shown or enabled.
		/// </summary>
		[Browsable(true)]
		[Category("Microsoft Outlook")]
		[Description("Specifies whether the Outlook item types show or enable the control.")]
		public ADXOLItemTypeAction OlItemTypeAction
		{
			get { return olItemTypeAction; }
			set { olItemTypeAction = value; }
		}

		/// <summary>
		/// Whether the control is bound to a host control that still exists. A host control that has
		/// gone away (access throws) is dropped.
		/// </summary>
		[Browsable(false)]
		public bool IsConnected
		{
			get
			{
				if (control != null)
					try
					{
						int hostId = control.Id;
					}
					catch
					{
						ControlObj = null;
					}
				return control != null;
			}
		}

		/// <summary>
		/// The host control (Office CommandBarControl) the component is bound to. Assigning hooks the
		/// host control's events (and unhooks those of the one before); null unbinds.
		/// </summary>
		[Browsable(false)]
		public object ControlObj
		{
			get { return control; }
			set
			{
				if (control != null)
				{
					try
					{
						Unhook(control);
					}
					catch
					{
						// A host control that has gone away cannot be unhooked.
					}
					if (control != value)
						Globals.ReleaseComObject(control);
				}
				control = value as Office.CommandBarControl;
				if (control != null)
					Hook(control);
			}
		}

		/// <summary>
		/// The module the control is installed by.
		/// </summary>
		internal virtual OBDELIXAddinModule AddinModule
		{
			get { return addinModule; }
			set { addinModule = value; }
		}

		/// <summary>
		/// The ControlTag as the module keys its lists and registry records by it.
		/// </summary>
		internal string _ControlTag
		{
			get { return controlTag; }
		}

		/// <summary>
		/// The host control type (a boxed MsoControlType) the control is added as; null for a plain
		/// control, which puts a built-in control on by its Id alone.
		/// </summary>
		internal virtual object _ControlType
		{
			get { return null; }
		}

		/// <summary>
		/// The Id: 1 for a custom control, above 1 for a built-in one.
		/// </summary>
		internal int _Id
		{
			get { return id; }
		}

		/// <summary>
		/// The Parameter the host control is added with.
		/// </summary>
		internal string _Parameter
		{
			get { return parameter; }
		}

		/// <summary>
		/// The control as a popup, or null.
		/// </summary>
		internal OBDELIXCommandBarPopup AsPopup
		{
			get { return this as OBDELIXCommandBarPopup; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Set by the collection the control is put into (null when it is taken out).
		/// </summary>
		internal void SetCollection(OBDELIXBaseControlCollection collection)
		{
			this.collection = collection;
		}

		/// <summary>
		/// The command bar the control is on, through the popups it is nested in; null when it is in
		/// no collection.
		/// </summary>
		internal OBDELIXCommandBar GetCommandBar()
		{
			if (collection == null)
				return null;
			if (collection.Owner is OBDELIXCommandBarPopup)
				return (collection.Owner as OBDELIXCommandBarPopup).GetCommandBar();
			return collection.Owner as OBDELIXCommandBar;
		}

		/// <summary>
		/// The name of the command bar the control is on; empty when it is on none.
		/// </summary>
		internal string GetCommandBarName()
		{
			OBDELIXCommandBar commandBar = GetCommandBar();
			return commandBar != null ? commandBar.CommandBarName : string.Empty;
		}

		/// <summary>
		/// Writes the ControlTag onto the host control.
		/// </summary>
		internal void UpdateOfficeTag()
		{
			if (IsConnected)
				control.Tag = controlTag;
		}

		/// <summary>
		/// Takes the module the control is installed by (a null argument keeps the one set).
		/// </summary>
		internal virtual void UpdateControlObj(OBDELIXAddinModule module)
		{
			if (module != null)
				AddinModule = module;
		}

		/// <summary>
		/// Called once the control is bound to its host control. The properties are put on the host
		/// control when forceUpdate is set or the UpdateCounter differs from the one recorded under
		/// Controls\&lt;ControlTag&gt; of the add-in's key, so the user's changes of the host control
		/// stay until the counter changes. The record (bar name, Id, counter) is what tells the next
		/// session that a control missing from the host was deleted by the user; a temporary control
		/// is new each session and has none.
		/// </summary>
		internal void SetProperties(string regKey, bool forceUpdate)
		{
			UpdateOfficeTag();
			if (temporary)
			{
				UpdateProperties();
				return;
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey + "\\Controls\\" + controlTag))
			{
				if (forceUpdate || !updateCounter.Equals(key.GetValue("UpdateCounter")))
					UpdateProperties();
				key.SetValue("CommandBarName", GetCommandBarName());
				key.SetValue("Id", id);
				key.SetValue("UpdateCounter", updateCounter);
			}
		}

		/// <summary>
		/// Puts the properties on the bound host control. Texts left empty keep the host's own (those
		/// of a built-in control).
		/// </summary>
		internal virtual void UpdateProperties()
		{
			if (caption != string.Empty)
				control.Caption = caption;
			if (descriptionText != string.Empty)
				control.DescriptionText = descriptionText;
			if (parameter != string.Empty)
				control.Parameter = parameter;
			control.BeginGroup = beginGroup;
			control.Enabled = enabled;
			control.Visible = visible;
		}

		/// <summary>
		/// Hooks the events of the host control the component is bound to.
		/// </summary>
		internal virtual void Hook(Office.CommandBarControl controlObj)
		{
		}

		/// <summary>
		/// Unhooks the events of the host control the component was bound to.
		/// </summary>
		internal virtual void Unhook(Office.CommandBarControl controlObj)
		{
		}

		/// <summary>
		/// Removes the control from the host, found by its tag when it is not bound, and its record
		/// from the given Controls key (none given: the records are left). A host popup of its own (an
		/// Id other than 1) was only found, never added, and stays.
		/// </summary>
		internal virtual void Uninstall(RegistryKey controlsKey)
		{
			Office.CommandBarControl controlObj = IsConnected ? control : AddinModule.FindControlObj(_ControlType, controlTag) as Office.CommandBarControl;
			ControlObj = null;
			if (controlObj != null && (controlObj.Id == 1 || controlObj.Type != Office.MsoControlType.msoControlPopup))
				controlObj.Delete(false);
			if (controlsKey != null)
				controlsKey.DeleteSubKey(controlTag, false);
		}
		#endregion
	}
	#endregion
}
