using System;
using System.ComponentModel;
using System.Globalization;

namespace ObroVik.MSO
{
	/// <summary>
	/// Shows a command bar's control collection in the property grid as the number of its
	/// controls, for example "(Controls: 3)". Like any collection it does not expand; the
	/// controls are edited with the OBDELIXCommandBarControlCollectionEditor.
	/// </summary>
	internal class OBDELIXCommandBarControlCollectionConverter : CollectionConverter
	{
		#region Methods (1) 

		// Public Methods (1) 

		/// <summary>
		/// Gives the text of a collection. Other values and destination types are left to the base
		/// converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is OBDELIXCommandBarControlCollection)
				return "(Controls: " + ((OBDELIXCommandBarControlCollection)value).Count.ToString(culture) + ")";
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion Methods 
	}
}
