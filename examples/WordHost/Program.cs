using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using OfficeStubs;

namespace WordHost
{
	/// <summary>
	/// Does Word's part for the Equations! add-in: starts the stand-in Word, creates the add-in of the
	/// ProgID "EquationPlugin.AddinModule" and connects it at start-up, shows Word's window until it is
	/// closed and then shuts the add-in down as Word does on exit.
	/// </summary>
	internal static class Program
	{
		#region Fields

		/// <summary>ProgID under which Word knows the add-in.</summary>
		private const string ProgId = "EquationPlugin.AddinModule";

		#endregion

		#region Methods

		/// <summary>
		/// Runs Word with the add-in loaded.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			WordApplication word = new WordApplication();
			// Word creates the add-in through COM from its ProgID; without COM the class carrying that
			// ProgID is found in the add-in assembly and made by its parameterless constructor.
			IDTExtensibility2 addin = (IDTExtensibility2)Activator.CreateInstance(FindAddinClass(Assembly.Load("EquationPlugin")));
			Array custom = new object[0];
			addin.OnConnection(word, ext_ConnectMode.ext_cm_Startup, new COMAddInModel(ProgId), ref custom);
			addin.OnStartupComplete(ref custom);

			Application.Run(new WordHostForm(word));

			addin.OnBeginShutdown(ref custom);
			addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
		}

		/// <summary>
		/// The class of the assembly that carries [ProgId(ProgId)].
		/// </summary>
		private static Type FindAddinClass(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
				if (progId != null && progId.Value == ProgId)
					return type;
			}
			throw new TypeLoadException("No class of " + assembly.GetName().Name + " has the ProgID " + ProgId + ".");
		}

		#endregion
	}
}
