using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Exports the type library of an assembly and saves it next to the assembly, for the installer
	/// to register.
	/// </summary>
	internal class TypelibExporter : ITypeLibExporterNotifySink
	{
		private string tlbName = string.Empty;

		/// <summary>
		/// The full path of the type library saved by the last export.
		/// </summary>
		public string TLBName
		{
			get { return tlbName; }
		}

		/// <summary>
		/// Converts the assembly to a 32-bit type library (the platform it is unregistered for),
		/// saves it as the assembly's path with the extension .tlb and returns it.
		/// </summary>
		public UCOMITypeLib ExportAssembly(Assembly assembly)
		{
			tlbName = Path.ChangeExtension(assembly.Location, ".tlb");
			object typeLib = new TypeLibConverter().ConvertAssemblyToTypeLib(assembly, tlbName, TypeLibExporterFlags.ExportAs32Bit, this);
			((ICreateTypeLib)typeLib).SaveAllChanges();
			return typeLib as UCOMITypeLib;
		}

		#region ITypeLibExporterNotifySink

		void ITypeLibExporterNotifySink.ReportEvent(ExporterEventKind eventKind, int eventCode, string eventMsg)
		{
		}

		/// <summary>
		/// A referenced assembly whose type library is not registered is not exported: the exporter
		/// then describes its types as IUnknown.
		/// </summary>
		object ITypeLibExporterNotifySink.ResolveRef(Assembly assembly)
		{
			return null;
		}

		#endregion

		[ComImport, Guid("00020406-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface ICreateTypeLib
		{
			// Not called: declared to hold their vtable slots before SaveAllChanges.
			void CreateTypeInfo([MarshalAs(UnmanagedType.LPWStr)] string name, int kind, out IntPtr createTypeInfo);
			void SetName([MarshalAs(UnmanagedType.LPWStr)] string name);
			void SetVersion(short majorVersion, short minorVersion);
			void SetGuid(ref Guid guid);
			void SetDocString([MarshalAs(UnmanagedType.LPWStr)] string doc);
			void SetHelpFileName([MarshalAs(UnmanagedType.LPWStr)] string helpFileName);
			void SetHelpContext(int helpContext);
			void SetLcid(int lcid);
			void SetLibFlags(int libFlags);

			/// <summary>
			/// Writes the type library to its file.
			/// </summary>
			void SaveAllChanges();
		}
	}
}
