/*
 * Receives the folders-collection events of one Outlook folder and forwards them to an
 * OBDELIXOutlookFoldersEvents wrapper. ConnectTo checks that the host is Outlook, drops any
 * earlier connection, reads the folder's Folders collection through late binding, and advises this
 * object on that collection's connection point. RemoveConnection undoes this, and Dispose or the
 * finalizer runs it once through Free. Each event callback hands its folder to the wrapper,
 * reports exceptions to the module, and then releases the COM folder object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes; 

namespace ObroVik.MSO
{
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXOlFoldersEvents_SinkHelper : IFoldersEvents, IDisposable
	{
		#region Handling the events

		/// <summary>
		/// The constructor only stores references; no COM work happens until ConnectTo.
		/// </summary>
		internal OBDELIXOlFoldersEvents_SinkHelper(OBDELIXAddinModule module, OBDELIXOutlookFoldersEvents wrapper)
		{
			oConnPointContainer = null;
			m_oConnectionPoint = null;
			m_Cookie = 0;
			this.module = module;
			olFolderObj = null;
			this.wrapper = wrapper;
		}

		~OBDELIXOlFoldersEvents_SinkHelper()
		{
			Dispose();
		}
		
		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag makes a second Dispose, or the finalizer after an explicit Dispose, do
		/// nothing.
		/// </summary>
		private void Free()
		{
			if (!disposed)
			{
				RemoveConnection();
				module = null;
				disposed = true;
			}
		}
		#endregion

		#region IFoldersEvents Members

		/// <summary>
		/// The folder is released in finally, after the wrapper returns, so wrapper code must not
		/// keep that reference for later use.
		/// </summary>
		void IFoldersEvents.FolderAdd(object folder)
		{
			try
			{
				wrapper.ProcessFolderAdd(folder);
			}
			catch (Exception ex)
			{
				module.DoError(ex);
			}
			finally
			{
				Globals.ReleaseComObject(folder);
			}
		}

		void IFoldersEvents.FolderChange(object folder)
		{
			try
			{
				wrapper.ProcessFolderChange(folder);
			}
			catch (Exception ex)
			{
				module.DoError(ex);
			}
			finally
			{
				Globals.ReleaseComObject(folder);
			}
		}
			
		/// <summary>
		/// The remove notification carries no folder, so there is nothing to release.
		/// </summary>
		void IFoldersEvents.FolderRemove()
		{
			try
			{
				wrapper.ProcessFolderRemove();
			}
			catch (Exception ex)
			{
				module.DoError(ex);
			}
		}

		#endregion

		#region Private and internal members
		//
		internal bool ConnectTo(object olFolder)
		{
			// These raw interface pointers are not tracked by the runtime, so they are released by
			// hand in finally.
			IntPtr pFolderUnk = IntPtr.Zero;
			IntPtr pFolder = IntPtr.Zero;

			// When the host is not Outlook, this returns false without touching any existing
			// connection.
			if (module.HostType != OBDELIXOfficeHostApp.ohaOutlook)
				return false;

			RemoveConnection();

			try
			{
				olFolderObj = olFolder;
				// The folder must answer a query for this interface ID before its Folders
				// collection is read. If it does not, no connection is made and false is returned.
				System.Guid iid = new System.Guid("00063006-0000-0000-C000-000000000046");				
				pFolderUnk = Marshal.GetIUnknownForObject(olFolderObj);
				Marshal.QueryInterface(pFolderUnk,ref iid,out pFolder);
				if (pFolder!=IntPtr.Zero)
				{
					olFolders = olFolderObj.GetType().InvokeMember("Folders", System.Reflection.BindingFlags.GetProperty, null, olFolderObj, null);

					iid = new System.Guid("00063076-0000-0000-C000-000000000046");
					// The Folders collection is used as the connection point container. If it
					// lacks that interface, the cast throws, the error is swallowed, and the
					// result is false.
					oConnPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) olFolders; 
					oConnPointContainer.FindConnectionPoint(ref iid, out m_oConnectionPoint); 
					if(m_oConnectionPoint != null)
					{
						m_oConnectionPoint.Advise(this, out m_Cookie); 
						// Success is judged by a positive cookie from Advise. Because
						// RemoveConnection reset connected, every failure path returns false.
						connected = (m_Cookie > 0);
					}
					oConnPointContainer = null;
				}
			}
			catch
			{
				// ignore all errors
			}
			finally
			{
				// One reference comes from GetIUnknownForObject and one from QueryInterface, and
				// both are released here on success and failure alike.
				if(pFolderUnk!=IntPtr.Zero)
					Marshal.Release(pFolderUnk);
				if(pFolder!=IntPtr.Zero)
					Marshal.Release(pFolder);
			}
			
			return connected;
		}

		/// <summary>
		/// Clears connected first, then unadvises only when a cookie exists. Unadvise errors are
		/// ignored so that cleanup goes on.
		/// </summary>
		internal void RemoveConnection()
		{
			connected = false;
			if((m_Cookie != 0) && (m_oConnectionPoint != null))
			{
				try{m_oConnectionPoint.Unadvise(m_Cookie);}catch{}
				m_Cookie = 0;
            
				// The caller's folder reference is dropped only after a live advise, so after a
				// failed ConnectTo, FolderObj still returns the folder that was passed in. That
				// folder is never released here.
				olFolderObj = null;
			}
			// The folders collection and the connection point are released even without a cookie.
			Globals.ReleaseComObject(olFolders);
			olFolders = null;
			Globals.ReleaseComObject(m_oConnectionPoint);
			m_oConnectionPoint = null;
		}

		internal object FolderObj
		{
			get { return olFolderObj; }
		}
		
		internal bool Connected
		{
			get { return connected; }
		}

		//
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer oConnPointContainer;
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_oConnectionPoint;
		private int m_Cookie;
		private object olFolderObj;
		// data
		private object olFolders = null;
		//
		private ObroVik.MSO.OBDELIXAddinModule module;
		private ObroVik.MSO.OBDELIXOutlookFoldersEvents wrapper;
		private bool disposed = false;
		private bool connected = false;
		#endregion		
	}
}
