using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Excel's ChartEvents event interface, on which OBDELIXXlChartEvents_SinkHelper receives the
	/// events of one chart. The sink advises on the connection point of this IID and implements
	/// each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("0002440F-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExcelChartEvents
	{
		void Activate();
		void Deactivate();
		void Resize();
		void MouseDown(int button, int shift, int x, int y);
		void MouseUp(int button, int shift, int x, int y);
		void MouseMove(int button, int shift, int x, int y);
		void BeforeRightClick(ref bool cancel);
		void DragPlot();
		void DragOver();
		void BeforeDoubleClick(int elementID, int arg1, int arg2, ref bool cancel);
		void Select(int elementID, int arg1, int arg2);
		void SeriesChange(int seriesIndex, int pointIndex);
		void Calculate();
	}
}
