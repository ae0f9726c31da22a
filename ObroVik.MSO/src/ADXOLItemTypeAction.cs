namespace ObroVik.MSO
{
	/// <summary>
	/// What a command bar control does when the current Outlook item type is not among its own item
	/// types.
	/// </summary>
	public enum ADXOLItemTypeAction
	{
		/// <summary>
		/// Nothing: the control stays as it is.
		/// </summary>
		obdelixOlActionNone = 0,
		/// <summary>
		/// The control is shown only for its item types.
		/// </summary>
		obdelixOlActionShow = 1,
		/// <summary>
		/// The control is enabled only for its item types.
		/// </summary>
		obdelixOlActionEnable = 2
	}
}
