/*
 * Base class for handlers of item additions, changes and removals in one Outlook folder.
 * Subclasses implement the three Process methods, and connecting, either by folder object or by
 * default-folder type, is delegated to an OBDELIXOlItemsEvents_SinkHelper created in the
 * constructor.
 */
using System;

namespace ObroVik.MSO
{
	public abstract class OBDELIXOutlookItemsEvents : System.IDisposable
	{
		#region Handling the events

		/// <summary>
		/// A null module throws at once instead of failing later inside the helper.
		/// </summary>
		public OBDELIXOutlookItemsEvents(ObroVik.MSO.OBDELIXAddinModule module)
		{
			if (module == null)
			{
				throw new ApplicationException("The reference is not set to an instance of OBDELIXAddinModule class.");			
			}
			sinkHelper = new OBDELIXOlItemsEvents_SinkHelper(module, this);
		}

		~OBDELIXOutlookItemsEvents()
		{	
			Dispose();
		}
		
		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The flag is set before the helper is disposed, so the finalizer does nothing more after
		/// an explicit Dispose.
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

		public abstract void ProcessItemAdd(object item);

		public abstract void ProcessItemChange(object item);

		public abstract void ProcessItemRemove();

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

		/// <summary>
		/// The helper fetches this default folder and later releases it itself. A folder passed to
		/// the other overload is never released by the helper.
		/// </summary>
		public bool ConnectTo(OBDELIXOlDefaultFolders folderType)
		{
			return sinkHelper.ConnectTo(folderType);
		}

		public void RemoveConnection()
		{
			sinkHelper.RemoveConnection();
		}

		private OBDELIXOlItemsEvents_SinkHelper sinkHelper;

		private bool disposed = false;
	}
}
