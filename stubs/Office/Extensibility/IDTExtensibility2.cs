// Stand-in for the Office host: Extensibility.IDTExtensibility2 of Extensibility.dll, the interface
// through which an Office application loads, starts and unloads a COM add-in.
using System;
using System.Runtime.InteropServices;

namespace Extensibility
{
	/// <summary>
	/// Interface of a COM add-in as the host calls it: connection, add-in list updates, start-up
	/// completion, shutdown and disconnection.
	/// </summary>
	[Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
	public interface IDTExtensibility2
	{
		/// <summary>Called when the add-in is loaded into the host.</summary>
		void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);

		/// <summary>Called when the add-in is unloaded from the host.</summary>
		void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);

		/// <summary>Called when the host's list of add-ins changes.</summary>
		void OnAddInsUpdate(ref Array custom);

		/// <summary>Called when the host has finished starting.</summary>
		void OnStartupComplete(ref Array custom);

		/// <summary>Called when the host begins to shut down.</summary>
		void OnBeginShutdown(ref Array custom);
	}
}
