// Stand-in for the Office host: Microsoft.Office.Core.CommandBar of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// A toolbar, menu bar or popup bar of the host.
	/// </summary>
	public interface CommandBar
	{
		/// <summary>Name of the bar.</summary>
		string Name { get; set; }

		/// <summary>Localized name of the bar.</summary>
		string NameLocal { get; set; }

		/// <summary>The bar's controls.</summary>
		CommandBarControls Controls { get; }

		/// <summary>True for a bar of the host's own.</summary>
		bool BuiltIn { get; }

		/// <summary>Whether the bar is shown.</summary>
		bool Visible { get; set; }

		/// <summary>Whether the bar is enabled.</summary>
		bool Enabled { get; set; }

		/// <summary>Docking position of the bar.</summary>
		MsoBarPosition Position { get; set; }

		/// <summary>Left edge of the bar.</summary>
		int Left { get; set; }

		/// <summary>Top edge of the bar.</summary>
		int Top { get; set; }

		/// <summary>Docking row of the bar.</summary>
		int RowIndex { get; set; }

		/// <summary>Removes the bar from the host.</summary>
		void Delete();

		/// <summary>Finds the first control on this bar (and in its popups when Recursive) with the given type, id and tag; null when none.</summary>
		CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive);
	}
}
