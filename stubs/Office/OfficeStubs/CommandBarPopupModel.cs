// Stand-in for the Office host: an in-memory popup control of a command bar
// (Microsoft.Office.Core.CommandBarPopup).
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// A popup (submenu) of a stand-in command bar; its controls live on its own bar (position
	/// msoBarPopup), which is not in the CommandBars list.
	/// </summary>
	public class CommandBarPopupModel : CommandBarControlModel, CommandBarPopup
	{
		#region Fields

		private readonly CommandBarModel bar;

		#endregion

		#region Constructors

		internal CommandBarPopupModel(CommandBarModel parent, int id, string caption, bool temporary)
			: base(parent, MsoControlType.msoControlPopup, id, caption, temporary)
		{
			bar = new CommandBarModel(parent.Owner, caption, MsoBarPosition.msoBarPopup, id > 1, temporary);
		}

		#endregion

		#region Properties

		/// <summary>The popup's bar.</summary>
		public CommandBar CommandBar
		{
			get { Alive(); return bar; }
		}

		/// <summary>The controls of the popup's bar.</summary>
		public CommandBarControls Controls
		{
			get { Alive(); return bar.ControlsModel; }
		}

		#endregion

		#region Methods

		/// <summary>Marks the popup, its bar and the bar's controls deleted.</summary>
		internal override void MarkDeleted()
		{
			base.MarkDeleted();
			bar.MarkDeleted();
		}

		#endregion
	}
}
