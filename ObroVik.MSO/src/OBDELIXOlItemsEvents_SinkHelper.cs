/*
 * Receives the item events of one Outlook folder's Items collection and forwards them to an
 * OBDELIXOutlookItemsEvents wrapper. It can attach either to a folder object the caller supplies
 * or to a default folder it looks up itself through the MAPI namespace. In the second case it
 * marks the folder as owned, so RemoveConnection releases it. Connecting and disconnecting follow
 * the same advise and unadvise steps as the folders sink, and each item callback releases its COM
 * item after the wrapper has run.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes; 

namespace ObroVik.MSO
{
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXOlItemsEvents_SinkHelper : IFolderItemsEvents, IDisposable
	{
		#region Handling the events

		/// <summary>
		/// The constructor only stores references; no COM work happens until a ConnectTo overload
		/// is called.
		/// </summary>
		internal OBDELIXOlItemsEvents_SinkHelper(OBDELIXAddinModule module, OBDELIXOutlookItemsEvents wrapper)
		{
			oConnPointContainer = null;
			m_oConnectionPoint = null;
			m_Cookie = 0;
			this.module = module;
			olFolderObj = null;
			this.wrapper = wrapper;
		}

		/// <summary>
		/// When the owner never called Dispose, the finalizer runs the same once-only cleanup.
		/// </summary>
		~OBDELIXOlItemsEvents_SinkHelper()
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
				RemoveConnection();
				module = null;
				disposed = true;
			}
		}
		#endregion

		#region IFolderItemsEvents Members

		/// <summary>
		/// The item is released after the wrapper returns, even when the wrapper throws, so the
		/// wrapper must not keep the item.
		/// </summary>
		void IFolderItemsEvents.ItemAdd(object item)
		{
			try
			{
				wrapper.ProcessItemAdd(item);
			}
			catch (Exception ex)
			{
				module.DoError(ex);
			}
			finally
			{
				Globals.ReleaseComObject(item);
			}
		}
			
		void IFolderItemsEvents.ItemChange(object item)
		{
			try
			{
				wrapper.ProcessItemChange(item);
			}
			catch (Exception ex)
			{
				module.DoError(ex);
			}
			finally
			{
				Globals.ReleaseComObject(item);
			}
		}
			
		/// <summary>
		/// A removal carries no item, so nothing is released.
		/// </summary>
		void IFolderItemsEvents.ItemRemove()
		{
			try
			{
				wrapper.ProcessItemRemove();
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
			IntPtr pFolderUnk = IntPtr.Zero;
			IntPtr pFolder = IntPtr.Zero;

			if (module.HostType != OBDELIXOfficeHostApp.ohaOutlook)
				return false;
			// An earlier connection, live or failed, is dropped first, so one helper never holds
			// two advises and a folder obtained by the helper is not kept as owned.
			RemoveConnection();

			try
			{
				olFolderObj = olFolder;
				// The caller's folder must answer this interface query before Items is read. A
				// folder that does not answer yields false.
				System.Guid iid = new System.Guid("00063006-0000-0000-C000-000000000046");				
				pFolderUnk = Marshal.GetIUnknownForObject(olFolderObj);
				Marshal.QueryInterface(pFolderUnk,ref iid,out pFolder);
				if (pFolder!=IntPtr.Zero)
				{
					// The Items collection is kept in olItems so that RemoveConnection can release
					// it later. Its connection point is the one that receives the advise.
					olItems = olFolder.GetType().InvokeMember("Items", System.Reflection.BindingFlags.GetProperty, null, olFolder, null);

					iid = new System.Guid("00063077-0000-0000-C000-000000000046");
					oConnPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) olItems; 
					oConnPointContainer.FindConnectionPoint(ref iid, out m_oConnectionPoint); 
					if(m_oConnectionPoint != null)
					{
						m_oConnectionPoint.Advise(this, out m_Cookie); 
						// A positive cookie marks success. Any exception along the way is
						// swallowed and leaves connected false.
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
				if(pFolderUnk!=IntPtr.Zero)
					Marshal.Release(pFolderUnk);
				if(pFolder!=IntPtr.Zero)
					Marshal.Release(pFolder);
			}
			
			return connected;
		}

		/// <summary>
		/// Looks up a default folder by its enum value and subscribes to that folder's Items.
		/// Unlike the overload that takes a folder, the helper owns the folder it obtains here.
		/// </summary>
		internal bool ConnectTo(OBDELIXOlDefaultFolders folderType)
		{			
			//
			object olMapi = null;
			object olNamespace = null;

			if (module.HostType != OBDELIXOfficeHostApp.ohaOutlook)
				return false;
			RemoveConnection();

			try
			{
				// Late-bound calls go from the host application to GetNamespace("MAPI"), then its
				// Session, then GetDefaultFolder with the enum cast to int. A failure at any step
				// is swallowed and the method returns false.
				olNamespace = module.HostApplication.GetType().InvokeMember("GetNamespace", System.Reflection.BindingFlags.InvokeMethod, null, module.HostApplication, new object[] {"MAPI"} );
				olMapi = olNamespace.GetType().InvokeMember("Session", System.Reflection.BindingFlags.GetProperty, null, olNamespace, null);
				olFolderObj = olMapi.GetType().InvokeMember("GetDefaultFolder", System.Reflection.BindingFlags.InvokeMethod, null, olMapi, new object[] {(int)folderType});

				if (olFolderObj != null)
				{
					// This is set before Items is read, so a later failure still makes
					// RemoveConnection release this folder.
					owner4Folder=true;
					olItems = olFolderObj.GetType().InvokeMember("Items", System.Reflection.BindingFlags.GetProperty, null, olFolderObj, null);
					System.Guid  iid = new System.Guid("00063077-0000-0000-C000-000000000046");
					oConnPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) olItems; 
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
			finally
			{
				// Release the COM members
				if (olMapi != null)
					Globals.ReleaseComObject(olMapi);
				// The namespace and session objects are needed only for the lookup, and they are
				// released whether or not the connect worked.
				if (olNamespace != null)
					Globals.ReleaseComObject(olNamespace);
			}
			
			return connected;
		}

		/// <summary>
		/// Reverses either ConnectTo overload: it unadvises when a cookie exists, then releases
		/// Items, the connection point and, only when owned, the folder.
		/// </summary>
		internal void RemoveConnection()
		{
			try
			{
				if((m_Cookie != 0) && (m_oConnectionPoint != null))
				{
					try{m_oConnectionPoint.Unadvise(m_Cookie);}catch{}
					m_Cookie = 0;
				}
				// What a connect obtained is released whether or not the advise gave a cookie.
				Globals.ReleaseComObject(olItems);
				olItems = null;
				Globals.ReleaseComObject(m_oConnectionPoint);
				m_oConnectionPoint = null;
				// A folder passed in by the caller is not released here; only a folder fetched
				// through GetDefaultFolder is.
				if(owner4Folder)
					Globals.ReleaseComObject(olFolderObj);
				olFolderObj = null;
			}
			finally
			{
				// The flags are reset in finally, so even a throwing release leaves the helper
				// marked as disconnected and as not owning a folder.
				connected = false;
				owner4Folder=false;
			}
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
		private object olItems = null;
		//
		private ObroVik.MSO.OBDELIXAddinModule module;
		private ObroVik.MSO.OBDELIXOutlookItemsEvents wrapper;
		private bool disposed = false;
		private bool connected = false;
		/// <summary>
		/// True only while olFolderObj came from GetDefaultFolder.
		/// </summary>
		private bool owner4Folder = false;
		#endregion		
	}
}
