// Stand-in for the Office host: the in-memory controls of a command bar
// (Microsoft.Office.Core.CommandBarControls).
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// The controls of a stand-in command bar, in order; a control's Index is its 1-based place here.
	/// </summary>
	public class CommandBarControlsModel : CommandBarControls
	{
		#region Fields

		private readonly CommandBarModel bar;
		private readonly List<CommandBarControlModel> controls = new List<CommandBarControlModel>();

		#endregion

		#region Constructors

		internal CommandBarControlsModel(CommandBarModel bar)
		{
			this.bar = bar;
		}

		#endregion

		#region Properties

		/// <summary>Number of controls.</summary>
		public int Count
		{
			get { return controls.Count; }
		}

		/// <summary>
		/// The control at the given 1-based position, or of the given caption (case and '&amp;'
		/// ignored); ArgumentException (E_INVALIDARG) when none.
		/// </summary>
		public CommandBarControl this[object Index]
		{
			get
			{
				if (Index is string)
				{
					foreach (CommandBarControlModel control in controls)
						if (string.Equals(control.Caption.Replace("&", ""), ((string)Index).Replace("&", ""), StringComparison.OrdinalIgnoreCase))
							return control;
				}
				else
				{
					int i = Convert.ToInt32(Index);
					if (i >= 1 && i <= controls.Count)
						return controls[i - 1];
				}
				throw new ArgumentException("Invalid index: " + Index + ".");
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a control before the 1-based position Before (at the end when omitted). Id omitted or
		/// 1 makes a custom control of the given Type (default button); Id above 1 makes a copy of the
		/// host's built-in control of that Id (its type when Type is omitted, and its caption).
		/// </summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			int id = CommandBarsModel.Omitted(Id) ? 1 : Convert.ToInt32(Id);
			CommandBarControlModel original = id > 1 ? bar.Owner.FindControl(System.Type.Missing, id, System.Type.Missing, System.Type.Missing) as CommandBarControlModel : null;
			MsoControlType type = !CommandBarsModel.Omitted(Type) ? (MsoControlType)Convert.ToInt32(Type)
				: original != null ? original.Type : MsoControlType.msoControlButton;
			int before = CommandBarsModel.Omitted(Before) ? controls.Count + 1 : Convert.ToInt32(Before);
			if (before < 1 || before > controls.Count + 1)
				throw new ArgumentException("Invalid position: " + before + ".");
			CommandBarControlModel control = Create(type, id, original != null ? original.DefaultCaption : "",
				!CommandBarsModel.Omitted(Temporary) && Convert.ToBoolean(Temporary));
			if (!CommandBarsModel.Omitted(Parameter))
				control.Parameter = Convert.ToString(Parameter);
			controls.Insert(before - 1, control);
			return control;
		}

		/// <summary>Adds a built-in control of the host at the end.</summary>
		public CommandBarControlModel AddBuiltIn(MsoControlType type, int id, string caption)
		{
			CommandBarControlModel control = Create(type, id, caption, false);
			controls.Add(control);
			return control;
		}

		/// <summary>Enumerates the controls.</summary>
		public IEnumerator GetEnumerator()
		{
			return new List<CommandBarControlModel>(controls).GetEnumerator();
		}

		/// <summary>1-based position of the control.</summary>
		internal int IndexOf(CommandBarControlModel control)
		{
			return controls.IndexOf(control) + 1;
		}

		/// <summary>Removes a deleted control.</summary>
		internal void Remove(CommandBarControlModel control)
		{
			controls.Remove(control);
		}

		/// <summary>Makes the control object of the given type.</summary>
		private CommandBarControlModel Create(MsoControlType type, int id, string caption, bool temporary)
		{
			switch (type)
			{
				case MsoControlType.msoControlButton:
					return new CommandBarButtonModel(bar, id, caption, temporary);
				case MsoControlType.msoControlEdit:
				case MsoControlType.msoControlDropdown:
				case MsoControlType.msoControlComboBox:
					return new CommandBarComboBoxModel(bar, type, id, caption, temporary);
				case MsoControlType.msoControlPopup:
					return new CommandBarPopupModel(bar, id, caption, temporary);
				default:
					return new CommandBarControlModel(bar, type, id, caption, temporary);
			}
		}

		#endregion
	}
}
