// Stand-in for the Office host: an Excel workbook (Workbook), with its sheets and its window.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// A workbook of the stand-in Excel, holding a worksheet "Sheet1" and a chart sheet "Chart1", and
	/// shown in one window.
	/// </summary>
	public class ExcelWorkbook
	{
		#region Fields

		private readonly string name;
		private readonly ExcelWindow window;
		private readonly List<ExcelWorksheet> worksheets = new List<ExcelWorksheet>();
		private readonly List<ExcelChart> charts = new List<ExcelChart>();

		#endregion

		#region Constructors

		internal ExcelWorkbook(string name)
		{
			this.name = name;
			window = new ExcelWindow(name);
			worksheets.Add(new ExcelWorksheet("Sheet1"));
			charts.Add(new ExcelChart("Chart1"));
		}

		#endregion

		#region Properties

		/// <summary>Name of the workbook ("Book1", ...).</summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>The worksheets, in order.</summary>
		public IList<ExcelWorksheet> Worksheets
		{
			get { return worksheets.AsReadOnly(); }
		}

		/// <summary>The chart sheets, in order.</summary>
		public IList<ExcelChart> Charts
		{
			get { return charts.AsReadOnly(); }
		}

		/// <summary>The window that shows the workbook.</summary>
		internal ExcelWindow Window
		{
			get { return window; }
		}

		#endregion
	}
}
