/*
 * Bridges COM connection-point events from Project, PowerPoint and Visio application objects into
 * the add-in through three nested sink classes that share one pattern. Each sink is built with its
 * owning module, then ConnectTo casts the host application to a connection-point container, finds
 * the point for a fixed interface id and registers the sink with Advise, keeping the returned
 * cookie. Each incoming event goes to the matching Do method of a typed events object, when one
 * was supplied, and the COM arguments are released afterwards. RemoveConnection unadvises and
 * resets the cookie so the sink can connect again; Dispose releases the point and clears the
 * owner.
 */
using System;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.MSO.Design;
using Extensibility;
using MSO = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	public partial class OBDELIXAddinModule : Installer, IDTExtensibility2
	{
		#region ProjectApplicationEvents_SinkHelper
		public partial class ProjectApplicationEvents_SinkHelper : 
			IProjectApplicationEvents, System.IDisposable
		{
			/// <summary>
			/// Guards Dispose so the owner is cleared and the connection point released at most
			/// once, even when both an explicit call and the finalizer reach it.
			/// </summary>
			private bool disposed = false;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXProjectAppEvents.
			/// </summary>
			private ObroVik.MSO.OBDELIXProjectAppEvents events = null;

			/// <summary>
			/// Returns the module passed to the constructor, or null once Dispose has run.
			/// </summary>
			internal OBDELIXAddinModule Owner 
			{
				get
				{
					return owner;
				}
			}

			/// <summary>
			/// Starts unconnected: a zero cookie is what lets the first ConnectTo go ahead.
			/// </summary>
			public ProjectApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// Runs only if Dispose was never called, because Dispose suppresses finalization.
			/// </summary>
			~ProjectApplicationEvents_SinkHelper()
			{
				this.Dispose();
			}

			public void Dispose()
			{
				// A second call skips the release, so the connection point is never released twice
				// through this path.
				if(!this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					// Dispose does not call Unadvise; ending the subscription is left to
					// RemoveConnection, which should therefore run first.
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				// Called on every Dispose, repeated or not, so the finalizer will not run after an
				// explicit Dispose.
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Returns true only when Advise hands back a positive cookie. The events argument is
			/// stored only if it has the Project events type; any other object leaves the field as
			/// it was, and events are then received but not forwarded.
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				// A nonzero cookie means this sink is already advised, so a repeat call returns
				// false without touching the existing subscription. For example, after Advise
				// yields cookie 3, every ConnectTo fails until RemoveConnection sets it back to 0.
				if (m_Cookie != 0)
					return false;
				if (events is ObroVik.MSO.OBDELIXProjectAppEvents)
					this.events = events as ObroVik.MSO.OBDELIXProjectAppEvents;
				try
				{
					Guid guid = new Guid("7B7597D0-0C9F-11D0-8C43-00A0C904DCD4"); 
					// The cast throws if the host object is not a connection-point container; the
					// catch below turns that into a false result.
					System.Runtime.InteropServices.UCOMIConnectionPointContainer oConnectionPointContainer
						= (System.Runtime.InteropServices.UCOMIConnectionPointContainer) app;
					// Looks up the outgoing interface by the id above; the found point is kept in
					// the field for later Unadvise and release.
					oConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_oConnectionPoint);
					// With no point found, Advise is skipped, the cookie stays 0 and the method
					// returns false.
					if (this.m_oConnectionPoint !=  null)
						this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
					oConnectionPointContainer = null;  
				}
				catch
				{
					// Any COM failure during lookup or Advise ends here as false. A point already
					// found before the failure stays in the field.
					return false;
				}
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// Does nothing unless both a cookie and a point are held, so calling it twice or
			/// before a successful ConnectTo is harmless.
			/// </summary>
			internal void RemoveConnection()
			{
				if (m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					try
					{
						// An Unadvise failure is swallowed so the release and reset below still
						// happen.
						this.m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch
					{
					}
					// Releases the point, clears it and zeroes the cookie, returning the sink to
					// the state the constructor set, so ConnectTo may advise again.
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// Every Project handler follows one shape: forward to the events object if one was
			/// stored, then release the COM object passed in. The release comes after forwarding,
			/// so a handler may use the object during the call but must not keep it afterwards.
			/// </summary>
			void IProjectApplicationEvents.NewProject(object Project)
			{
				if (this.events != null)
					this.events.DoNewProject(Project);
				Globals.ReleaseComObject(Project);
			}
			/// <summary>
			/// Cancel is passed by reference, so whatever the handler sets is what the host sees
			/// when this method returns.
			/// </summary>
			void IProjectApplicationEvents.ProjectBeforeTaskDelete(object Task, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeTaskDelete(Task, ref Cancel);
				Globals.ReleaseComObject(Task);
			}
			void IProjectApplicationEvents.ProjectBeforeResourceDelete(object Resource, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeResourceDelete(Resource, ref Cancel);
				Globals.ReleaseComObject(Resource);
			}
			void IProjectApplicationEvents.ProjectBeforeAssignmentDelete(object Assignment, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeAssignmentDelete(Assignment, ref Cancel);
				Globals.ReleaseComObject(Assignment);
			}
			/// <summary>
			/// Only the task object is released here; the field id and new value go to the handler
			/// as received.
			/// </summary>
			void IProjectApplicationEvents.ProjectBeforeTaskChange(object Task, object pjField, object NewVal, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeTaskChange(Task, pjField, NewVal, ref Cancel);
				Globals.ReleaseComObject(Task);
			}
			void IProjectApplicationEvents.ProjectBeforeResourceChange(object Resource, object pjField, object NewVal, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeResourceChange(Resource, pjField, NewVal, ref Cancel);
				Globals.ReleaseComObject(Resource);
			}
			void IProjectApplicationEvents.ProjectBeforeAssignmentChange(object Assignment, object pjAssignmentField, object NewVal, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeAssignmentChange(Assignment, pjAssignmentField, NewVal, ref Cancel);
				Globals.ReleaseComObject(Assignment);
			}
			/// <summary>
			/// This and the other before-new events receive the project rather than the new item,
			/// and it is the project that is released.
			/// </summary>
			void IProjectApplicationEvents.ProjectBeforeTaskNew(object Project, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeTaskNew(Project, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			void IProjectApplicationEvents.ProjectBeforeResourceNew(object Project, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeResourceNew(Project, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			void IProjectApplicationEvents.ProjectBeforeAssignmentNew(object Project, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeAssignmentNew(Project, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			void IProjectApplicationEvents.ProjectBeforeClose(object Project, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeClose(Project, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			void IProjectApplicationEvents.ProjectBeforePrint(object Project, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforePrint(Project, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			/// <summary>
			/// SaveAsUI is a plain flag and passes through unchanged; only Cancel can flow back to
			/// the host.
			/// </summary>
			void IProjectApplicationEvents.ProjectBeforeSave(object Project, bool SaveAsUI, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoProjectBeforeSave(Project, SaveAsUI, ref Cancel);
				Globals.ReleaseComObject(Project);
			}
			/// <summary>
			/// Same forward-then-release shape as the other handlers, with no cancel flag.
			/// </summary>
			void IProjectApplicationEvents.ProjectCalculate(object Project)
			{
				if (this.events != null)
					this.events.DoProjectCalculate(Project);
				Globals.ReleaseComObject(Project);
			}
		}
		#endregion

		#region PowerPointApplicationEvents_SinkHelper
		/// <summary>
		/// With no class interface generated, COM callers see this sink only through the interfaces
		/// it implements, which is what the connection point calls.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		public class PowerPointApplicationEvents_SinkHelper : 
			IPowerPointApplicationEvents, System.IDisposable
		{
			/// <summary>
			/// Set by FindConnectionPoint in ConnectTo, used for Unadvise and released by
			/// RemoveConnection or Dispose.
			/// </summary>
			System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint;
			/// <summary>
			/// Registration cookie from Advise; zero means not connected, and ConnectTo refuses to
			/// run while it is nonzero.
			/// </summary>
			int m_Cookie;
			/// <summary>
			/// Cleared by Dispose, after which Owner returns null.
			/// </summary>
			private OBDELIXAddinModule owner;
			/// <summary>
			/// Keeps Dispose to a single release of the connection point.
			/// </summary>
			private bool disposed = false;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXPowerPointAppEvents. Events are then
			/// still received and released, but not forwarded.
			/// </summary>
			private ObroVik.MSO.OBDELIXPowerPointAppEvents events = null;

			/// <summary>
			/// Returns the constructor's module until Dispose clears it.
			/// </summary>
			internal OBDELIXAddinModule Owner 
			{
				get
				{
					return owner;
				}
			}

			/// <summary>
			/// Zero cookie and null point mark the sink as unconnected so ConnectTo can advise.
			/// </summary>
			public PowerPointApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// Reached only when Dispose was skipped, since Dispose suppresses finalization.
			/// </summary>
			~PowerPointApplicationEvents_SinkHelper()
			{
				this.Dispose();
			}

			/// <summary>
			/// Releases the point but leaves the subscription to RemoveConnection; a repeat call
			/// only suppresses finalization again.
			/// </summary>
			public void Dispose()
			{
				if(!this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Same steps as the Project sink: refuse when already connected, keep a correctly
			/// typed events object, then find the point and advise.
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				// Already advised, so the existing subscription is kept and false is returned.
				if (m_Cookie != 0)
					return false;
				// Any object of another type is ignored and the events field keeps its earlier
				// value.
				if (events is ObroVik.MSO.OBDELIXPowerPointAppEvents)
					this.events = events as OBDELIXPowerPointAppEvents;
				try
				{
					//PowerPoint event interface
					Guid guid = new Guid("914934C2-5A91-11CF-8700-00AA0060263B"); 
					// A host that is not a connection-point container throws here, and the catch
					// returns false.
					System.Runtime.InteropServices.UCOMIConnectionPointContainer oConnectionPointContainer
						= (System.Runtime.InteropServices.UCOMIConnectionPointContainer) app;
					// The found point is stored in the field so RemoveConnection can later
					// unadvise it.
					oConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_oConnectionPoint);
					// When no point comes back the cookie stays 0, giving a false result.
					if (this.m_oConnectionPoint !=  null)
						this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
					oConnectionPointContainer = null;  
				}
				catch
				{
					return false;
				}
				// True only for a positive cookie from Advise.
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// Safe to call when not connected, since both a cookie and a point are required before
			/// anything runs.
			/// </summary>
			internal void RemoveConnection()
			{
				// Unadvise errors are swallowed so the point is still released and the cookie
				// reset.
				if (m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					try
					{
						this.m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch
					{
					}
					// After this the sink is in its initial state and can be connected again.
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// PowerPoint handlers return int and give back 0 in every case, whether or not an
			/// events object is present. Each forwards first and then releases the COM argument, so
			/// handlers must not hold it after returning.
			/// </summary>
			int IPowerPointApplicationEvents.WindowSelectionChange(object Selection)
			{
				if (this.events != null)
					this.events.DoWindowSelectionChange(Selection);
				Globals.ReleaseComObject(Selection);
				return 0;
			}
			/// <summary>
			/// Cancel is by reference; the handler's setting reaches PowerPoint when this returns.
			/// </summary>
			int IPowerPointApplicationEvents.WindowBeforeRightClick(object Selection, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoWindowBeforeRightClick(Selection, ref Cancel);
				Globals.ReleaseComObject(Selection);
				return 0;
			}
			int IPowerPointApplicationEvents.WindowBeforeDoubleClick(object Selection, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoWindowBeforeDoubleClick(Selection, ref Cancel);
				Globals.ReleaseComObject(Selection);
				return 0;
			}
			/// <summary>
			/// Presentation events from here on share the forward-then-release pattern with one
			/// argument.
			/// </summary>
			int IPowerPointApplicationEvents.PresentationClose(object Presentation)
			{
				if (this.events != null)
					this.events.DoPresentationClose(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.PresentationSave(object Presentation)
			{
				if (this.events != null)
					this.events.DoPresentationSave(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.PresentationOpen(object Presentation)
			{
				if (this.events != null)
					this.events.DoPresentationOpen(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.NewPresentation(object Presentation)
			{
				if (this.events != null)
					this.events.DoNewPresentation(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.PresentationNewSlide(object Slide)
			{
				if (this.events != null)
					this.events.DoPresentationNewSlide(Slide);
				Globals.ReleaseComObject(Slide);
				return 0;
			}
			/// <summary>
			/// Both the presentation and the window are released after forwarding, as in
			/// WindowDeactivate below.
			/// </summary>
			int IPowerPointApplicationEvents.WindowActivate(object Presentation, object Wn)
			{
				if (this.events != null)
					this.events.DoWindowActivate(Presentation, Wn);
				Globals.ReleaseComObject(Presentation);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			int IPowerPointApplicationEvents.WindowDeactivate(object Presentation, object Wn)
			{
				if (this.events != null)
					this.events.DoWindowDeactivate(Presentation, Wn);
				Globals.ReleaseComObject(Presentation);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			/// <summary>
			/// Slide show handlers receive and release the show window object.
			/// </summary>
			int IPowerPointApplicationEvents.SlideShowBegin(object Wn)
			{
				if (this.events != null)
					this.events.DoSlideShowBegin(Wn);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			int IPowerPointApplicationEvents.SlideShowNextBuild(object Wn)
			{
				if (this.events != null)
					this.events.DoSlideShowNextBuild(Wn);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			int IPowerPointApplicationEvents.SlideShowNextSlide(object Wn)
			{
				if (this.events != null)
					this.events.DoSlideShowNextSlide(Wn);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			int IPowerPointApplicationEvents.SlideShowEnd(object Presentation)
			{
				if (this.events != null)
					this.events.DoSlideShowEnd(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.PresentationPrint(object Presentation)
			{
				if (this.events != null)
					this.events.DoPresentationPrint(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.SlideSelectionChanged(object SldRange)
			{
				if (this.events != null)
					this.events.DoSlideSelectionChanged(SldRange);
				Globals.ReleaseComObject(SldRange);
				return 0;
			}
			int IPowerPointApplicationEvents.ColorSchemeChanged(object SldRange)
			{
				if (this.events != null)
					this.events.DoColorSchemeChanged(SldRange);
				Globals.ReleaseComObject(SldRange);
				return 0;
			}
			/// <summary>
			/// The only PowerPoint handler here with a cancel flag besides the two window click
			/// events; the flag flows back by reference.
			/// </summary>
			int IPowerPointApplicationEvents.PresentationBeforeSave(object Presentation, ref bool Cancel)
			{
				if (this.events != null)
					this.events.DoPresentationBeforeSave(Presentation, ref Cancel);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			/// <summary>
			/// Only the window is released after forwarding; nEffect is passed to the handler as
			/// received.
			/// </summary>
			int IPowerPointApplicationEvents.SlideShowNextClick(object Wn, object nEffect)
			{
				if (this.events != null)
					this.events.DoSlideShowNextClick(Wn, nEffect);
				Globals.ReleaseComObject(Wn);
				return 0;
			}
			int IPowerPointApplicationEvents.AfterNewPresentation(object Presentation)
			{
				if (this.events != null)
					this.events.DoAfterNewPresentation(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			int IPowerPointApplicationEvents.AfterPresentationOpen(object Presentation)
			{
				if (this.events != null)
					this.events.DoAfterPresentationOpen(Presentation);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
			/// <summary>
			/// The presentation is released after forwarding; SyncEventType is passed through as
			/// received.
			/// </summary>
			int IPowerPointApplicationEvents.PresentationSync(object Presentation, object SyncEventType)
			{
				if (this.events != null)
					this.events.DoPresentationSync(Presentation, SyncEventType);
				Globals.ReleaseComObject(Presentation);
				return 0;
			}
		}
		#endregion

		#region VisioApplicationEvents_SinkHelper
		[ClassInterface(ClassInterfaceType.None)]
		public partial class VisioApplicationEvents_SinkHelper : 
			IVisioApplicationEvents, System.IDisposable
		{
			/// <summary>
			/// Filled in by FindConnectionPoint during ConnectTo; released by RemoveConnection or
			/// Dispose.
			/// </summary>
			System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint;
			/// <summary>
			/// Advise cookie; nonzero blocks a second ConnectTo until RemoveConnection zeroes it.
			/// </summary>
			int m_Cookie;
			/// <summary>
			/// Cleared by Dispose, so Owner returns null afterwards.
			/// </summary>
			private OBDELIXAddinModule owner;
			/// <summary>
			/// Makes Dispose release the connection point only once.
			/// </summary>
			private bool disposed = false;
			/// <summary>
			/// Stays null unless ConnectTo receives an OBDELIXVisioAppEvents. Events are then received
			/// and released without being forwarded.
			/// </summary>
			private ObroVik.MSO.OBDELIXVisioAppEvents events = null;

			/// <summary>
			/// Returns the constructor's module, or null after Dispose.
			/// </summary>
			internal OBDELIXAddinModule Owner 
			{
				get
				{
					return owner;
				}
			}

			/// <summary>
			/// Starts unconnected with a zero cookie so the first ConnectTo can advise.
			/// </summary>
			public VisioApplicationEvents_SinkHelper(OBDELIXAddinModule owner)
			{
				m_oConnectionPoint = null;
				m_Cookie = 0;
				this.owner = owner;
			}

			/// <summary>
			/// Runs only when Dispose was not called explicitly.
			/// </summary>
			~VisioApplicationEvents_SinkHelper()
			{
				this.Dispose();
			}

			/// <summary>
			/// Releases the point without unadvising; call RemoveConnection first to end the
			/// subscription.
			/// </summary>
			public void Dispose()
			{
				if(!this.disposed)
				{
					this.disposed = true;
					this.owner = null;
					if (this.m_oConnectionPoint != null)
						Globals.ReleaseComObject(this.m_oConnectionPoint);
				}
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Same connect steps as the other sinks, for the Visio application's event interface.
			/// </summary>
			internal bool ConnectTo(object app, object events)
			{
				// Returns false while a cookie is held, leaving the current subscription in place.
				if (m_Cookie != 0)
					return false;
				// Objects of another type are ignored, leaving the events field unchanged.
				if (events is ObroVik.MSO.OBDELIXVisioAppEvents)
					this.events = events as OBDELIXVisioAppEvents;
				try
				{
					//Visio event interface
					Guid guid = new Guid("000D0B00-0000-0000-C000-000000000046"); 
					// Throws for a host without connection points; the catch turns this into
					// false.
					System.Runtime.InteropServices.UCOMIConnectionPointContainer oConnectionPointContainer
						= (System.Runtime.InteropServices.UCOMIConnectionPointContainer) app;
					// Stores the found point so it can be unadvised and released later.
					oConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_oConnectionPoint);
					// No point means no Advise, a zero cookie and a false result.
					if (this.m_oConnectionPoint !=  null)
						this.m_oConnectionPoint.Advise(this, out this.m_Cookie);
					oConnectionPointContainer = null;  
				}
				catch
				{
					// Errors from the cast, lookup or Advise all give false.
					return false;
				}
				// True only when Advise returned a positive cookie.
				return (this.m_Cookie > 0);
			}

			/// <summary>
			/// Requires both a cookie and a point; otherwise it returns without any COM calls.
			/// </summary>
			internal void RemoveConnection()
			{
				if (m_Cookie != 0 && this.m_oConnectionPoint != null)
				{
					try
					{
						// An Unadvise failure is ignored so cleanup below always runs.
						this.m_oConnectionPoint.Unadvise(m_Cookie);
					}
					catch
					{
					}
					// Release, clear and zero the cookie, so ConnectTo may run again.
					Globals.ReleaseComObject(this.m_oConnectionPoint);
					this.m_oConnectionPoint = null;
					this.m_Cookie = 0;
				}
			}
			/// <summary>
			/// Visio handlers are void and share one shape: forward if an events object was stored,
			/// then release the COM argument, so a handler must not keep that object after it
			/// returns.
			/// </summary>
			void IVisioApplicationEvents.AppActivated(object app)
			{
				if (this.events != null)
					this.events.DoAppActivated(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.AppDeactivated(object app)
			{
				if (this.events != null)
					this.events.DoAppDeactivated(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.AppObjActivated(object app)
			{
				if (this.events != null)
					this.events.DoAppObjActivated(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.AppObjDeactivated(object app)
			{
				if (this.events != null)
					this.events.DoAppObjDeactivated(app);
				Globals.ReleaseComObject(app);
			}
			/// <summary>
			/// Application lifecycle events pass the application object, which is released after
			/// the handler returns like any other argument.
			/// </summary>
			void IVisioApplicationEvents.BeforeQuit(object app)
			{
				if (this.events != null)
					this.events.DoBeforeQuit(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.BeforeModal(object app)
			{
				if (this.events != null)
					this.events.DoBeforeModal(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.AfterModal(object app)
			{
				if (this.events != null)
					this.events.DoAfterModal(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.WindowOpened(object window)
			{
				if (this.events != null)
					this.events.DoWindowOpened(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.SelectionChanged(object window)
			{
				if (this.events != null)
					this.events.DoSelectionChanged(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.BeforeWindowClosed(object window)
			{
				if (this.events != null)
					this.events.DoBeforeWindowClosed(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.WindowActivated(object window)
			{
				if (this.events != null)
					this.events.DoWindowActivated(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.BeforeWindowSelDelete(object window)
			{
				if (this.events != null)
					this.events.DoBeforeWindowSelDelete(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.BeforeWindowPageTurn(object window)
			{
				if (this.events != null)
					this.events.DoBeforeWindowPageTurn(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.WindowTurnedToPage(object window)
			{
				if (this.events != null)
					this.events.DoWindowTurnedToPage(window);
				Globals.ReleaseComObject(window);
			}
			/// <summary>
			/// Document events receive and release the document object.
			/// </summary>
			void IVisioApplicationEvents.DocumentOpened(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentOpened(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DocumentCreated(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentCreated(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DocumentSaved(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentSaved(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DocumentSavedAs(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentSavedAs(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DocumentChanged(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentChanged(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.BeforeDocumentClose(object doc)
			{
				if (this.events != null)
					this.events.DoBeforeDocumentClose(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.StyleAdded(object style)
			{
				if (this.events != null)
					this.events.DoStyleAdded(style);
				Globals.ReleaseComObject(style);
			}
			void IVisioApplicationEvents.StyleChanged(object style)
			{
				if (this.events != null)
					this.events.DoStyleChanged(style);
				Globals.ReleaseComObject(style);
			}
			void IVisioApplicationEvents.BeforeStyleDelete(object style)
			{
				if (this.events != null)
					this.events.DoBeforeStyleDelete(style);
				Globals.ReleaseComObject(style);
			}
			void IVisioApplicationEvents.MasterAdded(object master)
			{
				if (this.events != null)
					this.events.DoMasterAdded(master);
				Globals.ReleaseComObject(master);
			}
			void IVisioApplicationEvents.MasterChanged(object master)
			{
				if (this.events != null)
					this.events.DoMasterChanged(master);
				Globals.ReleaseComObject(master);
			}
			void IVisioApplicationEvents.BeforeMasterDelete(object master)
			{
				if (this.events != null)
					this.events.DoBeforeMasterDelete(master);
				Globals.ReleaseComObject(master);
			}
			void IVisioApplicationEvents.PageAdded(object page)
			{
				if (this.events != null)
					this.events.DoPageAdded(page);
				Globals.ReleaseComObject(page);
			}
			void IVisioApplicationEvents.PageChanged(object page)
			{
				if (this.events != null)
					this.events.DoPageChanged(page);
				Globals.ReleaseComObject(page);
			}
			void IVisioApplicationEvents.BeforePageDelete(object page)
			{
				if (this.events != null)
					this.events.DoBeforePageDelete(page);
				Globals.ReleaseComObject(page);
			}
			void IVisioApplicationEvents.ShapeAdded(object shape)
			{
				if (this.events != null)
					this.events.DoShapeAdded(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.BeforeSelectionDelete(object selection)
			{
				if (this.events != null)
					this.events.DoBeforeSelectionDelete(selection);
				Globals.ReleaseComObject(selection);
			}
			void IVisioApplicationEvents.ShapeChanged(object shape)
			{
				if (this.events != null)
					this.events.DoShapeChanged(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.SelectionAdded(object selection)
			{
				if (this.events != null)
					this.events.DoSelectionAdded(selection);
				Globals.ReleaseComObject(selection);
			}
			void IVisioApplicationEvents.BeforeShapeDelete(object shape)
			{
				if (this.events != null)
					this.events.DoBeforeShapeDelete(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.TextChanged(object shape)
			{
				if (this.events != null)
					this.events.DoTextChanged(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.CellChanged(object cell)
			{
				if (this.events != null)
					this.events.DoCellChanged(cell);
				Globals.ReleaseComObject(cell);
			}
			/// <summary>
			/// SequenceNum and ContextString are plain values passed through; only the application
			/// object is released.
			/// </summary>
			void IVisioApplicationEvents.MarkerEvent(object app, long SequenceNum, string ContextString)
			{
				if (this.events != null)
					this.events.DoMarkerEvent(app, SequenceNum, ContextString);
				Globals.ReleaseComObject(app);
			}
			/// <summary>
			/// Like the idle and flush-scope events below, this forwards the application object and
			/// then releases it.
			/// </summary>
			void IVisioApplicationEvents.NoEventsPending(object app)
			{
				if (this.events != null)
					this.events.DoNoEventsPending(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.VisioIsIdle(object app)
			{
				if (this.events != null)
					this.events.DoVisioIsIdle(app); 
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.MustFlushScopeBeginning(object app)
			{
				if (this.events != null)
					this.events.DoMustFlushScopeBeginning(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.MustFlushScopeEnded(object app)
			{
				if (this.events != null)
					this.events.DoMustFlushScopeEnded(app); 
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.RunModeEntered(object doc)
			{
				if (this.events != null)
					this.events.DoRunModeEntered(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DesignModeEntered(object doc)
			{
				if (this.events != null)
					this.events.DoDesignModeEntered(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.BeforeDocumentSave(object doc)
			{
				if (this.events != null)
					this.events.DoBeforeDocumentSave(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.BeforeDocumentSaveAs(object doc)
			{
				if (this.events != null)
					this.events.DoBeforeDocumentSaveAs(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.FormulaChanged(object cell)
			{
				if (this.events != null)
					this.events.DoFormulaChanged(cell);
				Globals.ReleaseComObject(cell);
			}
			void IVisioApplicationEvents.ConnectionsAdded(object connects)
			{
				if (this.events != null)
					this.events.DoConnectionsAdded(connects);
				Globals.ReleaseComObject(connects);
			}
			void IVisioApplicationEvents.ConnectionsDeleted(object connects)
			{
				if (this.events != null)
					this.events.DoConnectionsDeleted(connects);
				Globals.ReleaseComObject(connects);
			}
			/// <summary>
			/// The scope id and description are passed through unchanged; only the application
			/// object is released.
			/// </summary>
			void IVisioApplicationEvents.EnterScope(object app, long nScopeID, string bstrDescription)
			{
				if (this.events != null)
					this.events.DoEnterScope(app, nScopeID, bstrDescription);
				Globals.ReleaseComObject(app);
			}
			/// <summary>
			/// bErrOrCancelled is forwarded as received alongside the scope id and description.
			/// </summary>
			void IVisioApplicationEvents.ExitScope(object app, long nScopeID, string bstrDescription, bool bErrOrCancelled)
			{
				if (this.events != null)
					this.events.DoExitScope(app, nScopeID, bstrDescription, bErrOrCancelled);
				Globals.ReleaseComObject(app);
			}
			/// <summary>
			/// pboolRet is by reference, so the handler's answer is what Visio reads after the
			/// call; the same holds for each QueryCancel handler below.
			/// </summary>
			void IVisioApplicationEvents.QueryCancelQuit(object app, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelQuit(app, ref pboolRet);
				Globals.ReleaseComObject(app);
			}
			/// <summary>
			/// Follows a cancelled quit; forwards and releases the application object with no flag
			/// to return.
			/// </summary>
			void IVisioApplicationEvents.QuitCanceled(object app)
			{
				if (this.events != null)
					this.events.DoQuitCanceled(app);
				Globals.ReleaseComObject(app);
			}
			void IVisioApplicationEvents.WindowChanged(object window)
			{
				if (this.events != null)
					this.events.DoWindowChanged(window);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.ViewChanged(object window)
			{
				if (this.events != null)
					this.events.DoViewChanged(window);
				Globals.ReleaseComObject(window);
			}
			/// <summary>
			/// The window is released after the handler has had the chance to set pboolRet.
			/// </summary>
			void IVisioApplicationEvents.QueryCancelWindowClose(object window, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelWindowClose(window, ref pboolRet);
				Globals.ReleaseComObject(window);
			}
			void IVisioApplicationEvents.WindowCloseCanceled(object window)
			{
				if (this.events != null)
					this.events.DoWindowCloseCanceled(window);
				Globals.ReleaseComObject(window);
			}
			/// <summary>
			/// Document form of the query-cancel pattern: pboolRet flows back, the document is
			/// released.
			/// </summary>
			void IVisioApplicationEvents.QueryCancelDocumentClose(object doc, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelDocumentClose(doc, ref pboolRet);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.DocumentCloseCanceled(object doc)
			{
				if (this.events != null)
					this.events.DoDocumentCloseCanceled(doc);
				Globals.ReleaseComObject(doc);
			}
			void IVisioApplicationEvents.QueryCancelStyleDelete(object style, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelStyleDelete(style, ref pboolRet);
				Globals.ReleaseComObject(style);
			}
			void IVisioApplicationEvents.StyleDeleteCanceled(object style)
			{
				if (this.events != null)
					this.events.DoStyleDeleteCanceled(style);
				Globals.ReleaseComObject(style);
			}
			void IVisioApplicationEvents.QueryCancelMasterDelete(object master, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelMasterDelete(master, ref pboolRet);
				Globals.ReleaseComObject(master);
			}
			void IVisioApplicationEvents.MasterDeleteCanceled(object master)
			{
				if (this.events != null)
					this.events.DoMasterDeleteCanceled(master);
				Globals.ReleaseComObject(master);
			}
			void IVisioApplicationEvents.QueryCancelPageDelete(object page, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelPageDelete(page, ref pboolRet);
				Globals.ReleaseComObject(page);
			}
			void IVisioApplicationEvents.PageDeleteCanceled(object page)
			{
				if (this.events != null)
					this.events.DoPageDeleteCanceled(page);
				Globals.ReleaseComObject(page);
			}
			void IVisioApplicationEvents.ShapeParentChanged(object shape)
			{
				if (this.events != null)
					this.events.DoShapeParentChanged(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.BeforeShapeTextEdit(object shape)
			{
				if (this.events != null)
					this.events.DoBeforeShapeTextEdit(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.ShapeExitedTextEdit(object shape)
			{
				if (this.events != null)
					this.events.DoShapeExitedTextEdit(shape);
				Globals.ReleaseComObject(shape);
			}
			void IVisioApplicationEvents.QueryCancelSelectionDelete(object selection, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelSelectionDelete(selection, ref pboolRet);
				Globals.ReleaseComObject(selection);
			}
			void IVisioApplicationEvents.SelectionDeleteCanceled(object selection)
			{
				if (this.events != null)
					this.events.DoSelectionDeleteCanceled(selection);
				Globals.ReleaseComObject(selection);
			}
			void IVisioApplicationEvents.QueryCancelUngroup(object selection, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelUngroup(selection, ref pboolRet);
				Globals.ReleaseComObject(selection);
			}
			void IVisioApplicationEvents.UngroupCanceled(object selection)
			{
				if (this.events != null)
					this.events.DoUngroupCanceled(selection);
				Globals.ReleaseComObject(selection);
			}
			/// <summary>
			/// Selection form of the query-cancel pattern: pboolRet flows back by reference, then
			/// the selection is released.
			/// </summary>
			void IVisioApplicationEvents.QueryCancelConvertToGroup(object selection, ref bool pboolRet)
			{
				if (this.events != null)
					this.events.DoQueryCancelConvertToGroup(selection, ref pboolRet);
				Globals.ReleaseComObject(selection);
			}
			/// <summary>
			/// Follows a cancelled group conversion; forwards and then releases the selection like
			/// the other handlers.
			/// </summary>
			void IVisioApplicationEvents.ConvertToGroupCanceled(object selection)
			{
				if (this.events != null)
					this.events.DoConvertToGroupCanceled(selection);
				Globals.ReleaseComObject(selection);
			}
		}
		#endregion
	}
}
