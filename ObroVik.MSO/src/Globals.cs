using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Helpers shared by the whole library: string matching and the release of COM objects.
	/// </summary>
	public static class Globals
	{
		/// <summary>
		/// Set when the user cancels the installation while a host application is running, so that
		/// the installer stops instead of asking whether to go on.
		/// </summary>
		public static bool AddinInstallationCanceled = false;

		/// <summary>
		/// Compares two strings without regard to case, in the invariant culture. Two nulls are
		/// equal; a null never equals a string.
		/// </summary>
		public static bool CompareOBDELIXStrings(string a, string b)
		{
			return string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Returns the position of value in source, found without regard to case, or -1 when source
		/// does not contain it.
		/// </summary>
		public static int IndexOfOBDELIXString(string source, string value)
		{
			return source.IndexOf(value, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Releases a reference to a COM object. Host objects are handed around as plain objects,
		/// so a null or an object that is not a COM object is left alone.
		/// </summary>
		public static void ReleaseComObject(object o)
		{
			if (o != null && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}
	}
}
