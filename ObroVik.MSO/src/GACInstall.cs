using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Puts the library into the global assembly cache and takes it out again through the assembly
	/// cache of fusion.dll. Every add-in installs it with an install reference of its own (its
	/// path), so the cache keeps the library as long as one add-in still refers to it.
	/// </summary>
	internal static class GACInstall
	{
		/// <summary>
		/// FUSION_REFCOUNT_FILEPATH_GUID: the install reference is identified by a file path.
		/// </summary>
		private static readonly Guid filePathScheme = new Guid("B02F9D65-FB77-4F7A-AFA5-B391309F11C9");

		#region Assembly cache

		/// <summary>
		/// Returns true if the assembly of that full name is in the cache.
		/// </summary>
		public static bool IsInstalled(string assemblyFullName)
		{
			IAssemblyCache cache = CreateCache();
			try
			{
				ASSEMBLY_INFO info = new ASSEMBLY_INFO();
				info.cbAssemblyInfo = Marshal.SizeOf(typeof(ASSEMBLY_INFO));
				return cache.QueryAssemblyInfo(0, assemblyFullName, ref info) == 0;
			}
			finally
			{
				Globals.ReleaseComObject(cache);
			}
		}

		/// <summary>
		/// Installs the assembly file into the cache with an install reference to referencePath. A
		/// copy of the same version already there is refreshed.
		/// </summary>
		public static void AddAssemblyToCache(string assemblyPath, string referencePath)
		{
			IAssemblyCache cache = CreateCache();
			try
			{
				FUSION_INSTALL_REFERENCE reference = CreateReference(referencePath);
				// 1 = IASSEMBLYCACHE_INSTALL_FLAG_REFRESH
				Marshal.ThrowExceptionForHR(cache.InstallAssembly(1, assemblyPath, ref reference));
			}
			finally
			{
				Globals.ReleaseComObject(cache);
			}
		}

		/// <summary>
		/// Drops the install reference to referencePath from the assembly; the cache removes the
		/// assembly itself once no reference is left.
		/// </summary>
		public static void RemoveAssemblyFromCache(string assemblyFullName, string referencePath)
		{
			IAssemblyCache cache = CreateCache();
			try
			{
				FUSION_INSTALL_REFERENCE reference = CreateReference(referencePath);
				int disposition;
				Marshal.ThrowExceptionForHR(cache.UninstallAssembly(0, assemblyFullName, ref reference, out disposition));
			}
			finally
			{
				Globals.ReleaseComObject(cache);
			}
		}

		/// <summary>
		/// Returns the number of install references the assembly of that full name has in the
		/// cache.
		/// </summary>
		public static int GetReferenceCount(string assemblyFullName)
		{
			IntPtr name;
			// 1 = CANOF_PARSE_DISPLAY_NAME
			Marshal.ThrowExceptionForHR(CreateAssemblyNameObject(out name, assemblyFullName, 1, IntPtr.Zero));
			try
			{
				IInstallReferenceEnum references;
				Marshal.ThrowExceptionForHR(CreateInstallReferenceEnum(out references, name, 0, IntPtr.Zero));
				try
				{
					int count = 0;
					IntPtr item;
					while (references.GetNextInstallReferenceItem(out item, 0, IntPtr.Zero) == 0)
					{
						Marshal.Release(item);
						count++;
					}
					return count;
				}
				finally
				{
					Globals.ReleaseComObject(references);
				}
			}
			finally
			{
				Marshal.Release(name);
			}
		}

		private static IAssemblyCache CreateCache()
		{
			IAssemblyCache cache;
			Marshal.ThrowExceptionForHR(CreateAssemblyCache(out cache, 0));
			return cache;
		}

		private static FUSION_INSTALL_REFERENCE CreateReference(string referencePath)
		{
			FUSION_INSTALL_REFERENCE reference = new FUSION_INSTALL_REFERENCE();
			reference.cbSize = Marshal.SizeOf(typeof(FUSION_INSTALL_REFERENCE));
			reference.guidScheme = filePathScheme;
			reference.szIdentifier = referencePath;
			return reference;
		}

		#endregion

		#region fusion.dll

		[DllImport("fusion.dll")]
		private static extern int CreateAssemblyCache(out IAssemblyCache cache, int reserved);

		[DllImport("fusion.dll", CharSet = CharSet.Unicode)]
		private static extern int CreateAssemblyNameObject(out IntPtr name, string assemblyName, int flags, IntPtr reserved);

		[DllImport("fusion.dll")]
		private static extern int CreateInstallReferenceEnum(out IInstallReferenceEnum references, IntPtr name, int flags, IntPtr reserved);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct FUSION_INSTALL_REFERENCE
		{
			public int cbSize;
			public int dwFlags;
			public Guid guidScheme;
			public string szIdentifier;
			public string szNonCannonicalData;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct ASSEMBLY_INFO
		{
			public int cbAssemblyInfo;
			public int dwAssemblyFlags;
			public long uliAssemblySizeInKB;
			public IntPtr pszCurrentAssemblyPathBuf;
			public int cchBuf;
		}

		[ComImport, Guid("E707DCDE-D1CD-11D2-BAB9-00C04F8ECEAE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IAssemblyCache
		{
			[PreserveSig]
			int UninstallAssembly(int flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, ref FUSION_INSTALL_REFERENCE reference, out int disposition);

			[PreserveSig]
			int QueryAssemblyInfo(int flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, ref ASSEMBLY_INFO assemblyInfo);

			// Not called: declared to hold their vtable slots before InstallAssembly.
			[PreserveSig]
			int CreateAssemblyCacheItem(int flags, IntPtr reserved, out IntPtr assemblyItem, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName);

			[PreserveSig]
			int CreateAssemblyScavenger(out IntPtr assemblyScavenger);

			[PreserveSig]
			int InstallAssembly(int flags, [MarshalAs(UnmanagedType.LPWStr)] string manifestFilePath, ref FUSION_INSTALL_REFERENCE reference);
		}

		[ComImport, Guid("56B1A988-7C0C-4AA2-8639-C3EB5A90226F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IInstallReferenceEnum
		{
			[PreserveSig]
			int GetNextInstallReferenceItem(out IntPtr item, int flags, IntPtr reserved);
		}

		#endregion
	}
}
