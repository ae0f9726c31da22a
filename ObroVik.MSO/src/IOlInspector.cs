using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// The library's view of an Outlook inspector (Outlook's _Inspector interface): the command
	/// bars of the inspector window and the item it shows.
	/// </summary>
	[Guid("00063005-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOlInspector
	{
		/// <summary>
		/// The command bars of the inspector window.
		/// </summary>
		object CommandBars { get; }

		/// <summary>
		/// The item shown in the inspector.
		/// </summary>
		object CurrentItem { get; }
	}
}
