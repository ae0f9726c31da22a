using ObroVik.MSO.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// Shows the Outlook inspector item types of ItemTypes in the property grid as the names of the set
	/// flags, for example "olContact, olMail".
	/// </summary>
	internal class OBDELIXOlInspectorItemTypesConvertor : OBDELIXFlagsConvertor
	{
		#region Constructors (1) 

		/// <summary>
		/// Creates the converter of <see cref="OBDELIXOlInspectorItemTypes"/> values.
		/// </summary>
		public OBDELIXOlInspectorItemTypesConvertor() : base(typeof(OBDELIXOlInspectorItemTypes)) {}

		#endregion Constructors 
	}
}
