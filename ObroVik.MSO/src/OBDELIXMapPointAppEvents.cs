/*
 * Exposes five host application events as .NET events on a designer component. New, Open and Quit
 * carry no data, while BeforeSave and BeforeClose let handlers cancel. Each internal Do method
 * raises one event, does nothing when no handler is attached, and sends any handler exception to
 * AddinModule.DoError instead of letting it reach the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {

	#region OBDELIXMapPointAppEvents
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXMapPointAppEvents), "MapPoint.bmp")]
	public class OBDELIXMapPointAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		[Category("Application")]
		public event System.EventHandler New;
		[Category("Application")]
		public event System.EventHandler Open;
		[Category("Application")]
		public event System.EventHandler Quit;
		[Category("Application")]
		public event OBDELIXHostBeforeSave_EventHandler BeforeSave;
		[Category("Application")]
		public event OBDELIXHostBeforeAction_EventHandler BeforeClose;
		#endregion

		#region Support Members
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The component joins the given container before its own components container is created.
		/// </summary>
		public OBDELIXMapPointAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		public OBDELIXMapPointAppEvents() {InitializeComponent();}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		
		/// <summary>
		/// This is a fixed display name, hidden from the property grid.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft MapPoint Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// The event field is null when nobody has subscribed, so the check skips raising entirely.
		/// </summary>
		internal void DoNew() {
			if (this.New != null) {
				try {
					New(this, EventArgs.Empty);
				} 
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoOpen() {
			if (this.Open != null) {
				try {
					Open(this, EventArgs.Empty);
				} 
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoQuit() {
			if (this.Quit != null) {
				try {
					Quit(this, EventArgs.Empty);
				} 
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The args start from the caller's cancel value, so handlers see it. For example, cancel
		/// true in with no change by the handler gives true back. If the handler throws, the
		/// write-back is skipped and cancel keeps its incoming value.
		/// </summary>
		internal void DoBeforeSave(bool saveAsUI, ref bool cancel) {
			if (this.BeforeSave != null) {
				try {
					OBDELIXHostBeforeSaveEventArgs e = new OBDELIXHostBeforeSaveEventArgs(null, saveAsUI, cancel);
					BeforeSave(this, e);
					cancel = e.Cancel;
				}
				catch(Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// This uses the same round-trip as DoBeforeSave: the incoming cancel seeds the args, and
		/// it is copied back only after the handler returns normally.
		/// </summary>
		internal void DoBeforeClose(ref bool cancel) {
			if (this.BeforeClose != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(null, cancel);
					BeforeClose(this, e);
					cancel = e.Cancel;
				}
				catch(Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}
		#endregion
	}
	#endregion
}
