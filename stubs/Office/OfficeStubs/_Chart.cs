// Stand-in for the Office host: Microsoft.Office.Interop.Excel._Chart of the Excel interop assembly,
// the interface by which an Excel chart is told from a sheet.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// An Excel chart (a chart sheet or an embedded chart). No member is used: an add-in only asks
	/// (QueryInterface) whether an object has this interface, which a managed object implementing it
	/// answers under Mono too.
	/// </summary>
	[Guid("000208D6-0000-0000-C000-000000000046")]
	public interface _Chart
	{
	}
}
