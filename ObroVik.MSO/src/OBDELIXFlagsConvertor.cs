using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace ObroVik.MSO.Design
{
	/// <summary>
	/// Shows a flags value in the property grid as the comma-separated names of its set flags, for
	/// example "ohaExcel, ohaWord", and reads such a text back. The converters of the
	/// OBDELIXOfficeHostApp, OBDELIXLoadBehavior, OBDELIXOlExplorerItemTypes and
	/// OBDELIXOlInspectorItemTypes properties derive from it; the check-list editors of those
	/// properties do the editing.
	/// </summary>
	internal abstract class OBDELIXFlagsConvertor : TypeConverter
	{
		#region Fields (1) 

		private Type enumType = null;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Creates the converter of the given flags enum.
		/// </summary>
		/// <param name="enumType">The flags enum whose values are converted.</param>
		protected OBDELIXFlagsConvertor(Type enumType)
		{
			this.enumType = enumType;
		}

		#endregion Constructors 

		#region Methods (3) 

		// Public Methods (3) 

		/// <summary>
		/// A text can be typed into the property grid, so strings are accepted.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Reads the comma-separated flag names back into the enum value. An unknown name throws,
		/// which the property grid reports as an invalid value.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return Enum.Parse(this.enumType, (string)value);
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Lists the names of the set flags in declaration order, separated by ", ". A value with no
		/// flag set shows the first member declared with the value 0, for example "ohaUnknown".
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType != typeof(string))
				return base.ConvertTo(context, culture, value, destinationType);

			long flags = Convert.ToInt64(value, CultureInfo.InvariantCulture);
			StringBuilder names = new StringBuilder();
			string noneName = null;
			// The fields come in declaration order, the order the editors list the flags in.
			foreach (FieldInfo field in this.enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				long flag = Convert.ToInt64(field.GetValue(null), CultureInfo.InvariantCulture);
				if (flag == 0)
				{
					if (noneName == null)
						noneName = field.Name;
				}
				else if ((flags & flag) == flag)
				{
					if (names.Length > 0)
						names.Append(", ");
					names.Append(field.Name);
				}
			}
			if (names.Length == 0 && noneName != null)
				return noneName;
			return names.ToString();
		}

		#endregion Methods 
	}
}
