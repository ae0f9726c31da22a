// Stand-in for the Office host: the host's record of a loaded COM add-in (Microsoft.Office.Core.COMAddIn),
// handed to the add-in as AddInInst of IDTExtensibility2.OnConnection.
using Microsoft.Office.Core;

namespace OfficeStubs
{
	/// <summary>
	/// The host's record of a loaded COM add-in.
	/// </summary>
	public class COMAddInModel : COMAddIn
	{
		#region Fields

		private readonly string progId;
		private object obj;

		#endregion

		#region Constructors

		/// <summary>Creates the record of the add-in of the given ProgID.</summary>
		public COMAddInModel(string progId)
		{
			this.progId = progId;
		}

		#endregion

		#region Properties

		/// <summary>ProgID of the add-in.</summary>
		public string ProgId
		{
			get { return progId; }
		}

		/// <summary>Object the add-in exposes to other code.</summary>
		public object Object
		{
			get { return obj; }
			set { obj = value; }
		}

		#endregion
	}
}
