// Stand-in for the Office host: Microsoft.Office.Core.CommandBarControl of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// A control on a command bar.
	/// </summary>
	public interface CommandBarControl
	{
		/// <summary>Id of the control: 1 for a custom control, the host's command id for a built-in one.</summary>
		int Id { get; }

		/// <summary>1-based position of the control on its bar.</summary>
		int Index { get; }

		/// <summary>The bar that holds the control.</summary>
		CommandBar Parent { get; }

		/// <summary>Kind of the control.</summary>
		MsoControlType Type { get; }

		/// <summary>Free text by which the control can be found.</summary>
		string Tag { get; set; }

		/// <summary>Name of a macro run on click.</summary>
		string OnAction { get; set; }

		/// <summary>Caption of the control.</summary>
		string Caption { get; set; }

		/// <summary>Description shown in the status bar.</summary>
		string DescriptionText { get; set; }

		/// <summary>Free text kept with the control.</summary>
		string Parameter { get; set; }

		/// <summary>Whether the control is shown.</summary>
		bool Visible { get; set; }

		/// <summary>Whether the control is enabled.</summary>
		bool Enabled { get; set; }

		/// <summary>Whether a separator precedes the control.</summary>
		bool BeginGroup { get; set; }

		/// <summary>Removes the control from its bar.</summary>
		void Delete(object Temporary);

		/// <summary>Restores the control's original state.</summary>
		void Reset();

		/// <summary>Runs the control as a click of the user would.</summary>
		void Execute();
	}
}
