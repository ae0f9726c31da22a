using ObroVik.MSO.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// Shows the Outlook explorer item types of ItemTypes in the property grid as the names of the set
	/// flags, for example "olMailItem, olContactItem".
	/// </summary>
	internal class OBDELIXOlExplorerItemTypesConvertor : OBDELIXFlagsConvertor
	{
		#region Constructors (1) 

		/// <summary>
		/// Creates the converter of <see cref="OBDELIXOlExplorerItemTypes"/> values.
		/// </summary>
		public OBDELIXOlExplorerItemTypesConvertor() : base(typeof(OBDELIXOlExplorerItemTypes)) {}

		#endregion Constructors 
	}
}
