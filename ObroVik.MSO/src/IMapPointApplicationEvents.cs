using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// MapPoint's application event interface, on which MapPointApplicationEvents_SinkHelper
	/// receives the events of the MapPoint Application object. The sink advises on the connection
	/// point of this IID and implements each member, named after the host event it receives,
	/// explicitly.
	/// </summary>
	[ComVisible(true)]
	[Guid("91848759-5033-4956-8E9C-B840F11C6045")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMapPointApplicationEvents
	{
		void New();
		void Open();
		void Quit();
		void BeforeSave(bool saveAsUI, ref bool cancel);
		void BeforeClose(ref bool cancel);
	}
}
