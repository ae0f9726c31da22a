// Stand-in for the Office host: an in-memory edit box, drop-down list or combo box of a command bar
// (Microsoft.Office.Core.CommandBarComboBox).
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// An edit box, drop-down list or combo box of a stand-in command bar. Setting Text to another
	/// value (or Execute) raises Change, as the user's input does.
	/// </summary>
	public class CommandBarComboBoxModel : CommandBarControlModel, CommandBarComboBox
	{
		#region Fields

		private readonly List<string> items = new List<string>();
		private string text = "";

		#endregion

		#region Constructors

		internal CommandBarComboBoxModel(CommandBarModel parent, MsoControlType type, int id, string caption, bool temporary)
			: base(parent, type, id, caption, temporary)
		{
		}

		#endregion

		#region Properties

		/// <summary>The text in the box; setting another value raises Change.</summary>
		public string Text
		{
			get { Alive(); return text; }
			set
			{
				Alive();
				if (text == value)
					return;
				text = value;
				Execute();
			}
		}

		/// <summary>Number of list items.</summary>
		public int ListCount
		{
			get { Alive(); return items.Count; }
		}

		/// <summary>The list items, in order.</summary>
		public IList<string> Items
		{
			get { Alive(); return items.AsReadOnly(); }
		}

		#endregion

		#region Methods

		/// <summary>Adds a list item at the 1-based position Index, or at the end when omitted.</summary>
		public void AddItem(string Text, object Index)
		{
			Alive();
			if (CommandBarsModel.Omitted(Index))
				items.Add(Text);
			else
				items.Insert(System.Convert.ToInt32(Index) - 1, Text);
		}

		/// <summary>Removes all list items.</summary>
		public void Clear()
		{
			Alive();
			items.Clear();
		}

		#endregion

		#region Events

		/// <summary>Raised when the text changes.</summary>
		public event _CommandBarComboBoxEvents_ChangeEventHandler Change;

		/// <summary>Raises Change, as the user's entry in the box does.</summary>
		public override void Execute()
		{
			Alive();
			if (Change != null)
				Change(this);
		}

		#endregion
	}
}
