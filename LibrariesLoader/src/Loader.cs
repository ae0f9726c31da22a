using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LibrariesLoader
{
	/// <summary>
	/// Loads the equations libraries and shows them in a window from which an equation is inserted.
	/// </summary>
	public static class Loader
	{
		#region Members
		/// <summary>
		/// The loaded equations in library order: the name of each and its code, the text that
		/// follows "IOEquation:".
		/// </summary>
		static List<KeyValuePair<string, string>> equations = new List<KeyValuePair<string, string>>();
		#endregion

		#region Methods
		/// <summary>
		/// Loads the equations from the libraries assembly <paramref name="fileName"/> that lies
		/// beside the calling add-in's assembly, where it was installed (its code base, not a shadow
		/// copy the host may run). The assembly embeds "Equations.txt", one equation a line: its name,
		/// a tab, its code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadLibraries(string fileName)
		{
			string folder = Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().CodeBase).LocalPath);
			Assembly libraries = Assembly.LoadFrom(Path.Combine(folder, fileName));
			List<KeyValuePair<string, string>> loaded = new List<KeyValuePair<string, string>>();
			using (StreamReader reader = new StreamReader(libraries.GetManifestResourceStream("Equations.txt")))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						loaded.Add(new KeyValuePair<string, string>(line.Substring(0, tab), line.Substring(tab + 1)));
				}
			}
			equations = loaded;
		}

		/// <summary>
		/// Opens the equations library window without blocking the host: one button per loaded
		/// equation, its name as the caption and its code in Tag; a click calls
		/// <paramref name="insertClick"/> with that button as the sender.
		/// </summary>
		public static void CreateIndependentEquationsLibrary(EventHandler insertClick)
		{
			new EquationsLibraryForm(equations, insertClick).Show();
		}
		#endregion
	}
}
