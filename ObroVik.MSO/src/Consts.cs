namespace ObroVik.MSO
{
	/// <summary>
	/// The fixed strings of the hosts and start modes. The three host arrays are parallel to each
	/// other and to the host members of <see cref="OBDELIXOfficeHostApp"/>, in declaration order;
	/// <see cref="obdelixStartModeNames"/> is parallel to the members of <see
	/// cref="OBDELIXStartMode"/>.
	/// </summary>
	public static class Consts
	{
		/// <summary>
		/// The host names, matched against the name the host reports and shown to the user.
		/// </summary>
		public static readonly string[] obdelixOfficeAppNames = new string[] {
			"Excel", "Word", "Outlook", "PowerPoint", "Access", "Project", "FrontPage", "MapPoint", "Visio", "Publisher" };

		/// <summary>
		/// The hosts' registry key names, as in Software\Microsoft\Office\{key}\AddIns (for
		/// MapPoint and Visio Software\Microsoft\{key}\AddIns).
		/// </summary>
		public static readonly string[] obdelixOfficeAppKeys = new string[] {
			"Excel", "Word", "Outlook", "PowerPoint", "Access", "MS Project", "FrontPage", "MapPoint", "Visio", "Publisher" };

		/// <summary>
		/// The ProgIDs of the hosts' Application objects, without a version suffix.
		/// </summary>
		public static readonly string[] obdelixOfficeProgIDs = new string[] {
			"Excel.Application", "Word.Application", "Outlook.Application", "PowerPoint.Application", "Access.Application",
			"MSProject.Application", "FrontPage.Application", "MapPoint.Application", "Visio.Application", "Publisher.Application" };

		/// <summary>
		/// The text stored in the OBDELIXStartMode registry value for each start mode. A stored
		/// text is read as the first of these names found inside it, so no name may contain an
		/// earlier one.
		/// </summary>
		public static readonly string[] obdelixStartModeNames = new string[] {
			"FirstStart", "Normal", "Uninstall" };
	}
}
