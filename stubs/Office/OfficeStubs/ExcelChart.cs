// Stand-in for the Office host: an Excel chart sheet (Chart), the source of the chart's own events.
using Excel = Microsoft.Office.Interop.Excel;

namespace OfficeStubs
{
	/// <summary>
	/// A chart sheet of a stand-in Excel workbook: has the interface _Chart (so QueryInterface for its
	/// IID 000208D6 succeeds, and for _Worksheet's fails) and is the connection-point container of the
	/// chart's events (ChartEvents, IID 0002440F); Raise calls them on the advised sinks.
	/// </summary>
	public class ExcelChart : ConnectionPointContainer, Excel._Chart
	{
		#region Fields

		private readonly string name;

		#endregion

		#region Constructors

		internal ExcelChart(string name)
			: base("0002440F-0000-0000-C000-000000000046")
		{
			this.name = name;
		}

		#endregion

		#region Properties

		/// <summary>Name of the chart sheet ("Chart1", ...).</summary>
		public string Name
		{
			get { return name; }
		}

		#endregion
	}
}
