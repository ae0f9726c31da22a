namespace ObroVik.MSO
{
	/// <summary>
	/// The Office host applications an add-in can run in, one bit per host, combined with | for the
	/// supported hosts. The ten hosts are declared first and in the order of the host arrays of
	/// <see cref="Consts"/>: the position of a member among the enum's fields, found by the name
	/// that ToString gives for a single host, is used as an index into those arrays.
	/// </summary>
	/// <remarks>
	/// The enum carries no FlagsAttribute: with it, ToString of a single host would also name the
	/// second member of value 0 (for example "ohaNone, ohaWord"), and that name matches no field.
	/// </remarks>
	public enum OBDELIXOfficeHostApp
	{
		/// <summary>
		/// Microsoft Excel.
		/// </summary>
		ohaExcel = 1,
		/// <summary>
		/// Microsoft Word.
		/// </summary>
		ohaWord = 2,
		/// <summary>
		/// Microsoft Outlook.
		/// </summary>
		ohaOutlook = 4,
		/// <summary>
		/// Microsoft PowerPoint.
		/// </summary>
		ohaPowerPoint = 8,
		/// <summary>
		/// Microsoft Access.
		/// </summary>
		ohaAccess = 16,
		/// <summary>
		/// Microsoft Project.
		/// </summary>
		ohaProject = 32,
		/// <summary>
		/// Microsoft FrontPage.
		/// </summary>
		ohaFrontPage = 64,
		/// <summary>
		/// Microsoft MapPoint.
		/// </summary>
		ohaMapPoint = 128,
		/// <summary>
		/// Microsoft Visio.
		/// </summary>
		ohaVisio = 256,
		/// <summary>
		/// Microsoft Publisher.
		/// </summary>
		ohaPublisher = 512,
		/// <summary>
		/// No host is known yet; the starting value of the host type and of the supported hosts.
		/// </summary>
		ohaUnknown = 0,
		/// <summary>
		/// No host matched the name the host application reported.
		/// </summary>
		ohaNone = 0
	}
}
