using ObroVik.MSO.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// Shows the LoadBehavior flags in the property grid as their names, for example
	/// "lbConnected, lbLoadAtStartup".
	/// </summary>
	internal class OBDELIXLoadBehaviorConvertor : OBDELIXFlagsConvertor
	{
		#region Constructors (1) 

		/// <summary>
		/// Creates the converter of <see cref="OBDELIXLoadBehavior"/> values.
		/// </summary>
		public OBDELIXLoadBehaviorConvertor() : base(typeof(OBDELIXLoadBehavior)) {}

		#endregion Constructors 
	}
}
