// Stand-in for the Office host: Microsoft.Office.Core._CommandBars of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The host's collection of command bars.
	/// </summary>
	public interface _CommandBars
	{
		/// <summary>The bar of the given name, or at the given 1-based position.</summary>
		CommandBar this[object Index] { get; }

		/// <summary>Number of bars.</summary>
		int Count { get; }

		/// <summary>Adds a bar; omitted arguments are Missing.Value or null.</summary>
		CommandBar Add(object Name, object Position, object MenuBar, object Temporary);

		/// <summary>Finds the first control on any bar with the given type, id and tag; null when none.</summary>
		CommandBarControl FindControl(object Type, object Id, object Tag, object Visible);
	}
}
