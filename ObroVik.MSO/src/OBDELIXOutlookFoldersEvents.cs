/*
 * Base class for Outlook folder-collection handlers. Subclasses implement the three Process
 * methods, and all connection work is delegated to an OBDELIXOlFoldersEvents_SinkHelper created in
 * the constructor.
 */
using System;

namespace ObroVik.MSO
{
	public abstract class OBDELIXOutlookFoldersEvents : System.IDisposable
	{
		#region Handling the events

		/// <summary>
		/// A null module throws at once, so the helper always has a module for its host-type check.
		/// </summary>
		public OBDELIXOutlookFoldersEvents(ObroVik.MSO.OBDELIXAddinModule module)
		{
			if (module == null)
			{
				throw new ApplicationException("The reference is not set to an instance of OBDELIXAddinModule class.");			
			}
			sinkHelper = new OBDELIXOlFoldersEvents_SinkHelper(module, this);
		}

		~OBDELIXOutlookFoldersEvents()
		{	
			Dispose();
		}
		
		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// disposed is set before the helper is disposed, so repeat calls, including the one from
		/// the finalizer, skip it.
		/// </summary>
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

		/// <summary>
		/// The sink calls this with the folder and releases the folder after this call returns.
		/// </summary>
		public abstract void ProcessFolderAdd(object item);		

		public abstract void ProcessFolderChange(object item);

		public abstract void ProcessFolderRemove();

		#endregion

		public object FolderObj
		{
			get { return sinkHelper.FolderObj; }
		}
		
		public bool Connected
		{
			get { return sinkHelper.Connected; }
		}

		public bool ConnectTo(object olFolder)
		{
			return sinkHelper.ConnectTo(olFolder);
		}

		public void RemoveConnection()
		{
			sinkHelper.RemoveConnection();
		}

		private OBDELIXOlFoldersEvents_SinkHelper sinkHelper;

		private bool disposed = false;
	}
}
