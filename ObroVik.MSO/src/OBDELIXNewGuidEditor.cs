using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// The "..." button of a ControlTag in the property grid: pressing it gives the tag a new GUID.
	/// </summary>
	internal class OBDELIXNewGuidEditor : UITypeEditor
	{
		#region Methods (2) 

		// Public Methods (2) 

		/// <summary>
		/// Returns a new GUID as the tag. Without a context instance the value is returned
		/// unchanged.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null)
				return Guid.NewGuid().ToString();
			return value;
		}

		/// <summary>
		/// The button is offered only when there is an instance to edit. Otherwise the base style
		/// applies.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle(context);
		}

		#endregion Methods 
	}
}
