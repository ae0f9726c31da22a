using ObroVik.MSO.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// Shows the host applications of SupportedApps in the property grid as the names of the set
	/// flags, for example "ohaExcel, ohaWord".
	/// </summary>
	internal class OBDELIXHostAppSetConvertor : OBDELIXFlagsConvertor
	{
		#region Constructors (1) 

		/// <summary>
		/// Creates the converter of <see cref="OBDELIXOfficeHostApp"/> values.
		/// </summary>
		public OBDELIXHostAppSetConvertor() : base(typeof(OBDELIXOfficeHostApp)) {}

		#endregion Constructors 
	}
}
