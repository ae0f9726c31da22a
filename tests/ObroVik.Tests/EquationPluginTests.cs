using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Win32;
using ObroVik.MSO;
using OfficeStubs;
using Xunit;

namespace ObroVik.Tests
{
	/// <summary>
	/// The Equations! add-in as Word loads it: its toolbar, a new equation and an equation from the library.
	/// </summary>
	public class EquationPluginTests
	{
		[Fact]
		public void TheToolbarHasItsTwoButtonsWithTheirImages()
		{
			using (EquationPluginHost host = new EquationPluginHost())
			{
				CommandBar bar = host.Word.CommandBars["Equations!"];
				CommandBarButton[] buttons = bar.Controls.Cast<CommandBarButton>().ToArray();

				Assert.Equal(new string[] { "Create new equation", "Insert equation from library" }, buttons.Select(b => b.Caption));
				foreach (CommandBarButton button in buttons)
					Assert.Equal(new Size(16, 16), Assert.IsAssignableFrom<Image>(button.Picture).Size);
				Assert.Empty(host.Errors);
			}
		}

		[Fact]
		public void CreateNewEquationInsertsABlankEquation()
		{
			using (EquationPluginHost host = new EquationPluginHost())
			{
				host.Button("Create new equation").Execute();

				WordInlineShape shape = Assert.Single(host.Word.ActiveDocument.InlineShapes.Cast<WordInlineShape>());
				Assert.Equal("Equation.IODocument", shape.ClassType);
				Assert.Equal("IOEquation:", shape.ClipboardText);
				Assert.Empty(host.Errors);
			}
		}

		[Fact]
		public void TheLibraryWindowListsTheEquationsAndInsertsTheClickedOne()
		{
			using (EquationPluginHost host = new EquationPluginHost())
			{
				host.Button("Insert equation from library").Execute();

				// The names of Libraries/Equations.txt, in its order.
				Form window = host.OpenedWindows().Single(f => f.Text == "Equations! library");
				Button[] buttons = window.Controls[0].Controls.OfType<Button>().ToArray();
				Assert.Equal(new string[] { "Pythagorean theorem", "Quadratic formula", "Euler's identity", "Mass-energy equivalence", "Circle area", "Newton's second law" },
					buttons.Select(b => b.Text));
				buttons.Single(b => b.Text == "Quadratic formula").PerformClick();

				WordInlineShape shape = Assert.Single(host.Word.ActiveDocument.InlineShapes.Cast<WordInlineShape>());
				Assert.Equal("Equation.IODocument", shape.ClassType);
				Assert.Equal("IOEquation:x=(-b+-sqrt(b^2-4*a*c))/(2*a)", shape.ClipboardText);
				Assert.Empty(host.Errors);
			}
		}

		/// <summary>
		/// The stand-in Word with the Equations! add-in loaded as Word loads it: the class of the ProgID
		/// "EquationPlugin.AddinModule" found in the add-in assembly, made by its parameterless
		/// constructor and connected at Word's start-up. Its errors are collected (Handled, so no
		/// message box is shown). Disposing closes the windows opened meanwhile, shuts the add-in down
		/// as Word does on exit and deletes the registry key the add-in wrote.
		/// </summary>
		private sealed class EquationPluginHost : IDisposable
		{
			private const string ProgId = "EquationPlugin.AddinModule";
			private const string AddinKey = @"Software\Microsoft\Office\Word\AddIns\" + ProgId;
			public readonly WordApplication Word = new WordApplication();
			public readonly List<Exception> Errors = new List<Exception>();
			private readonly IDTExtensibility2 addin;
			private readonly Form[] windowsBefore = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
			private Array custom = new object[0];

			public EquationPluginHost()
			{
				Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
				Type addinClass = Assembly.Load("EquationPlugin").GetTypes().Single(t =>
				{
					ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute), false);
					return progId != null && progId.Value == ProgId;
				});
				addin = (IDTExtensibility2)Activator.CreateInstance(addinClass);
				((OBDELIXAddinModule)addin).OnError += delegate(OBDELIXErrorEventArgs e)
				{
					e.Handled = true;
					Errors.Add(e.Exception);
				};
				addin.OnConnection(Word, ext_ConnectMode.ext_cm_Startup, new COMAddInModel(ProgId), ref custom);
				addin.OnStartupComplete(ref custom);
			}

			/// <summary>The button of the given caption on the "Equations!" toolbar.</summary>
			public CommandBarControl Button(string caption)
			{
				return Word.CommandBars["Equations!"].Controls[caption];
			}

			/// <summary>The windows opened since the add-in was loaded.</summary>
			public Form[] OpenedWindows()
			{
				return System.Windows.Forms.Application.OpenForms.Cast<Form>().Except(windowsBefore).ToArray();
			}

			public void Dispose()
			{
				try
				{
					foreach (Form window in OpenedWindows())
						window.Close();
					addin.OnBeginShutdown(ref custom);
					addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
					((IDisposable)addin).Dispose();
				}
				finally
				{
					Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
				}
			}
		}
	}
}
