/*
 * Base class for handlers of a single Outlook item's events, together with
 * OBDELIXOlItemEvents_BaseLogic, the shared connection logic of the sinks that deliver those
 * events. The constructor reads the host's Version and picks one of two sink classes, and the
 * public members only delegate to the chosen sink. BaseLogic advises the sink directly on the
 * item's connection point for an interface ID that each subclass supplies through GetGUID, and
 * RemoveConnection drops that advise again.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	public abstract class OBDELIXOutlookItemEvents :System.IDisposable
	{
        #region Handling the events

		/// <summary>
		/// Version is read by late binding. When the read fails, ver keeps its default. The choice
		/// of sink then rests on Globals.IndexOfOBDELIXString finding "9.0" in that string.
		/// </summary>
		public OBDELIXOutlookItemEvents(ObroVik.MSO.OBDELIXAddinModule module)
		{
			string ver = "9.0"; // by default
			if (module == null)
				throw new ApplicationException("The reference is not set to an instance of OBDELIXAddinModule class.");
			try
			{
				// Convert.ToString turns whatever the property returns into text before the
				// comparison. Any exception from the call is ignored.
				ver = Convert.ToString(module.HostApplication.GetType().InvokeMember("Version", System.Reflection.BindingFlags.GetProperty, null, module.HostApplication, null));
			}
			catch
			{}
			if (Globals.IndexOfOBDELIXString(ver, "9.0") >= 0)
				// Outlook 2000
				sinkHelper = new OBDELIXOlItemEvents_SinkHelper(module, this);
			else
				// Outlook 2002+
				sinkHelper = new OBDELIXOlItemEvents_10_SinkHelper(module, this);			
		}

		~OBDELIXOutlookItemEvents()
		{	
			Dispose();
		}
		
		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		private void Free()
		{
			if (!disposed)
			{
				disposed = true;
				sinkHelper.Dispose();
			}
		}
		#endregion
		
		#region Outlook Events
		
		public abstract void ProcessAttachmentAdd(object attachment);
		
		public abstract void ProcessAttachmentRead(object attachment);
		
		/// <summary>
		/// Events that a handler can veto take an OBDELIXCancelEventArgs as their last argument.
		/// </summary>
		public abstract void ProcessBeforeAttachmentSave(object attachment, OBDELIXCancelEventArgs e);
		
		public abstract void ProcessBeforeCheckNames(OBDELIXCancelEventArgs e);
		
		public abstract void ProcessClose(OBDELIXCancelEventArgs e);
		
		public abstract void ProcessCustomAction(object action, object response, OBDELIXCancelEventArgs e);
		
		public abstract void ProcessCustomPropertyChange(string name);
		
		public abstract void ProcessForward(object forward, OBDELIXCancelEventArgs e);
		
		public abstract void ProcessOpen(OBDELIXCancelEventArgs e);
		
		public abstract void ProcessPropertyChange(string name);
		
		public abstract void ProcessRead();
		
		public abstract void ProcessReply(object response, OBDELIXCancelEventArgs e);
		
		public abstract void ProcessReplyAll(object response, OBDELIXCancelEventArgs e);
		
		public abstract void ProcessSend(OBDELIXCancelEventArgs e);
		
		public abstract void ProcessWrite(OBDELIXCancelEventArgs e);

		public abstract void BeforeDelete(object item, OBDELIXCancelEventArgs e);
		
		#endregion

		public object ItemObj
		{
			get { return sinkHelper.ItemObj; }
		}
		
		public bool Connected
		{
			get { return sinkHelper.Connected; }
		}

		public bool ConnectTo(object olItem)
		{
			return sinkHelper.ConnectTo(olItem);
		}

		public void RemoveConnection()
		{
			sinkHelper.RemoveConnection();
		}

		/// <summary>
		/// Typed as BaseLogic so it can hold either version-specific sink. Both sinks expose
		/// ItemObj, Connected, ConnectTo and RemoveConnection through this type.
		/// </summary>
		private OBDELIXOlItemEvents_BaseLogic sinkHelper;		

		private bool disposed = false;
	}

	/// <summary>
	/// Unlike the folder sinks, this class has no finalizer. Its cleanup runs only through Dispose,
	/// which OBDELIXOutlookItemEvents calls from its own Dispose or finalizer.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class OBDELIXOlItemEvents_BaseLogic : IDisposable
	{
		#region Private and internal members
		//
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer oConnPointContainer;
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint;
		private int m_Cookie;
		private object olItemObj;
		//
		protected ObroVik.MSO.OBDELIXAddinModule module;
		protected ObroVik.MSO.OBDELIXOutlookItemEvents wrapper;
		private bool disposed = false;
		private bool connected = false;
		//
		internal OBDELIXOlItemEvents_BaseLogic(OBDELIXAddinModule module, OBDELIXOutlookItemEvents wrapper)
		{
			oConnPointContainer = null;
			m_oConnectionPoint = null;
			m_Cookie = 0;
			this.module = module;
			olItemObj = null;
			this.wrapper = wrapper;
		}

		/// <summary>
		/// Subclasses return the interface ID of the event interface they implement. The string is
		/// parsed into a Guid on each ConnectTo, so a malformed value makes the connect fail and
		/// return false.
		/// </summary>
		protected abstract string GetGUID();

		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		private void Free()
		{
			if (!disposed)
			{
				RemoveConnection();
				module = null;
				disposed = true;
			}
		}

		internal object ItemObj
		{
			get { return olItemObj; }
		}
		
		internal bool Connected
		{
			get { return connected; }
		}

		/// <summary>
		/// The item itself is cast to the connection point container, with no interface query
		/// first. An item that lacks the interface throws, and the swallowed error leaves the
		/// result false.
		/// </summary>
		internal bool ConnectTo(object olItem)
		{
			if (module.HostType != OBDELIXOfficeHostApp.ohaOutlook)
				return false;
			RemoveConnection();
			try
			{
				olItemObj = olItem;
				// A null item is stored as null, and the method returns false without attempting
				// an advise.
				if (olItem != null)
				{
					System.Guid iid = new System.Guid(this.GetGUID());
					oConnPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) olItem; 
					oConnPointContainer.FindConnectionPoint(ref iid, out m_oConnectionPoint); 
					if(m_oConnectionPoint != null)
					{
						m_oConnectionPoint.Advise(this, out m_Cookie); 
						connected = (m_Cookie > 0);
					}
					oConnPointContainer = null;
				}
			}
			catch
			{
				// ignore all errors
			}
			return connected;
		}

		internal void RemoveConnection()
		{
			try
			{
				if((m_Cookie != 0) && (m_oConnectionPoint != null))
				{
					try{m_oConnectionPoint.Unadvise(m_Cookie);}catch{}
					m_Cookie = 0;    
					// As in the folders sink, the stored item is cleared only after a live advise,
					// so after a failed connect ItemObj still returns the item passed in. The item
					// itself is never released here.
					olItemObj = null;
				}	
				// A connection point found without a cookie is released too.
				Globals.ReleaseComObject(m_oConnectionPoint);
				m_oConnectionPoint = null;
			}
			finally
			{
				// connected is cleared in finally, so even a throwing release leaves the sink
				// marked as disconnected.
				connected = false;
			}
		}

		#endregion		
	}
}
