// Stand-in for the Office host: an in-memory command bar control (Microsoft.Office.Core.CommandBarControl).
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// A control of a stand-in command bar; base of the button, combo box and popup models, and itself
	/// the model of a msoControlCustom control. Once deleted, every member throws COMException
	/// (E_FAIL), as a released Office control does.
	/// </summary>
	public class CommandBarControlModel : CommandBarControl
	{
		#region Fields

		private CommandBarModel parent;
		private readonly MsoControlType type;
		private readonly int id;
		private readonly string defaultCaption;
		private readonly bool temporary;
		private string tag = "";
		private string onAction = "";
		private string caption;
		private string descriptionText = "";
		private string parameter = "";
		private bool visible = true;
		private bool enabled = true;
		private bool beginGroup;

		#endregion

		#region Constructors

		internal CommandBarControlModel(CommandBarModel parent, MsoControlType type, int id, string caption, bool temporary)
		{
			this.parent = parent;
			this.type = type;
			this.id = id;
			this.caption = caption;
			this.defaultCaption = caption;
			this.temporary = temporary;
		}

		#endregion

		#region Properties

		/// <summary>Id: 1 for a custom control, the host's command id for a built-in one.</summary>
		public int Id
		{
			get { Alive(); return id; }
		}

		/// <summary>1-based position on the bar.</summary>
		public int Index
		{
			get { Alive(); return parent.ControlsModel.IndexOf(this); }
		}

		/// <summary>The bar that holds the control.</summary>
		public CommandBar Parent
		{
			get { Alive(); return parent; }
		}

		/// <summary>Kind of the control.</summary>
		public MsoControlType Type
		{
			get { Alive(); return type; }
		}

		/// <summary>True when the control was added as temporary.</summary>
		public bool Temporary
		{
			get { Alive(); return temporary; }
		}

		/// <summary>Free text by which the control can be found.</summary>
		public string Tag
		{
			get { Alive(); return tag; }
			set { Alive(); tag = value; }
		}

		/// <summary>Name of a macro (or "!&lt;ProgID&gt;" of an add-in) run on click; the stand-in only keeps it.</summary>
		public string OnAction
		{
			get { Alive(); return onAction; }
			set { Alive(); onAction = value; }
		}

		/// <summary>Caption of the control.</summary>
		public string Caption
		{
			get { Alive(); return caption; }
			set { Alive(); caption = value; }
		}

		/// <summary>Description shown in the status bar.</summary>
		public string DescriptionText
		{
			get { Alive(); return descriptionText; }
			set { Alive(); descriptionText = value; }
		}

		/// <summary>Free text kept with the control.</summary>
		public string Parameter
		{
			get { Alive(); return parameter; }
			set { Alive(); parameter = value; }
		}

		/// <summary>Whether the control is shown.</summary>
		public bool Visible
		{
			get { Alive(); return visible; }
			set { Alive(); visible = value; }
		}

		/// <summary>Whether the control is enabled.</summary>
		public bool Enabled
		{
			get { Alive(); return enabled; }
			set { Alive(); enabled = value; }
		}

		/// <summary>Whether a separator precedes the control.</summary>
		public bool BeginGroup
		{
			get { Alive(); return beginGroup; }
			set { Alive(); beginGroup = value; }
		}

		/// <summary>Caption the control was made with (a built-in control's own caption).</summary>
		internal string DefaultCaption
		{
			get { return defaultCaption; }
		}

		/// <summary>The command bars of the host that holds the control.</summary>
		protected CommandBarsModel Owner
		{
			get { return parent.Owner; }
		}

		#endregion

		#region Methods

		/// <summary>Removes the control from its bar.</summary>
		public void Delete(object Temporary)
		{
			Alive();
			parent.ControlsModel.Remove(this);
			MarkDeleted();
		}

		/// <summary>Restores a built-in control's own caption and action; a custom control is left as it is.</summary>
		public void Reset()
		{
			Alive();
			if (id > 1)
			{
				caption = defaultCaption;
				onAction = "";
			}
		}

		/// <summary>Runs the control as a click of the user would; a plain control does nothing.</summary>
		public virtual void Execute()
		{
			Alive();
		}

		/// <summary>Marks the control deleted.</summary>
		internal virtual void MarkDeleted()
		{
			parent = null;
		}

		/// <summary>Throws COMException (E_FAIL) once the control is deleted.</summary>
		protected void Alive()
		{
			if (parent == null)
				throw new COMException("The command bar control has been deleted.", CommandBarModel.E_FAIL);
		}

		/// <summary>Records the host's action of a built-in control (Id above 1) as run.</summary>
		protected void RunBuiltInAction(CommandBarsModel owner)
		{
			if (id > 1)
				owner.RunBuiltInAction(id);
		}

		#endregion
	}
}
