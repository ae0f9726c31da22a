namespace ObroVik.MSO
{
	/// <summary>
	/// The position of a command bar; the values of Office's MsoBarPosition.
	/// </summary>
	public enum OBDELIXMsoBarPosition
	{
		/// <summary>
		/// Docked on the left.
		/// </summary>
		obdelixMsoBarLeft = 0,
		/// <summary>
		/// Docked at the top.
		/// </summary>
		obdelixMsoBarTop = 1,
		/// <summary>
		/// Docked on the right.
		/// </summary>
		obdelixMsoBarRight = 2,
		/// <summary>
		/// Docked at the bottom.
		/// </summary>
		obdelixMsoBarBottom = 3,
		/// <summary>
		/// Floating.
		/// </summary>
		obdelixMsoBarFloating = 4,
		/// <summary>
		/// A shortcut menu.
		/// </summary>
		obdelixMsoBarPopup = 5,
		/// <summary>
		/// The menu bar.
		/// </summary>
		obdelixMsoBarMenuBar = 6
	}
}
