// Stand-in for the Office host: an Excel worksheet (Worksheet), the source of the sheet's own events.
using Excel = Microsoft.Office.Interop.Excel;

namespace OfficeStubs
{
	/// <summary>
	/// A worksheet of a stand-in Excel workbook: has the interface _Worksheet (so QueryInterface for
	/// its IID 000208D8 succeeds) and is the connection-point container of the sheet's events
	/// (DocEvents, IID 00024411); Raise calls them on the advised sinks.
	/// </summary>
	public class ExcelWorksheet : ConnectionPointContainer, Excel._Worksheet
	{
		#region Fields

		private readonly string name;

		#endregion

		#region Constructors

		internal ExcelWorksheet(string name)
			: base("00024411-0000-0000-C000-000000000046")
		{
			this.name = name;
		}

		#endregion

		#region Properties

		/// <summary>Name of the sheet ("Sheet1", ...).</summary>
		public string Name
		{
			get { return name; }
		}

		#endregion
	}
}
