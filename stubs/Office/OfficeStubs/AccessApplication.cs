// Stand-in for the Office host: the Access application object, with its open database and current
// object. Access has no application events for add-ins: they poll it.
using System;

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Access: reports the Name "Microsoft Access" and answers by name (Type.InvokeMember)
	/// what add-ins poll Access for: the open database (CurrentProject), the current object
	/// (CurrentObjectName, CurrentObjectType) and the state of an object (SysCmd). Starts without a
	/// database.
	/// </summary>
	public class AccessApplication : OfficeApplication
	{
		#region Fields

		/// <summary>acDefault, Access's object type when there is no current object.</summary>
		private const int acDefault = -1;

		/// <summary>acSysCmdGetObjectState, the SysCmd action that answers an object's state.</summary>
		private const int acSysCmdGetObjectState = 10;

		/// <summary>acObjStateOpen, the state of an open object.</summary>
		private const int acObjStateOpen = 1;

		private readonly AccessCurrentProject currentProject = new AccessCurrentProject();
		private string currentObjectName = "";
		private int currentObjectType = acDefault;

		#endregion

		#region Constructors

		/// <summary>Starts the stand-in Access, without a database.</summary>
		public AccessApplication()
			: base("Microsoft Access")
		{
		}

		#endregion

		#region Properties

		/// <summary>The current project: the open database, if any.</summary>
		public AccessCurrentProject CurrentProject
		{
			get { return currentProject; }
		}

		/// <summary>Name of the current object (the open table, form, ...); empty when there is none.</summary>
		public string CurrentObjectName
		{
			get { return currentObjectName; }
		}

		/// <summary>Type of the current object (acTable 0, acQuery 1, acForm 2, ...); acDefault (-1) when there is none.</summary>
		public int CurrentObjectType
		{
			get { return currentObjectType; }
		}

		#endregion

		#region Methods

		/// <summary>Opens the database of the given path as the current project.</summary>
		public void OpenCurrentDatabase(string filepath)
		{
			currentProject.FullName = filepath;
		}

		/// <summary>Closes the current database, and with it the current object.</summary>
		public void CloseCurrentDatabase()
		{
			currentProject.FullName = "";
			currentObjectName = "";
			currentObjectType = acDefault;
		}

		/// <summary>
		/// Opens an object of the current database, as the user (or DoCmd.OpenForm, ...) does: it
		/// becomes the current object, open.
		/// </summary>
		public void OpenObject(int ObjectType, string ObjectName)
		{
			currentObjectType = ObjectType;
			currentObjectName = ObjectName;
		}

		/// <summary>
		/// Runs a system command. Only acSysCmdGetObjectState (10) is modelled: for the object of type
		/// Argument2 and name Argument3 it answers acObjStateOpen (1) when that is the open current
		/// object, else 0 (closed).
		/// </summary>
		public object SysCmd(int Action, object Argument2, object Argument3)
		{
			if (Action != acSysCmdGetObjectState)
				throw new NotImplementedException();
			return Convert.ToInt32(Argument2) == currentObjectType && Convert.ToString(Argument3) == currentObjectName && currentObjectName.Length > 0
				? acObjStateOpen : 0;
		}

		#endregion
	}
}
