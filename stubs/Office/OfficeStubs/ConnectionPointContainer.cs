// Stand-in for the Office host: the connection-point container side of an Office application object
// (the COM source of its events), written once for every stand-in host.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OfficeStubs
{
	/// <summary>
	/// Base of the stand-in host objects: a connection-point container offering one connection point
	/// per event interface the host really has. Sinks are advised on a connection point as COM does;
	/// Raise calls an event on every advised sink. A MarshalByRefObject, as the runtime wrappers of COM
	/// objects are, so that a ComObjectProxy can stand for it.
	/// </summary>
	public class ConnectionPointContainer : MarshalByRefObject, UCOMIConnectionPointContainer
	{
		#region Fields

		/// <summary>CONNECT_E_NOCONNECTION: the container has no connection point for the IID, or the cookie is unknown.</summary>
		internal const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

		private readonly List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();

		#endregion

		#region Constructors

		/// <summary>
		/// Creates the container with a connection point for each of the given event interface IIDs.
		/// </summary>
		protected ConnectionPointContainer(params string[] iids)
		{
			foreach (string iid in iids)
				connectionPoints.Add(new ConnectionPoint(this, new Guid(iid)));
		}

		#endregion

		#region UCOMIConnectionPointContainer

		/// <summary>
		/// Hands the connection point of the given IID; an IID the host does not have gets COMException
		/// CONNECT_E_NOCONNECTION, as from COM.
		/// </summary>
		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			foreach (ConnectionPoint cp in connectionPoints)
				if (cp.Iid == riid)
				{
					ppCP = cp;
					return;
				}
			throw new COMException("The container has no connection point for " + riid.ToString("B") + ".", CONNECT_E_NOCONNECTION);
		}

		/// <summary>
		/// Not implemented by the stand-in (nothing enumerates connection points): E_NOTIMPL.
		/// </summary>
		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Events

		/// <summary>
		/// Raises an event: on every connection point, calls the method of that name of the
		/// connection point's interface on each advised sink, with the given arguments. Values that
		/// the sinks set through ref parameters are handed back in args.
		/// </summary>
		public void Raise(string eventName, params object[] args)
		{
			foreach (ConnectionPoint cp in connectionPoints)
				cp.Raise(eventName, args);
		}

		/// <summary>
		/// Number of sinks advised on all connection points.
		/// </summary>
		public int SinkCount
		{
			get
			{
				int count = 0;
				foreach (ConnectionPoint cp in connectionPoints)
					count += cp.SinkCount;
				return count;
			}
		}

		#endregion
	}
}
