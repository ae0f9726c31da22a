using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// The state of the current Access object, as Access's SysCmd reports it for
	/// acSysCmdGetObjectState: Access's object state bits.
	/// </summary>
	[Flags]
	public enum OBDELIXAcObjectState
	{
		/// <summary>
		/// The object is not open.
		/// </summary>
		acObjStateDefault = 0,
		/// <summary>
		/// The object is open.
		/// </summary>
		acObjStateOpen = 1,
		/// <summary>
		/// The object has unsaved changes.
		/// </summary>
		acObjStateDirty = 2,
		/// <summary>
		/// The object is new.
		/// </summary>
		acObjStateNew = 4
	}
}
