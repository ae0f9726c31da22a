using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarPopup
	/// <summary>
	/// A popup (submenu) of an add-in's command bar or popup, holding controls of its own. The module
	/// puts its controls in after the popup. An Id above 1 names a popup of the host's own, which is
	/// found in the host, not added.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarPopupDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarPopup), "CommandBarPopup.bmp")]
	public class OBDELIXCommandBarPopup : OBDELIXCommandBarControl
	{
		#region Fields
		private OBDELIXCommandBarPopupControlCollection controls = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the popup and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarPopup(IContainer container) : base(container)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates the popup.
		/// </summary>
		public OBDELIXCommandBarPopup()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			controls = new OBDELIXCommandBarPopupControlCollection(this);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// The popup's controls are disposed with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				controls.Clear();
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The controls of the popup.
		/// </summary>
		[Browsable(true)]
		[Description("The controls of the popup.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OBDELIXCommandBarPopupControlCollection Controls
		{
			get { return controls; }
		}

		/// <summary>
		/// The module is passed on to the popup's controls.
		/// </summary>
		internal override OBDELIXAddinModule AddinModule
		{
			get { return base.AddinModule; }
			set
			{
				base.AddinModule = value;
				foreach (OBDELIXCommandBarControl control in controls)
					control.AddinModule = value;
			}
		}

		/// <summary>
		/// A popup.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlPopup; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// The popup's controls go first, then the popup itself.
		/// </summary>
		internal override void Uninstall(RegistryKey controlsKey)
		{
			foreach (OBDELIXCommandBarControl control in controls)
				control.Uninstall(controlsKey);
			base.Uninstall(controlsKey);
		}
		#endregion
	}
	#endregion
}
