using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarDropDownList
	/// <summary>
	/// A drop-down list of an add-in's command bar or popup: a combo box whose text the user can only
	/// choose from its items. The user's choice raises Change.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarDropDownListDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarDropDownList), "CommandBarDropDownList.bmp")]
	public class OBDELIXCommandBarDropDownList : OBDELIXCommandBarComboBox
	{
		#region Constructors
		/// <summary>
		/// Creates the drop-down list and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarDropDownList(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Creates the drop-down list.
		/// </summary>
		public OBDELIXCommandBarDropDownList()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// A drop-down list.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlDropdown; }
		}
		#endregion
	}
	#endregion
}
