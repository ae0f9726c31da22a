// Stand-in for the Office host: an in-memory command bar (Microsoft.Office.Core.CommandBar).
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// A toolbar, menu bar or popup bar of a stand-in host. Once deleted, every member throws
	/// COMException (E_FAIL), as a released Office bar does.
	/// </summary>
	public class CommandBarModel : CommandBar
	{
		#region Fields

		/// <summary>E_FAIL, what Office answers for a bar or control that no longer exists.</summary>
		internal const int E_FAIL = unchecked((int)0x80004005);

		private readonly CommandBarsModel owner;
		private readonly CommandBarControlsModel controls;
		private readonly bool builtIn;
		private readonly bool temporary;
		private string name;
		private string nameLocal;
		private bool visible;
		private bool enabled = true;
		private MsoBarPosition position;
		private int left;
		private int top;
		private int rowIndex;
		private bool deleted;

		#endregion

		#region Constructors

		internal CommandBarModel(CommandBarsModel owner, string name, MsoBarPosition position, bool builtIn, bool temporary)
		{
			this.owner = owner;
			this.name = name;
			this.nameLocal = name;
			this.position = position;
			this.builtIn = builtIn;
			this.temporary = temporary;
			// Built-in bars are shown; a new custom bar stays hidden until made visible.
			this.visible = builtIn;
			this.controls = new CommandBarControlsModel(this);
		}

		#endregion

		#region Properties

		/// <summary>Name of the bar.</summary>
		public string Name
		{
			get { Alive(); return name; }
			set { Alive(); name = value; }
		}

		/// <summary>Localized name of the bar.</summary>
		public string NameLocal
		{
			get { Alive(); return nameLocal; }
			set { Alive(); nameLocal = value; }
		}

		/// <summary>The bar's controls.</summary>
		public CommandBarControls Controls
		{
			get { Alive(); return controls; }
		}

		/// <summary>True for a bar of the host's own.</summary>
		public bool BuiltIn
		{
			get { Alive(); return builtIn; }
		}

		/// <summary>True when the bar was added as temporary.</summary>
		public bool Temporary
		{
			get { Alive(); return temporary; }
		}

		/// <summary>Whether the bar is shown.</summary>
		public bool Visible
		{
			get { Alive(); return visible; }
			set { Alive(); visible = value; }
		}

		/// <summary>Whether the bar is enabled.</summary>
		public bool Enabled
		{
			get { Alive(); return enabled; }
			set { Alive(); enabled = value; }
		}

		/// <summary>Docking position of the bar.</summary>
		public MsoBarPosition Position
		{
			get { Alive(); return position; }
			set { Alive(); position = value; }
		}

		/// <summary>Left edge of the bar.</summary>
		public int Left
		{
			get { Alive(); return left; }
			set { Alive(); left = value; }
		}

		/// <summary>Top edge of the bar.</summary>
		public int Top
		{
			get { Alive(); return top; }
			set { Alive(); top = value; }
		}

		/// <summary>Docking row of the bar.</summary>
		public int RowIndex
		{
			get { Alive(); return rowIndex; }
			set { Alive(); rowIndex = value; }
		}

		/// <summary>The command bars the bar belongs to (a popup's bar too).</summary>
		internal CommandBarsModel Owner
		{
			get { return owner; }
		}

		/// <summary>The controls, without the deletion check.</summary>
		internal CommandBarControlsModel ControlsModel
		{
			get { return controls; }
		}

		#endregion

		#region Methods

		/// <summary>Removes the bar, with its controls, from the host.</summary>
		public void Delete()
		{
			Alive();
			owner.Remove(this);
			MarkDeleted();
		}

		/// <summary>
		/// Finds the first control on this bar (and in its popups when Recursive is true) of the given
		/// type, id and tag (only visible ones when Visible is true); omitted criteria match anything.
		/// Null when none.
		/// </summary>
		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
		{
			Alive();
			bool recursive = !CommandBarsModel.Omitted(Recursive) && Convert.ToBoolean(Recursive);
			foreach (CommandBarControlModel control in controls)
			{
				if ((CommandBarsModel.Omitted(Type) || (int)control.Type == Convert.ToInt32(Type))
					&& (CommandBarsModel.Omitted(Id) || control.Id == Convert.ToInt32(Id))
					&& (CommandBarsModel.Omitted(Tag) || control.Tag == (string)Tag)
					&& (CommandBarsModel.Omitted(Visible) || !Convert.ToBoolean(Visible) || control.Visible))
					return control;
				CommandBarPopupModel popup = control as CommandBarPopupModel;
				if (recursive && popup != null)
				{
					CommandBarControl found = popup.CommandBar.FindControl(Type, Id, Tag, Visible, Recursive);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		/// <summary>Marks the bar and its controls deleted.</summary>
		internal void MarkDeleted()
		{
			deleted = true;
			foreach (CommandBarControlModel control in controls)
				control.MarkDeleted();
		}

		/// <summary>Throws COMException (E_FAIL) once the bar is deleted.</summary>
		private void Alive()
		{
			if (deleted)
				throw new COMException("The command bar has been deleted.", E_FAIL);
		}

		#endregion
	}
}
