// Stand-in for the Office host: Microsoft.Office.Core.CommandBarControls of office.dll.
using System.Collections;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The controls of a command bar.
	/// </summary>
	public interface CommandBarControls : IEnumerable
	{
		/// <summary>Number of controls.</summary>
		int Count { get; }

		/// <summary>The control at the given 1-based position, or of the given caption.</summary>
		CommandBarControl this[object Index] { get; }

		/// <summary>Adds a control of the given type (or the built-in control of the given Id) before the 1-based position Before, or at the end.</summary>
		CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary);
	}
}
