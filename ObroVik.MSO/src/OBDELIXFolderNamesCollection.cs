using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// The Outlook folder paths an explorer or inspector command bar, or a folder page, is shown for
	/// (their FolderNames property). In the designer the paths are edited one a line.
	/// </summary>
	[Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
	[ComVisible(false)]
	public sealed class OBDELIXFolderNamesCollection : CollectionBase
	{
		private object owner = null;

		/// <summary>
		/// Creates the collection of the given command bar or folder page.
		/// </summary>
		/// <param name="owner">The component that owns the collection.</param>
		public OBDELIXFolderNamesCollection(object owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The command bar or folder page that owns the collection.
		/// </summary>
		public object Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Returns the folder path at the given index.
		/// </summary>
		public string this[int index]
		{
			get { return (string)List[index]; }
		}

		/// <summary>
		/// Adds a folder path to the collection.
		/// </summary>
		/// <returns>The index of the path.</returns>
		public int Add(string folderName)
		{
			return List.Add(folderName);
		}

		/// <summary>
		/// Returns the index of a folder path (compared exactly, as the folder names are), or -1.
		/// </summary>
		public int IndexOf(string folderName)
		{
			return List.IndexOf(folderName);
		}
	}
}
