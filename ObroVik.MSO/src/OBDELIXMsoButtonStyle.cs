namespace ObroVik.MSO
{
	/// <summary>
	/// How a command bar button shows itself; the values of Office's MsoButtonStyle.
	/// </summary>
	public enum OBDELIXMsoButtonStyle
	{
		/// <summary>
		/// The host decides.
		/// </summary>
		obdelixMsoButtonAutomatic = 0,
		/// <summary>
		/// The icon only.
		/// </summary>
		obdelixMsoButtonIcon = 1,
		/// <summary>
		/// The caption only.
		/// </summary>
		obdelixMsoButtonCaption = 2,
		/// <summary>
		/// The icon and the caption.
		/// </summary>
		obdelixMsoButtonIconAndCaption = 3
	}
}
