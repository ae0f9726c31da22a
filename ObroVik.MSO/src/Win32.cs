using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// The type library registration of oleaut32.dll. A failing call throws the exception of its
	/// HRESULT.
	/// </summary>
	internal static class Win32
	{
		/// <summary>
		/// Registers the type library saved at fullPath, with its help files in helpDir.
		/// </summary>
		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
		public static extern void RegisterTypeLib(UCOMITypeLib typeLib, string fullPath, string helpDir);

		/// <summary>
		/// Removes the registration of the type library of that id, version, locale and platform.
		/// </summary>
		[DllImport("oleaut32.dll", PreserveSig = false)]
		public static extern void UnRegisterTypeLib(ref Guid libID, ushort verMajor, ushort verMinor, int lcid, SYSKIND syskind);
	}
}
