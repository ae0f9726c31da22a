/*
 * Exposes FrontPage application notifications as .NET events that a designer can show. Each
 * internal Do... method raises one matching event, and only when a handler is attached. Web and
 * page close, publish and save notifications wrap their flags in event-args objects so handlers
 * can change Cancel, SaveAsUI or Success, and the final values are copied back through the ref
 * parameters after the handlers return. Any exception a handler throws is caught and passed to
 * AddinModule.DoError instead of being rethrown to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace ObroVik.MSO 
{
	/// <summary>
	/// Hidden from the toolbox but visible at design time. ClassName gives a fixed display name,
	/// and all twelve events sit in the Application category.
	/// </summary>
	[ToolboxItem(false)]
	[ComVisible(false)] [DesignTimeVisible(true)]
	[ ToolboxBitmap(typeof(OBDELIXFrontPageAppEvents), "FrontPage.bmp")]
	public class OBDELIXFrontPageAppEvents : ObroVik.MSO.OBDELIXBaseAppEvents
	{
		#region Designer generated code
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Adding the component to the given container ties its disposal to that container. A null
		/// container throws on the Add call.
		/// </summary>
		public OBDELIXFrontPageAppEvents(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		public OBDELIXFrontPageAppEvents() 
		{
			InitializeComponent();
		}

		private void InitializeComponent() 
		{
			components = new System.ComponentModel.Container();
		}
		#endregion	
	
		/// <summary>
		/// Hidden from the property grid. It always returns the same constant name for this set of
		/// events.
		/// </summary>
		[ BrowsableAttribute ( false )]
		public override string ClassName
		{
			get { return "Microsoft FrontPage Events"; }
		}

		/// <summary>
		/// Passes the web object straight to handlers as the event argument, with this component as
		/// sender. With no handler attached, nothing happens.
		/// </summary>
		internal void DoOnWebNew(object web)
		{	
			if (OnWebNew != null) 
			{
				try
				{
					OnWebNew(this, web);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoOnWebOpen(object web)
		{	
			if (OnWebOpen != null) 
			{
				try
				{
					OnWebOpen(this, web);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// Wraps the incoming cancel flag in event args so handlers can veto the close, then writes
		/// the possibly changed flag back to cancel. With no handler, or when a handler throws
		/// before the write-back, cancel keeps its incoming value.
		/// </summary>
		internal void DoOnWebClose(object web, ref bool cancel)
		{	
			if (OnWebClose != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXHostBeforeActionEventArgs evt = new ObroVik.MSO.OBDELIXHostBeforeActionEventArgs(web, cancel);
					OnWebClose(this, evt);
					cancel = evt.Cancel;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as DoOnWebClose, and also hands the publish destination to
		/// handlers.
		/// </summary>
		internal void DoOnBeforeWebPublish(object web, string destination, ref bool cancel)
		{	
			if (OnBeforeWebPublish != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXFrontPageBeforeWebPublishEventArgs evt = new ObroVik.MSO.OBDELIXFrontPageBeforeWebPublishEventArgs(web, destination, cancel);
					OnBeforeWebPublish(this, evt);
					cancel = evt.Cancel;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// Handlers see the incoming success flag and may change it, and the final value flows back
		/// through success. For example, a handler that sets Success to false turns an incoming
		/// true into false for the caller.
		/// </summary>
		internal void DoOnAfterWebPublish(object web, ref bool success)
		{	
			if (OnAfterWebPublish != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXHostAfterActionEventArgs evt = new ObroVik.MSO.OBDELIXHostAfterActionEventArgs(web, success);
					OnAfterWebPublish(this, evt);
					success = evt.Success;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoOnPageNew(object pageWindow)
		{	
			if (OnPageNew != null) 
			{
				try
				{
					OnPageNew(this, pageWindow);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoOnPageOpen(object pageWindow)
		{	
			if (OnPageOpen != null) 
			{
				try
				{
					OnPageOpen(this, pageWindow);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoOnPageClose(object pageWindow, ref bool cancel)
		{	
			if (OnPageClose != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXHostBeforeActionEventArgs evt = new ObroVik.MSO.OBDELIXHostBeforeActionEventArgs(pageWindow, cancel);
					OnPageClose(this, evt);
					cancel = evt.Cancel;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// Both SaveAsUI and Cancel go into the args and are copied back out, SaveAsUI first. If a
		/// handler throws, neither ref value is updated.
		/// </summary>
		internal void DoOnBeforePageSave(object pageWindow, ref bool saveAsUI, ref bool cancel)
		{	
			if (OnBeforePageSave != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXHostBeforeSaveEventArgs evt = new ObroVik.MSO.OBDELIXHostBeforeSaveEventArgs(pageWindow, saveAsUI, cancel);
					OnBeforePageSave(this, evt);
					saveAsUI = evt.SaveAsUI;
					cancel = evt.Cancel;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoOnAfterPageSave(object pageWindow, ref bool success)
		{	
			if (OnAfterPageSave != null) 
			{
				try
				{
					ObroVik.MSO.OBDELIXHostAfterActionEventArgs evt = new ObroVik.MSO.OBDELIXHostAfterActionEventArgs(pageWindow, success);
					OnAfterPageSave(this, evt);
					success = evt.Success;
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// Window notifications carry no flags, so the window object is passed to handlers
		/// unchanged, as in DoOnWebNew.
		/// </summary>
		internal void DoWindowActivate(object webWindow)
		{	
			if (WindowActivate != null) 
			{
				try
				{
					WindowActivate(this, webWindow);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		internal void DoWindowDeactivate(object webWindow)
		{	
			if (WindowDeactivate != null) 
			{
				try
				{
					WindowDeactivate(this, webWindow);
				}
				catch (Exception ex) 
				{
					AddinModule.DoError(ex);
				}
			}
		}

		#region Events declaration
		/// <summary>
		/// Events without flags use the active-object handler type, which takes the raw host
		/// object. The close, publish and save events use handler types whose args carry writable
		/// flags.
		/// </summary>
		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler OnWebNew;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler OnWebOpen;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostBeforeAction_EventHandler OnWebClose;

		[ CategoryAttribute("Application") ]
		public event OBDELIXFrontPageBeforeWebPublish_EventHandler OnBeforeWebPublish;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostAfterAction_EventHandler OnAfterWebPublish;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler OnPageNew;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler OnPageOpen;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostBeforeAction_EventHandler OnPageClose;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostBeforeSave_EventHandler OnBeforePageSave;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostAfterAction_EventHandler OnAfterPageSave;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler WindowActivate;

		[ CategoryAttribute("Application") ]
		public event OBDELIXHostActiveObject_EventHandler WindowDeactivate;
		#endregion
	}
}
