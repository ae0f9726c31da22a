// Stand-in for the Office host: Microsoft.Office.Core.CommandBarComboBox of office.dll.

namespace Microsoft.Office.Core
{
	/// <summary>
	/// An edit box, drop-down list or combo box on a command bar.
	/// </summary>
	public interface CommandBarComboBox : CommandBarControl
	{
		/// <summary>The text in the box.</summary>
		string Text { get; set; }

		/// <summary>Adds a list item at the 1-based position Index, or at the end.</summary>
		void AddItem(string Text, object Index);

		/// <summary>Removes all list items.</summary>
		void Clear();

		/// <summary>Number of list items.</summary>
		int ListCount { get; }

		/// <summary>Raised when the text changes.</summary>
		event _CommandBarComboBoxEvents_ChangeEventHandler Change;
	}
}
