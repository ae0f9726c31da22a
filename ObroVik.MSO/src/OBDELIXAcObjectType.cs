namespace ObroVik.MSO
{
	/// <summary>
	/// The type of the current Access object, as Access reports it in CurrentObjectType; the values
	/// of Access's AcObjectType.
	/// </summary>
	public enum OBDELIXAcObjectType
	{
		/// <summary>
		/// No particular type.
		/// </summary>
		obdelixAcDefault = -1,
		/// <summary>
		/// A table.
		/// </summary>
		obdelixAcTable = 0,
		/// <summary>
		/// A query.
		/// </summary>
		obdelixAcQuery = 1,
		/// <summary>
		/// A form.
		/// </summary>
		obdelixAcForm = 2,
		/// <summary>
		/// A report.
		/// </summary>
		obdelixAcReport = 3,
		/// <summary>
		/// A macro.
		/// </summary>
		obdelixAcMacro = 4,
		/// <summary>
		/// A module.
		/// </summary>
		obdelixAcModule = 5,
		/// <summary>
		/// A data access page.
		/// </summary>
		obdelixAcDataAccessPage = 6,
		/// <summary>
		/// A server view.
		/// </summary>
		obdelixAcServerView = 7,
		/// <summary>
		/// A database diagram.
		/// </summary>
		obdelixAcDiagram = 8,
		/// <summary>
		/// A stored procedure.
		/// </summary>
		obdelixAcStoredProcedure = 9,
		/// <summary>
		/// A function.
		/// </summary>
		obdelixAcFunction = 10
	}
}
