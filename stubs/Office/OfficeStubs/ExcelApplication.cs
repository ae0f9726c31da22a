// Stand-in for the Office host: the Excel application object, with its workbooks and the source of
// Excel's application events.
using System.Collections.Generic;

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Excel: reports the Name "Microsoft Excel", answers by name (Type.InvokeMember) what
	/// add-ins ask of Excel, and is the connection-point container of Excel's application events
	/// (AppEvents, IID 00024413); Raise calls them on the advised sinks. Starts as the user starts
	/// Excel: with one workbook, "Book1", active in its window.
	/// </summary>
	public class ExcelApplication : OfficeApplication
	{
		#region Fields

		private readonly List<ExcelWorkbook> workbooks = new List<ExcelWorkbook>();

		#endregion

		#region Constructors

		/// <summary>Starts the stand-in Excel with the workbook "Book1".</summary>
		public ExcelApplication()
			: base("Microsoft Excel", "00024413-0000-0000-C000-000000000046")
		{
			workbooks.Add(new ExcelWorkbook("Book1"));
		}

		#endregion

		#region Properties

		/// <summary>The open workbooks.</summary>
		public IList<ExcelWorkbook> Workbooks
		{
			get { return workbooks.AsReadOnly(); }
		}

		/// <summary>The active workbook.</summary>
		public ExcelWorkbook ActiveWorkbook
		{
			get { return workbooks[0]; }
		}

		/// <summary>The active window: the active workbook's.</summary>
		public ExcelWindow ActiveWindow
		{
			get { return ActiveWorkbook.Window; }
		}

		#endregion
	}
}
