using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Excel's AppEvents event interface, on which ExcelApplicationEvents_SinkHelper receives the
	/// events of the Excel Application object. The sink advises on the connection point of this IID
	/// and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00024413-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExcelApplicationEvents
	{
		void NewWorkbook(object workbook);
		void SheetSelectionChange(object sheet, object range);
		void SheetBeforeDoubleClick(object sheet, object range, ref bool cancel);
		void SheetBeforeRightClick(object sheet, object range, ref bool cancel);
		void SheetActivate(object sheet);
		void SheetDeactivate(object sheet);
		void SheetCalculate(object sheet);
		void SheetChange(object sheet, object range);
		void WorkbookOpen(object workbook);
		void WorkbookActivate(object workbook);
		void WorkbookDeactivate(object workbook);
		void WorkbookBeforeClose(object workbook, ref bool cancel);
		void WorkbookBeforeSave(object workbook, bool saveAsUI, ref bool cancel);
		void WorkbookBeforePrint(object workbook, ref bool cancel);
		void WorkbookNewSheet(object workbook, object sheet);
		void WorkbookAddinInstall(object workbook);
		void WorkbookAddinUninstall(object workbook);
		void WindowResize(object workbook, object window);
		void WindowActivate(object workbook, object window);
		void WindowDeactivate(object workbook, object window);
		void SheetFollowHyperlink(object sheet, object hyperlink);
		void SheetPivotTableUpdate(object sheet, object target);
		void WorkbookPivotTableCloseConnection(object workbook, object target);
		void WorkbookPivotTableOpenConnection(object workbook, object target);
	}
}
