// Stand-in for the Office host: Microsoft.Office.Interop.Outlook.MAPIFolder of the Outlook interop assembly,
// the interface (IID 00063006) by which an Outlook folder answers QueryInterface.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>
	/// An Outlook folder. Add-ins tell a folder from the other Outlook objects (the namespace above the
	/// top folders, for one) by asking for this interface with Marshal.QueryInterface; under Mono a
	/// managed object answers that query exactly when it implements an interface of this IID.
	/// </summary>
	[Guid("00063006-0000-0000-C000-000000000046")]
	public interface MAPIFolder
	{
		/// <summary>Name of the folder.</summary>
		string Name { get; }

		/// <summary>The folder above, or the namespace for a top folder.</summary>
		object Parent { get; }

		/// <summary>Kind of the items the folder holds (OlItemType: 0 mail, 1 appointment, 2 contact, ...).</summary>
		int DefaultItemType { get; }
	}
}
