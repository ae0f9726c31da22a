using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Outlook's PropertyPage interface, which a page added to the Options dialog or to a folder's
	/// Properties dialog implements. Outlook asks the page for it to get its help, to learn whether
	/// it has changes and to have it apply them. Outlook's interface is dual, so the page answers
	/// calls through the vtable as well as through IDispatch.
	/// </summary>
	[ComVisible(true)]
	[Guid("0006307E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IPropertyPage
	{
		/// <summary>
		/// Returns the help file and the help context of the page.
		/// </summary>
		void GetPageInfo(ref string helpFile, ref int helpContext);

		/// <summary>
		/// True if the page has changes that are not applied yet.
		/// </summary>
		bool Dirty { get; }

		/// <summary>
		/// Applies the changes made on the page.
		/// </summary>
		void Apply();
	}
}
