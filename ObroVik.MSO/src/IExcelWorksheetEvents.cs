using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Excel's DocEvents event interface, on which OBDELIXXlWorksheetEvents_SinkHelper receives the
	/// events of one worksheet. The sink advises on the connection point of this IID and implements
	/// each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("00024411-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IExcelWorksheetEvents
	{
		void SelectionChange(object target);
		void BeforeDoubleClick(object target, ref bool cancel);
		void BeforeRightClick(object target, ref bool cancel);
		void Activate();
		void Deactivate();
		void Calculate();
		void Change(object target);
		void FollowHyperlink(object target);
		void PivotTableUpdate(object target);
	}
}
