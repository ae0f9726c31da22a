using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Project's application event interface, on which ProjectApplicationEvents_SinkHelper receives
	/// the events of the Project Application object. The sink advises on the connection point of
	/// this IID and implements each member, named after the host event it receives, explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("7B7597D0-0C9F-11D0-8C43-00A0C904DCD4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IProjectApplicationEvents
	{
		void NewProject(object Project);
		void ProjectBeforeTaskDelete(object Task, ref bool Cancel);
		void ProjectBeforeResourceDelete(object Resource, ref bool Cancel);
		void ProjectBeforeAssignmentDelete(object Assignment, ref bool Cancel);
		void ProjectBeforeTaskChange(object Task, object pjField, object NewVal, ref bool Cancel);
		void ProjectBeforeResourceChange(object Resource, object pjField, object NewVal, ref bool Cancel);
		void ProjectBeforeAssignmentChange(object Assignment, object pjAssignmentField, object NewVal, ref bool Cancel);
		void ProjectBeforeTaskNew(object Project, ref bool Cancel);
		void ProjectBeforeResourceNew(object Project, ref bool Cancel);
		void ProjectBeforeAssignmentNew(object Project, ref bool Cancel);
		void ProjectBeforeClose(object Project, ref bool Cancel);
		void ProjectBeforePrint(object Project, ref bool Cancel);
		void ProjectBeforeSave(object Project, bool SaveAsUI, ref bool Cancel);
		void ProjectCalculate(object Project);
	}
}
