// Stand-in for the Office host: a Word template (Template), such as Normal.

namespace OfficeStubs
{
	/// <summary>
	/// A template of the stand-in Word.
	/// </summary>
	public class WordTemplate
	{
		#region Fields

		private readonly string fullName;
		private bool saved = true;

		#endregion

		#region Constructors

		internal WordTemplate(string fullName)
		{
			this.fullName = fullName;
		}

		#endregion

		#region Properties

		/// <summary>Path and file name of the template.</summary>
		public string FullName
		{
			get { return fullName; }
		}

		/// <summary>False when the template has changes not saved; setting true keeps Word from asking to save it.</summary>
		public bool Saved
		{
			get { return saved; }
			set { saved = value; }
		}

		#endregion
	}
}
