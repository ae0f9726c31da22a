// Stand-in for the Office host: an in-memory command bar button (Microsoft.Office.Core.CommandBarButton).
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// A button of a stand-in command bar. Execute raises Click and then, for a built-in button whose
	/// Click handlers did not set CancelDefault, runs the host's own action (recorded in
	/// CommandBarsModel.BuiltInActions).
	/// </summary>
	public class CommandBarButtonModel : CommandBarControlModel, CommandBarButton
	{
		#region Fields

		private MsoButtonStyle style = MsoButtonStyle.msoButtonAutomatic;
		private object picture;

		#endregion

		#region Constructors

		internal CommandBarButtonModel(CommandBarModel parent, int id, string caption, bool temporary)
			: base(parent, MsoControlType.msoControlButton, id, caption, temporary)
		{
		}

		#endregion

		#region Properties

		/// <summary>How the button shows itself.</summary>
		public MsoButtonStyle Style
		{
			get { Alive(); return style; }
			set { Alive(); style = value; }
		}

		/// <summary>
		/// The button's image. Office takes an IPictureDisp here, which cannot be made under Mono:
		/// the stand-in keeps the System.Drawing.Image it is handed.
		/// </summary>
		public object Picture
		{
			get { Alive(); return picture; }
			set { Alive(); picture = value; }
		}

		#endregion

		#region Events

		/// <summary>Raised by Execute.</summary>
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		/// <summary>
		/// Clicks the button: raises Click, then runs a built-in button's own action unless a handler
		/// set CancelDefault.
		/// </summary>
		public override void Execute()
		{
			Alive();
			CommandBarsModel owner = Owner;
			bool cancelDefault = false;
			if (Click != null)
				Click(this, ref cancelDefault);
			if (!cancelDefault)
				RunBuiltInAction(owner);
		}

		#endregion
	}
}
