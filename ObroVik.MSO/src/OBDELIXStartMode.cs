namespace ObroVik.MSO
{
	/// <summary>
	/// The start mode recorded for the add-in in the registry. The members are declared in the
	/// order of <see cref="Consts.obdelixStartModeNames"/>, which holds the text written for each
	/// of them.
	/// </summary>
	public enum OBDELIXStartMode
	{
		/// <summary>
		/// The add-in has not started in this host for the current user yet.
		/// </summary>
		smFirstStart = 0,
		/// <summary>
		/// The add-in has started before.
		/// </summary>
		smNormal = 1,
		/// <summary>
		/// The add-in is being uninstalled; its controls are to be removed from the host.
		/// </summary>
		smUninstall = 2
	}
}
