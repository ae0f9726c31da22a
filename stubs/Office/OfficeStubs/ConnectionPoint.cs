// Stand-in for the Office host: a COM connection point of an Office application object, through
// which event sinks are advised and called.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace OfficeStubs
{
	/// <summary>
	/// Connection point for one event interface (IID): keeps each advised sink under its cookie and
	/// calls the interface's methods on the sinks when the host raises an event.
	/// </summary>
	public class ConnectionPoint : UCOMIConnectionPoint
	{
		#region Fields

		/// <summary>CONNECT_E_CANNOTCONNECT: the sink does not implement the connection point's interface.</summary>
		private const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

		private readonly ConnectionPointContainer container;
		private readonly Guid iid;
		/// <summary>Advised sinks by cookie, each with its interface of this IID.</summary>
		private readonly SortedDictionary<int, Tuple<object, Type>> sinks = new SortedDictionary<int, Tuple<object, Type>>();
		private int lastCookie = 0;

		#endregion

		#region Constructors

		internal ConnectionPoint(ConnectionPointContainer container, Guid iid)
		{
			this.container = container;
			this.iid = iid;
		}

		#endregion

		#region Properties

		/// <summary>IID of the event interface.</summary>
		internal Guid Iid
		{
			get { return iid; }
		}

		/// <summary>Number of advised sinks.</summary>
		internal int SinkCount
		{
			get { return sinks.Count; }
		}

		#endregion

		#region UCOMIConnectionPoint

		/// <summary>Hands the IID of the event interface.</summary>
		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = iid;
		}

		/// <summary>Hands the host object that owns this connection point.</summary>
		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
		{
			ppCPC = container;
		}

		/// <summary>
		/// Advises a sink, which must implement the interface of this IID (typeof(I).GUID), else
		/// COMException CONNECT_E_CANNOTCONNECT. Cookies start at 1.
		/// </summary>
		public void Advise(object pUnkSink, out int pdwCookie)
		{
			Type sinkInterface = null;
			foreach (Type type in pUnkSink.GetType().GetInterfaces())
				if (type.GUID == iid)
					sinkInterface = type;
			if (sinkInterface == null)
				throw new COMException("The sink does not implement " + iid.ToString("B") + ".", CONNECT_E_CANNOTCONNECT);
			pdwCookie = ++lastCookie;
			sinks.Add(pdwCookie, Tuple.Create(pUnkSink, sinkInterface));
		}

		/// <summary>
		/// Drops the sink advised under the cookie; an unknown cookie gets COMException CONNECT_E_NOCONNECTION.
		/// </summary>
		public void Unadvise(int dwCookie)
		{
			if (!sinks.Remove(dwCookie))
				throw new COMException("No sink is advised under cookie " + dwCookie + ".", ConnectionPointContainer.CONNECT_E_NOCONNECTION);
		}

		/// <summary>
		/// Not implemented by the stand-in (nothing enumerates connections): E_NOTIMPL.
		/// </summary>
		public void EnumConnections(out UCOMIEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Raising

		/// <summary>
		/// Calls the method eventName of the event interface on each advised sink (in cookie order)
		/// whose interface has it, with args; ref values come back in args. A sink unadvised by an
		/// earlier one is skipped. A sink's exception reaches the raiser.
		/// </summary>
		internal void Raise(string eventName, object[] args)
		{
			foreach (KeyValuePair<int, Tuple<object, Type>> sink in new List<KeyValuePair<int, Tuple<object, Type>>>(sinks))
			{
				MethodInfo method = sink.Value.Item2.GetMethod(eventName);
				if (method == null || !sinks.ContainsKey(sink.Key))
					continue;
				try
				{
					method.Invoke(sink.Value.Item1, args);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		#endregion
	}
}
