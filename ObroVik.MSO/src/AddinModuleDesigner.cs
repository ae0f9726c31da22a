using System.Windows.Forms.Design;

namespace ObroVik.MSO
{
	/// <summary>
	/// The root designer of an add-in module (<see cref="OBDELIXAddinModule"/>). The module has no visual
	/// surface: its command bars, controls and host event components are designed in a component
	/// tray, and their own designers accept no other root than an add-in module.
	/// </summary>
	internal class AddinModuleDesigner : ComponentDocumentDesigner
	{
		#region Constructors (1) 

		/// <summary>
		/// Created by the designer host for the module being designed.
		/// </summary>
		public AddinModuleDesigner(){}

		#endregion Constructors 
	}
}
