// Stand-in for the Office host: Microsoft.Office.Interop.Excel._Worksheet of the Excel interop
// assembly, the interface by which an Excel sheet is told from a chart.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// An Excel worksheet. No member is used: an add-in only asks (QueryInterface) whether an object
	/// has this interface, which a managed object implementing it answers under Mono too.
	/// </summary>
	[Guid("000208D8-0000-0000-C000-000000000046")]
	public interface _Worksheet
	{
	}
}
