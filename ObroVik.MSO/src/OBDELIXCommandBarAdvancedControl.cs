using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarAdvancedControl
	/// <summary>
	/// A command bar control that hosts a Windows Forms control. The host's side of it is served by
	/// an adapter of the module's ControlAdapterClass for the host, made when the module installs the
	/// control; the Outlook explorer and inspector sinks pass their windows on to it.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarAdvancedControlDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarAdvancedControl), "CommandBarAdvancedControl.bmp")]
	public class OBDELIXCommandBarAdvancedControl : OBDELIXCommandBarControl
	{
		#region Fields
		private Control hostedControl = null;
		private OBDELIXAbstractControlAdapter controlAdapter = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the control and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarAdvancedControl(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Creates the control.
		/// </summary>
		public OBDELIXCommandBarAdvancedControl()
		{
		}
		#endregion

		#region Dispose
		/// <summary>
		/// The adapter goes with the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && controlAdapter != null)
			{
				controlAdapter.Dispose();
				controlAdapter = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The Windows Forms control shown on the command bar.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("The Windows Forms control shown on the command bar.")]
		public Control Control
		{
			get { return hostedControl; }
			set { hostedControl = value; }
		}

		/// <summary>
		/// The adapter that serves the control in the host; null until the module installs it.
		/// </summary>
		internal OBDELIXAbstractControlAdapter ControlAdapter
		{
			get { return controlAdapter; }
		}

		/// <summary>
		/// A custom control.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlCustom; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Takes the module and, once, makes the adapter of the module's ControlAdapterClass for it.
		/// </summary>
		internal override void UpdateControlObj(OBDELIXAddinModule module)
		{
			base.UpdateControlObj(module);
			if (controlAdapter == null)
				controlAdapter = (OBDELIXAbstractControlAdapter)Activator.CreateInstance(AddinModule.ControlAdapterClass, new object[] { this });
		}
		#endregion
	}
	#endregion
}
