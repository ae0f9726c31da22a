using System;
using System.Linq;
using System.Windows.Forms;
using LibrariesLoader;
using Xunit;

namespace ObroVik.Tests
{
	public class LibrariesLoaderTests
	{
		[Fact]
		public void LibraryWindowListsTheEquationsAndPassesTheClickedOne()
		{
			Loader.LoadLibraries("Libraries.dll");
			object clicked = null;
			Loader.CreateIndependentEquationsLibrary((sender, e) => clicked = sender);

			Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Equations! library");
			try
			{
				Button[] buttons = window.Controls[0].Controls.OfType<Button>().ToArray();
				Assert.Contains(buttons, b => b.Text == "Euler's identity");
				Button pythagoras = buttons.Single(b => b.Text == "Pythagorean theorem");
				pythagoras.PerformClick();
				Assert.Same(pythagoras, clicked);
				Assert.Equal("a^2+b^2=c^2", ((Control)clicked).Tag);
			}
			finally
			{
				window.Close();
			}
		}
	}
}
