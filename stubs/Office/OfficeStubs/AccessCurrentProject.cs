// Stand-in for the Office host: Access's current project (CurrentProject), the database open in
// Access.

namespace OfficeStubs
{
	/// <summary>
	/// The current project of the stand-in Access: which database is open, if any.
	/// </summary>
	public class AccessCurrentProject
	{
		#region Fields

		private string fullName = "";

		#endregion

		#region Constructors

		internal AccessCurrentProject()
		{
		}

		#endregion

		#region Properties

		/// <summary>Path and file name of the open database; empty when none is open.</summary>
		public string FullName
		{
			get { return fullName; }
			internal set { fullName = value; }
		}

		/// <summary>True while a database is open.</summary>
		public bool IsConnected
		{
			get { return fullName.Length > 0; }
		}

		#endregion
	}
}
