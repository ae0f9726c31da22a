using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarPopupControlCollection
	/// <summary>
	/// Represents the collection of the controls of a popup.
	/// </summary>
	[
	Editor(typeof(OBDELIXCommandBarPopupControlCollectionEditor), typeof(UITypeEditor)),
	ComVisible(false)
	]
	public sealed class OBDELIXCommandBarPopupControlCollection : OBDELIXBaseControlCollection
	{
		private OBDELIXCommandBarPopup owner = null;

		/// <summary>
		/// Creates the collection of the given popup's controls.
		/// </summary>
		/// <param name="popup">The popup that holds the controls.</param>
		public OBDELIXCommandBarPopupControlCollection(OBDELIXCommandBarPopup popup)
		{
			owner = popup;
		}

		/// <summary>
		/// The popup that holds the controls of this collection.
		/// </summary>
		public override object Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Adds a new control to the popup, in the host as well: a component already registered in
		/// the add-in under the tag is reused. The module puts it into the host popup (a control of
		/// that tag already there is taken over). Returns null when no host control could be put in.
		/// </summary>
		public override OBDELIXCommandBarControl Add(Type controlType, string controlTag, int id, int before, bool temporary)
		{
			if (!(owner.IsConnected && owner.AddinModule != null && owner.AddinModule.GetContainer() != null))
				throw new ApplicationException("The '" + owner.Caption + "' popup is not connected.");
			if (controlTag == string.Empty || controlTag == null)
				throw new ApplicationException("The 'ControlTag' field can not be empty.");
			if (id < 1)
				throw new ApplicationException("The 'Id' field can not be less than 1.");
			if (before < 0)
				throw new ApplicationException("The 'Before' field can not be less than 0.");
			OBDELIXCommandBarControl control = owner.AddinModule.GetControlTagList()[controlTag] as OBDELIXCommandBarControl;
			if (control == null)
				control = Activator.CreateInstance(controlType) as OBDELIXCommandBarControl;
			if (control == null)
			{
				MessageBox.Show("Unsupported type.", "ObroVik .NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			// A control on a temporary bar is temporary as well.
			OBDELIXCommandBar commandBar = owner.GetCommandBar();
			control.ControlTag = controlTag;
			control.Id = id;
			control.Before = before;
			control.Temporary = commandBar.Temporary || temporary;
			// The control joins the list first: its registry record names the bar it is on.
			Add(control);
			owner.AddinModule.InternalAddControl(control, commandBar, owner, false, true);
			if (!control.IsConnected)
			{
				control.Dispose();
				return null;
			}
			owner.AddinModule.AddToContainer(control);
			return control;
		}

		/// <summary>
		/// Removes the control's host control and its records (those of its own controls too).
		/// </summary>
		protected override void RemoveControl(OBDELIXCommandBarControl control)
		{
			owner.GetCommandBar().UninstallControl(control);
		}

		/// <summary>
		/// A control put into the list gets its back reference and the popup's module.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			OBDELIXCommandBarControl control = value as OBDELIXCommandBarControl;
			if (control != null)
			{
				control.SetCollection(this);
				control.AddinModule = owner.AddinModule;
			}
		}
	}
	#endregion
}
