/*
 * Turns presentation host callbacks into .NET events using the same pattern as the other host
 * components. Each internal Do method exits when nothing is subscribed, raises its event with this
 * component as sender, and hands any handler exception to AddinModule.DoError. Most events only
 * report, passing one or two host objects straight through. The cancelable ones,
 * PresentationBeforeSave and the two window click events, wrap the object and the incoming cancel
 * flag in BeforeAction args and write the handler's Cancel back to the ref parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXPowerPointAppEvents
	/// <summary>
	/// This component raises the presentation host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXPowerPointAppEvents), "PowerPoint.bmp")]
	public class OBDELIXPowerPointAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		[Category("Presentation")]
		[Description("Occurs when a new presentation is created, before it is added to the Presentations collection.")]
		public event OBDELIXHostActiveObject_EventHandler NewPresentation;
		[Category("Presentation")]
		[Description("Occurs after a new presentation is created.")]
		public event OBDELIXHostActiveObject_EventHandler AfterNewPresentation;
		[Category("Presentation")]
		[Description("Occurs after an existing presentation is opened.")]
		public event OBDELIXHostActiveObject_EventHandler PresentationOpen;
		[Category("Presentation")]
		[Description("Occurs after an existing presentation has been opened and added to the Presentations collection.")]
		public event OBDELIXHostActiveObject_EventHandler AfterPresentationOpen;
		/// <summary>
		/// PresentationClose and PresentationSave use the one-object handler type, so handlers can
		/// observe but not cancel them; PresentationBeforeSave is the cancelable save event.
		/// </summary>
		[Category("Presentation")]
		[Description("Occurs immediately before any open presentation closes.")]
		public event OBDELIXHostActiveObject_EventHandler PresentationClose;
		[Category("Presentation")]
		[Description("Occurs before any open presentation is saved.")]
		public event OBDELIXHostActiveObject_EventHandler PresentationSave;
		/// <summary>
		/// Uses BeforeAction rather than BeforeSave args, so handlers get no save-as flag here.
		/// </summary>
		[Category("Presentation")]
		[Description("Occurs before a presentation is saved. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler PresentationBeforeSave;
		[Category("Presentation")]
		[Description("Occurs before a presentation is printed.")]
		public event OBDELIXHostActiveObject_EventHandler PresentationPrint;
		[Category("Presentation")]
		[Description("Occurs when a new slide is created in any open presentation.")]
		public event OBDELIXHostActiveObject_EventHandler PresentationNewSlide;
		/// <summary>
		/// Declared with the two-object handler type, carrying the presentation and the sync event
		/// type.
		/// </summary>
		[Category("Presentation")]
		[Description("Occurs when the local copy of a presentation that is part of a shared workspace is synchronized with the server copy.")]
		public event OBDELIXHostObjects_EventHandler PresentationSync;
		[Category("Window")]
		[Description("Occurs when the application window or any document window is activated.")]
		public event OBDELIXHostObjects_EventHandler WindowActivate;
		[Category("Window")]
		[Description("Occurs when the application window or any document window is deactivated.")]
		public event OBDELIXHostObjects_EventHandler WindowDeactivate;
		/// <summary>
		/// Selection change carries only the selection object, while the two click events below
		/// wrap that same selection in cancelable args.
		/// </summary>
		[Category("Window")]
		[Description("Occurs when the selection of text, a shape or a slide in the active document window changes.")]
		public event OBDELIXHostActiveObject_EventHandler WindowSelectionChange;
		[Category("Window")]
		[Description("Occurs when the user double-clicks an item, before the default double-click action. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WindowBeforeDoubleClick;
		[Category("Window")]
		[Description("Occurs when the user right-clicks an item, before the default right-click action. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler WindowBeforeRightClick;
		[Category("Slide")]
		[Description("Occurs at any change in the slide selection.")]
		public event OBDELIXHostActiveObject_EventHandler SlideSelectionChanged;
		[Category("Slide")]
		[Description("Occurs after the color scheme of a slide, a slide range or a slide master changes.")]
		public event OBDELIXHostActiveObject_EventHandler ColorSchemeChanged;
		[Category("Slide Show")]
		[Description("Occurs when a slide show starts.")]
		public event OBDELIXHostActiveObject_EventHandler SlideShowBegin;
		[Category("Slide Show")]
		[Description("Occurs upon mouse-click or timing animation, but before the animated object becomes visible.")]
		public event OBDELIXHostActiveObject_EventHandler SlideShowNextBuild;
		/// <summary>
		/// NextClick is the only slide show event with a second object, the effect, so it uses the
		/// two-object handler type.
		/// </summary>
		[Category("Slide Show")]
		[Description("Occurs on the next click of the slide show.")]
		public event OBDELIXHostObjects_EventHandler SlideShowNextClick;
		[Category("Slide Show")]
		[Description("Occurs immediately before the transition to the next slide.")]
		public event OBDELIXHostActiveObject_EventHandler SlideShowNextSlide;
		[Category("Slide Show")]
		[Description("Occurs after a slide show ends.")]
		public event OBDELIXHostActiveObject_EventHandler SlideShowEnd;
		#endregion

		#region Support Members
		/// <summary>
		/// Assigned a new Container by InitializeComponent, which both constructors call.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXPowerPointAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXPowerPointAppEvents() {InitializeComponent();}

		/// <summary>
		/// Only creates the components container; nothing else is set up before events can be
		/// raised.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft PowerPoint Events";}}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Raised separately from DoAfterNewPresentation, and each has its own event, so
		/// subscribing to one does not deliver the other.
		/// </summary>
		internal void DoNewPresentation(object presentation) {
			if (this.NewPresentation != null) {
				try {
					// A handler that throws stops any later handlers in the invocation list, and
					// the catch then reports it.
					NewPresentation(this, presentation);
				}
				catch (Exception exception) {
					// The exception ends here, and the host's callback returns normally whatever
					// the handler did.
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoAfterNewPresentation(object presentation) {
			if (this.AfterNewPresentation != null) {
				try {
					AfterNewPresentation(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoPresentationOpen(object presentation) {
			if (this.PresentationOpen != null) {
				try {
					PresentationOpen(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoAfterPresentationOpen(object presentation) {
			if (this.AfterPresentationOpen != null) {
				try {
					AfterPresentationOpen(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Close here cannot be vetoed, because there is no cancel parameter to write back.
		/// </summary>
		internal void DoPresentationClose(object presentation) {
			if (this.PresentationClose != null) {
				try {
					PresentationClose(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoPresentationSave(object presentation) {
			if (this.PresentationSave != null) {
				try {
					PresentationSave(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The event args start from the host's cancel value; the handler's Cancel is copied back only
		/// when the handler returns normally, so after an exception the host keeps its own value.
		/// </summary>
		internal void DoPresentationBeforeSave(object presentation, ref bool cancel) {
			// Leaves cancel untouched when nothing is subscribed.
			if (this.PresentationBeforeSave != null) {
				try {
					// Example: cancel arrives false, a handler sets e.Cancel true, and the next
					// line writes true back to the host. If the handler throws before returning,
					// cancel stays false.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(presentation, cancel);
					PresentationBeforeSave(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoPresentationPrint(object presentation) {
			if (this.PresentationPrint != null) {
				try {
					PresentationPrint(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Passes the new slide as the event's single object.
		/// </summary>
		internal void DoPresentationNewSlide(object slide) {
			if (this.PresentationNewSlide != null) {
				try {
					PresentationNewSlide(this, slide);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// Two-object events pass the host objects as handler arguments, with nothing to copy back.
		/// </summary>
		internal void DoPresentationSync(object presentation, object syncEventType) {
			if (this.PresentationSync != null) {
				try {
					// syncEventType is passed on as the untyped object the host supplied, and the
					// handler must interpret it.
					PresentationSync(this, presentation, syncEventType);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowActivate(object presentation, object wn) {
			if (this.WindowActivate != null) {
				try {
					// Unlike the presentation-level events, window events pass the presentation
					// first and the window second.
					WindowActivate(this, presentation, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowDeactivate(object presentation, object wn) {
			if (this.WindowDeactivate != null) {
				try {
					WindowDeactivate(this, presentation, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowSelectionChange(object selection) {
			if (this.WindowSelectionChange != null) {
				try {
					WindowSelectionChange(this, selection);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowBeforeDoubleClick(object selection, ref bool cancel) {
			if (this.WindowBeforeDoubleClick != null) {
				try {
					// The selection, not a window, is the object wrapped in the args, so handlers
					// reach the clicked item through it.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(selection, cancel);
					WindowBeforeDoubleClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoWindowBeforeRightClick(object selection, ref bool cancel) {
			if (this.WindowBeforeRightClick != null) {
				try {
					// Right-click mirrors double-click, with the same args type and the same
					// copy-back of Cancel.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(selection, cancel);
					WindowBeforeRightClick(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideSelectionChanged(object sldRange) {
			if (this.SlideSelectionChanged != null) {
				try {
					// sldRange is the changed slide range, passed through unchanged.
					SlideSelectionChanged(this, sldRange);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoColorSchemeChanged(object sldRange) {
			if (this.ColorSchemeChanged != null) {
				try {
					ColorSchemeChanged(this, sldRange);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideShowBegin(object wn) {
			if (this.SlideShowBegin != null) {
				try {
					SlideShowBegin(this, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideShowNextBuild(object wn) {
			if (this.SlideShowNextBuild != null) {
				try {
					// Raised with the slide show window, as are the begin, next-slide and
					// next-click methods.
					SlideShowNextBuild(this, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideShowNextClick(object wn, object nEffect) {
			if (this.SlideShowNextClick != null) {
				try {
					// nEffect goes to the handler as an untyped second object.
					SlideShowNextClick(this, wn, nEffect);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideShowNextSlide(object wn) {
			if (this.SlideShowNextSlide != null) {
				try {
					SlideShowNextSlide(this, wn);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoSlideShowEnd(object presentation) {
			if (this.SlideShowEnd != null) {
				try {
					// Unlike the other slide show methods, the end event passes the presentation
					// rather than the window.
					SlideShowEnd(this, presentation);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}
		#endregion
	}
	#endregion
}
