/*
 * Routes Excel sheet events to an abstract handler class, choosing a worksheet sink or a chart
 * sink by which COM interface the connected object answers to. OBDELIXExcelWorksheetEvents builds
 * one sink of each kind in its constructor. ConnectTo probes the object with QueryInterface,
 * stores the matching sink in sinkHelper and asks it to connect, and RemoveConnection detaches it
 * again. Both sinks share OBDELIXXlWorksheetEvents_BaseLogic, which finds the connection point
 * whose id the subclass supplies, registers itself with Advise and keeps the cookie for Unadvise.
 * Each incoming event is forwarded to one of the wrapper's abstract Process methods, handler
 * exceptions go to module.DoError, and worksheet object arguments are passed to
 * Globals.ReleaseComObject afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	/// <summary>
	/// Subclasses must implement every Process method. ConnectTo here connects only one sink, so
	/// worksheet-only methods such as ProcessChange are not reached through this class while a
	/// chart is connected, and chart-only ones such as ProcessResize are not reached while a
	/// worksheet is connected.
	/// </summary>
	public abstract class OBDELIXExcelWorksheetEvents : IDisposable {
		#region Constructors & Destructor
		/// <summary>
		/// A null module throws before any field is set. Both sinks are built once here and reused
		/// by every ConnectTo, and none is active until ConnectTo picks one.
		/// </summary>
		public OBDELIXExcelWorksheetEvents(OBDELIXAddinModule module) {
			if (module == null)
				throw new ApplicationException("The reference is not set to an instance of OBDELIXAddinModule class.");

			sinkHelper = null;
			this.module = module;
			sheetSinkHelper = new OBDELIXXlWorksheetEvents_SinkHelper(module, this);
			chartSinkHelper = new OBDELIXXlChartEvents_SinkHelper(module, this);
		}

		/// <summary>
		/// Reached only when Dispose was never called, because Dispose suppresses finalization.
		/// </summary>
		~OBDELIXExcelWorksheetEvents() {
			Dispose();
		}

		public void Dispose() {
			Free();
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// The flag is set before the sinks are disposed, so a second Dispose does nothing.
		/// Disposing each sink runs its RemoveConnection, which unadvises any live connection.
		/// </summary>
		private void Free() {
			if (!disposed) {
				disposed = true;
				this.sheetSinkHelper.Dispose();
				this.chartSinkHelper.Dispose();
			}
		}
		#endregion
	
		#region Implementation
		/// <summary>
		/// Holds sheetSinkHelper, chartSinkHelper or null. Null means no sink is chosen, and
		/// WorksheetObj and Connected then report null and false.
		/// </summary>
		private OBDELIXXlWorksheetEvents_BaseLogic sinkHelper;
		private OBDELIXXlWorksheetEvents_SinkHelper sheetSinkHelper;
		private OBDELIXXlChartEvents_SinkHelper chartSinkHelper;
		private bool disposed = false;
		/// <summary>
		/// These are the results of the interface probe in ConnectTo, and RemoveConnection clears
		/// both. At most one becomes true, because the chart probe is skipped once the worksheet
		/// probe succeeds.
		/// </summary>
		private bool isChart = false;
		private bool isWorksheet = false;
		
		protected OBDELIXAddinModule module;

		public abstract void ProcessSelectionChange(object target);
		public abstract void ProcessBeforeDoubleClick(object target, int elementID, int arg1, int arg2, OBDELIXCancelEventArgs e);
		public abstract void ProcessBeforeRightClick(object target, OBDELIXCancelEventArgs e);
		public abstract void ProcessActivate();
		public abstract void ProcessDeactivate();
		public abstract void ProcessCalculate();
		public abstract void ProcessChange(object target);
		public abstract void ProcessFollowHyperlink(object target);
		public abstract void ProcessPivotTableUpdate(object target);

		#region Chart
		public abstract void ProcessResize();
		public abstract void ProcessMouseDown(int button, int shift, int x, int y);
		public abstract void ProcessMouseUp(int button, int shift, int x, int y);
		public abstract void ProcessMouseMove(int button, int shift, int x, int y);
		public abstract void ProcessDragPlot();
		public abstract void ProcessDragOver();
		public abstract void ProcessSelect(int elementID, int arg1, int arg2);
		public abstract void ProcessSeriesChange(int seriesIndex, int pointIndex);
		#endregion
		
		/// <summary>
		/// Gives the object the active sink stored during its ConnectTo, or null when no sink is
		/// chosen.
		/// </summary>
		public object WorksheetObj {
			get {
				if (this.sinkHelper != null)
					return this.sinkHelper.WorksheetObj;

				return null;
			}
		}
		
		/// <summary>
		/// Needs both a chosen sink and a successful Advise. For example, if Advise yields cookie
		/// 0, sinkHelper is still set but this reads false.
		/// </summary>
		public bool Connected {
			get {
				return (this.sinkHelper != null)  && this.sinkHelper.Connected;	
			}
		}
		
		/// <summary>
		/// The old connection is always dropped first, so a null object, a non-Excel host or an
		/// unrecognised object leaves the wrapper disconnected. The result is true only when the
		/// chosen sink obtains a positive cookie.
		/// </summary>
		public bool ConnectTo(object xlWorksheet) {

			this.RemoveConnection();

			if ((xlWorksheet != null) && (this.module.HostType == OBDELIXOfficeHostApp.ohaExcel)) {
				IntPtr pUnk = IntPtr.Zero;
				IntPtr pdisp = IntPtr.Zero;
				Guid iid;
				try {
					iid = new Guid("000208D8-0000-0000-C000-000000000046");
					// GetIUnknownForObject adds a reference. The HRESULT from QueryInterface is
					// ignored, and a non-zero pdisp alone marks the object as matching the first
					// interface id.
					pUnk = Marshal.GetIUnknownForObject(xlWorksheet);
					Marshal.QueryInterface(pUnk, ref iid, out pdisp);
					if (pdisp != IntPtr.Zero) {
						this.isWorksheet = true;
					}
				}
				catch {}
				finally {
					// Each pointer was produced by a call that added a reference, so each gets
					// exactly one Release, whether or not the probe threw.
					if (pUnk != IntPtr.Zero) {
						Marshal.Release(pUnk);
					}
					if (pdisp != IntPtr.Zero) {
						Marshal.Release(pdisp);
					}
				}
				// The second interface id is tried only after the first fails, so an object
				// answering both is treated as a worksheet.
				if (!this.isWorksheet) {
					try {
						iid = new Guid("000208D6-0000-0000-C000-000000000046");
						pUnk = Marshal.GetIUnknownForObject(xlWorksheet);
						Marshal.QueryInterface(pUnk, ref iid, out pdisp);
						if (pdisp != IntPtr.Zero) {
							this.isChart = true;
						}
					}
					catch {}
					finally {
						if (pUnk != IntPtr.Zero) {
							Marshal.Release(pUnk);
						}
						if (pdisp != IntPtr.Zero) {
							Marshal.Release(pdisp);
						}
					}
				}

				// The sink's own ConnectTo repeats the host check and performs FindConnectionPoint
				// and Advise; its result becomes this method's result.
				if (this.isWorksheet) {
					this.sinkHelper = this.sheetSinkHelper;
					return this.sinkHelper.ConnectTo(xlWorksheet);
				}
			
				if (this.isChart) {
					this.sinkHelper = this.chartSinkHelper;
					return this.sinkHelper.ConnectTo(xlWorksheet);
				}
			}
		
			// This is reached for a null object, a non-Excel host, or an object matching neither
			// interface.
			return false;
		}

		/// <summary>
		/// The probe flags are cleared even when no sink is active. After that, the chosen sink
		/// runs Unadvise and is forgotten, so calling again only repeats the flag reset.
		/// </summary>
		public void RemoveConnection() {
			this.isChart = false;
			this.isWorksheet = false;

			if (this.sinkHelper != null) {
				this.sinkHelper.RemoveConnection();
				this.sinkHelper = null;
			}
		}
		#endregion
	}

	#region OBDELIXXlWorksheetEvents_BaseLogic
	/// <summary>
	/// With no class interface generated, COM sees this object only through the event interface its
	/// subclass implements. That is the sink Advise hands to the connection point.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class OBDELIXXlWorksheetEvents_BaseLogic : IDisposable {
		#region Constructors & Destructor
		/// <summary>
		/// The module supplies the host check and error reporting, and the wrapper receives every
		/// forwarded event.
		/// </summary>
		internal OBDELIXXlWorksheetEvents_BaseLogic(OBDELIXAddinModule module, OBDELIXExcelWorksheetEvents wrapper) {
			this.oConnPointContainer = null;
			this.m_oConnectionPoint = null;
			this.m_Cookie = 0;
			this.module = module;
			this.xlWorksheetObj = null;
			this.wrapper = wrapper;
		}

		public void Dispose() {
			Free();
			GC.SuppressFinalize(this);
		}

		~OBDELIXXlWorksheetEvents_BaseLogic() {
			Dispose();
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// RemoveConnection runs before module is cleared, and the disposed flag keeps a later
		/// Dispose from repeating either step.
		/// </summary>
		private void Free() {
			if (!disposed) {
				RemoveConnection();
				this.module = null;
				disposed = true;
			}
		}
		#endregion

		#region Implementation
		/// <summary>
		/// The container is held only during ConnectTo. The connection point and cookie live until
		/// RemoveConnection, which needs both for Unadvise.
		/// </summary>
		UCOMIConnectionPointContainer oConnPointContainer;
		UCOMIConnectionPoint m_oConnectionPoint;
		int m_Cookie;

		object xlWorksheetObj;
		protected OBDELIXAddinModule module;
		protected OBDELIXExcelWorksheetEvents wrapper;
		private bool disposed = false;
		private bool connected = false;

		internal object WorksheetObj {
			get {return this.xlWorksheetObj;}
		}
		
		internal bool Connected {
			get {return this.connected;}
		}

		/// <summary>
		/// The host check comes before RemoveConnection, so on a non-Excel host this returns false
		/// and leaves any existing connection untouched.
		/// </summary>
		internal bool ConnectTo(object xlWorksheet) {
		
			if (this.module.HostType != OBDELIXOfficeHostApp.ohaExcel)
				return false;

			this.RemoveConnection();

			try {
				// This is stored before the cast below, and RemoveConnection clears it only when a
				// cookie was obtained. After a failed attempt, WorksheetObj can still return this
				// object.
				this.xlWorksheetObj = xlWorksheet;
				
				// The subclass id picks which event interface's connection point is requested.
				Guid iidConnectionPoint = new Guid(this.GetGuid());
				// Casting a COM object to UCOMIConnectionPointContainer queries for that
				// interface. An object without it throws InvalidCastException, which the empty
				// catch absorbs, leaving connected false.
				oConnPointContainer = ((UCOMIConnectionPointContainer) xlWorksheet);
				oConnPointContainer.FindConnectionPoint(ref iidConnectionPoint, out m_oConnectionPoint);
				if (m_oConnectionPoint != null) {
					m_oConnectionPoint.Advise(this, out m_Cookie); //enable the Excel events
					// Only a positive cookie counts as connected. With cookie 0, the connection
					// point is still held until RemoveConnection releases it.
					this.connected = (m_Cookie > 0);
				}
				// The container is only needed to find the connection point, so the reference is
				// dropped here.
				oConnPointContainer = null;
			}
			catch {}

			// After any exception this is false, because RemoveConnection at the start cleared the
			// flag.
			return this.connected;
		}

		internal void RemoveConnection() {
			// The flag is cleared first, so Connected reads false from the start of teardown.
			this.connected = false;

			// Unadvise runs only when a cookie was obtained. An Unadvise error is ignored so that
			// cleanup still resets state. A connection point found without a cookie is released too.
			if (m_Cookie != 0 && m_oConnectionPoint != null) {
				try {
					m_oConnectionPoint.Unadvise(m_Cookie); //remove the Excel events
				}
				catch {}

				m_Cookie = 0;
				this.xlWorksheetObj = null;
			}
			Globals.ReleaseComObject(m_oConnectionPoint);
			m_oConnectionPoint = null;
		}
		#endregion

		/// <summary>
		/// Each subclass returns its event interface id as a string, which ConnectTo parses into a
		/// Guid.
		/// </summary>
		internal abstract string GetGuid();
	}
	#endregion
	
	#region OBDELIXXlWorksheetEvents_SinkHelper
	/// <summary>
	/// Receives worksheet events once Advise has registered it and forwards each one to the
	/// wrapper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXXlWorksheetEvents_SinkHelper : OBDELIXXlWorksheetEvents_BaseLogic,
		IExcelWorksheetEvents {

		internal OBDELIXXlWorksheetEvents_SinkHelper(OBDELIXAddinModule module, OBDELIXExcelWorksheetEvents wrapper)
			: base(module, wrapper) {}
		~OBDELIXXlWorksheetEvents_SinkHelper() {
			Dispose();
		}

		/// <summary>
		/// This is the id ConnectTo passes to FindConnectionPoint for this sink.
		/// </summary>
		internal override string GetGuid() {
			return "00024411-0000-0000-C000-000000000046";
		}
		
		/// <summary>
		/// A handler exception is reported through DoError and does not propagate back into the
		/// Excel call. The target is released in finally, after the handler returns or throws.
		/// </summary>
		void IExcelWorksheetEvents.SelectionChange(object target) {
			try {
				wrapper.ProcessSelectionChange(target);
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}

		/// <summary>
		/// The element id and the two args exist only for charts, so zeros are passed here. The
		/// cancel flag is written back only when the handler returns normally.
		/// </summary>
		void IExcelWorksheetEvents.BeforeDoubleClick(object target, ref bool cancel) {
			try {
				OBDELIXCancelEventArgs eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeDoubleClick(target, 0, 0, 0, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}
		
		void IExcelWorksheetEvents.BeforeRightClick(object target, ref bool cancel) {
			try {
				OBDELIXCancelEventArgs eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeRightClick(target, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}

		/// <summary>
		/// This event carries no object, so nothing needs releasing. Only handler exceptions are
		/// intercepted.
		/// </summary>
		void IExcelWorksheetEvents.Activate() {
			try {
				wrapper.ProcessActivate();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelWorksheetEvents.Deactivate() {
			try {
				wrapper.ProcessDeactivate();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelWorksheetEvents.Calculate() {
			try {
				wrapper.ProcessCalculate();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelWorksheetEvents.Change(object target) {
			try {
				wrapper.ProcessChange(target);
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}

		void IExcelWorksheetEvents.FollowHyperlink(object target) {
			try {
				wrapper.ProcessFollowHyperlink(target);
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}

		void IExcelWorksheetEvents.PivotTableUpdate(object target) {
			try {
				wrapper.ProcessPivotTableUpdate(target);
			}
			catch(Exception exception){module.DoError(exception);}
			finally	{
				Globals.ReleaseComObject(target);
			}
		}
	}
	#endregion

	#region OBDELIXXlChartEvents_SinkHelper
	/// <summary>
	/// Chart events carry no object arguments, so unlike the worksheet sink this class releases
	/// nothing after a call.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXXlChartEvents_SinkHelper : OBDELIXXlWorksheetEvents_BaseLogic,
		IExcelChartEvents {

		internal OBDELIXXlChartEvents_SinkHelper(OBDELIXAddinModule module, OBDELIXExcelWorksheetEvents wrapper)
			: base(module, wrapper) {}
		~OBDELIXXlChartEvents_SinkHelper() {
			Dispose();
		}

		/// <summary>
		/// This is the connection point id used when the wrapper connects to a chart.
		/// </summary>
		internal override string GetGuid() {
			return "0002440F-0000-0000-C000-000000000046";
		}
		
		void IExcelChartEvents.Activate() {
			try {
				wrapper.ProcessActivate();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.Deactivate() {
			try {
				wrapper.ProcessDeactivate();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.Resize() {
			try {
				wrapper.ProcessResize();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.MouseDown(int button, int shift, int x, int y) {
			try {
				wrapper.ProcessMouseDown(button, shift, x, y);
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.MouseUp(int button, int shift, int x, int y) {
			try {
				wrapper.ProcessMouseUp(button, shift, x, y);
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.MouseMove(int button, int shift, int x, int y) {
			try {
				wrapper.ProcessMouseMove(button, shift, x, y);
			}
			catch(Exception exception){module.DoError(exception);}
		}

		/// <summary>
		/// The same ProcessBeforeRightClick as the worksheet sink is called, but with null where
		/// the worksheet sink passes its target.
		/// </summary>
		void IExcelChartEvents.BeforeRightClick(ref bool cancel) {
			try {
				OBDELIXCancelEventArgs eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeRightClick(null, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.DragPlot() {
			try {
				wrapper.ProcessDragPlot();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.DragOver() {
			try {
				wrapper.ProcessDragOver();
			}
			catch(Exception exception){module.DoError(exception);}
		}

		/// <summary>
		/// The chart element id and its two args are passed through unchanged, with a null target.
		/// Cancel is copied back only if the handler does not throw.
		/// </summary>
		void IExcelChartEvents.BeforeDoubleClick(int elementID, int arg1, int arg2, ref bool cancel) {
			try {
				OBDELIXCancelEventArgs eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeDoubleClick(null, elementID, arg1, arg2, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.Select(int elementID, int arg1, int arg2) {
			try {
				wrapper.ProcessSelect(elementID, arg1, arg2);
			}
			catch(Exception exception){module.DoError(exception);}
		}

		void IExcelChartEvents.SeriesChange(int seriesIndex, int pointIndex) {
			try {
				wrapper.ProcessSeriesChange(seriesIndex, pointIndex);
			}
			catch(Exception exception){module.DoError(exception);}
		}

		/// <summary>
		/// This reaches the same ProcessCalculate that the worksheet sink calls, so the handler
		/// serves both kinds of sheet.
		/// </summary>
		void IExcelChartEvents.Calculate() {
			try {
				wrapper.ProcessCalculate();
			}
			catch(Exception exception){module.DoError(exception);}
		}
	}
	#endregion
}
