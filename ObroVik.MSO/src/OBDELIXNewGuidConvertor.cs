using System;
using System.ComponentModel;
using System.Globalization;

namespace ObroVik.MSO
{
	/// <summary>
	/// The converter of a ControlTag: the tag is plain text, but it must not be empty, because Office
	/// controls are found by their tag. Clearing the tag in the property grid therefore gives the
	/// control a new GUID.
	/// </summary>
	internal class OBDELIXNewGuidConvertor : StringConverter
	{
		#region Methods (1) 

		// Public Methods (1) 

		/// <summary>
		/// An empty or blank text becomes a new GUID. Any other value is converted as a string.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string && ((string)value).Trim().Length == 0)
				return Guid.NewGuid().ToString();
			return base.ConvertFrom(context, culture, value);
		}

		#endregion Methods 
	}
}
