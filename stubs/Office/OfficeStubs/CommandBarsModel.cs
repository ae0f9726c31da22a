// Stand-in for the Office host: the in-memory command bars of an Office application
// (Microsoft.Office.Core.CommandBars), with the events of _CommandBarsEvents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// The command bars of a stand-in host: bars found by name or 1-based position, added and deleted,
	/// and searched for controls. Records the built-in actions the host ran. The connection-point
	/// container of the command bars events (_CommandBarsEvents: OnUpdate, raised when the bars change).
	/// </summary>
	public class CommandBarsModel : ConnectionPointContainer, CommandBars
	{
		#region Fields

		private readonly List<CommandBarModel> bars = new List<CommandBarModel>();
		private readonly List<int> builtInActions = new List<int>();

		#endregion

		#region Constructors

		/// <summary>
		/// Creates an empty set of command bars; a host fills in its built-in bars with AddBuiltIn.
		/// </summary>
		public CommandBarsModel()
			: base("000C0352-0000-0000-C000-000000000046")
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Ids of the built-in controls whose host action ran (Execute not cancelled), in order.
		/// </summary>
		public IList<int> BuiltInActions
		{
			get { return builtInActions.AsReadOnly(); }
		}

		/// <summary>The bar of the given name (case-insensitive) or 1-based position; ArgumentException (E_INVALIDARG) when none.</summary>
		public CommandBar this[object Index]
		{
			get
			{
				if (Index is string)
				{
					foreach (CommandBarModel bar in bars)
						if (string.Equals(bar.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
							return bar;
				}
				else
				{
					int i = Convert.ToInt32(Index);
					if (i >= 1 && i <= bars.Count)
						return bars[i - 1];
				}
				throw new ArgumentException("Invalid index: " + Index + ".");
			}
		}

		/// <summary>Number of bars.</summary>
		public int Count
		{
			get { return bars.Count; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a custom bar at the end. Name defaults to "Custom N", Position to msoBarFloating; a
		/// true MenuBar makes it a menu bar. A name already in use gets ArgumentException.
		/// </summary>
		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			string name = Omitted(Name) ? "Custom " + (bars.Count + 1) : (string)Name;
			foreach (CommandBarModel bar in bars)
				if (string.Equals(bar.Name, name, StringComparison.OrdinalIgnoreCase))
					throw new ArgumentException("A command bar named \"" + name + "\" exists already.");
			MsoBarPosition position = Omitted(Position) ? MsoBarPosition.msoBarFloating : (MsoBarPosition)Convert.ToInt32(Position);
			if (!Omitted(MenuBar) && Convert.ToBoolean(MenuBar))
				position = MsoBarPosition.msoBarMenuBar;
			CommandBarModel added = new CommandBarModel(this, name, position, false, !Omitted(Temporary) && Convert.ToBoolean(Temporary));
			bars.Add(added);
			return added;
		}

		/// <summary>
		/// Adds a built-in bar of the host (BuiltIn true, not temporary); its built-in controls are
		/// added with CommandBarControlsModel.AddBuiltIn.
		/// </summary>
		public CommandBarModel AddBuiltIn(string name, MsoBarPosition position)
		{
			CommandBarModel added = new CommandBarModel(this, name, position, true, false);
			bars.Add(added);
			return added;
		}

		/// <summary>
		/// Finds the first control on any bar, popups included, of the given type, id and tag (only
		/// visible ones when Visible is true); omitted criteria match anything. Null when none.
		/// </summary>
		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible)
		{
			foreach (CommandBarModel bar in bars)
			{
				CommandBarControl found = bar.FindControl(Type, Id, Tag, Visible, true);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Enumerates the bars.</summary>
		public IEnumerator GetEnumerator()
		{
			return new List<CommandBarModel>(bars).GetEnumerator();
		}

		/// <summary>Removes a deleted bar.</summary>
		internal void Remove(CommandBarModel bar)
		{
			bars.Remove(bar);
		}

		/// <summary>Records that the host's action of the built-in control of this Id ran.</summary>
		internal void RunBuiltInAction(int id)
		{
			builtInActions.Add(id);
		}

		/// <summary>True for an omitted optional argument (Missing.Value or null).</summary>
		internal static bool Omitted(object argument)
		{
			return argument == null || argument is Missing;
		}

		#endregion
	}
}
