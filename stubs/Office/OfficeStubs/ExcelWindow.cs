// Stand-in for the Office host: an Excel window (Window), showing a workbook.

namespace OfficeStubs
{
	/// <summary>
	/// The window of a stand-in Excel workbook.
	/// </summary>
	public class ExcelWindow
	{
		#region Fields

		private readonly string caption;

		#endregion

		#region Constructors

		internal ExcelWindow(string caption)
		{
			this.caption = caption;
		}

		#endregion

		#region Properties

		/// <summary>Caption of the window: the workbook's name.</summary>
		public string Caption
		{
			get { return caption; }
		}

		#endregion
	}
}
