using System;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Win32;
using ObroVik.MSO;
using OfficeStubs;
using Xunit;

namespace ObroVik.Tests
{
	/// <summary>
	/// The add-in's command bars and controls in the stand-in Word, put in by the module as Word starts
	/// it (OnConnection, OnStartupComplete). Each test starts without the add-in's registry key and
	/// deletes it at the end.
	/// </summary>
	public class CommandBarTests : IDisposable
	{
		private const string AddinKey = @"Software\Microsoft\Office\Word\AddIns\" + CommandBarTestModule.ProgId;
		/// <summary>The stand-in Word's built-in "Save" button (bar "Standard").</summary>
		private const int SaveId = 3;

		public CommandBarTests()
		{
			Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
		}

		[Fact]
		public void AStartedModuleShowsItsControlsInTheHostAndGetsTheirEvents()
		{
			WordApplication word = new WordApplication();
			using (CommandBarTestModule module = new CommandBarTestModule(1, 1))
			{
				module.Start(word, CommandBarTestModule.ProgId);

				CommandBar bar = word.CommandBars[CommandBarTestModule.BarName];
				Assert.True(bar.Visible);
				Assert.Equal(3, bar.Controls.Count);
				CommandBarButton button = (CommandBarButton)bar.Controls[1];
				Assert.Equal("Insert", button.Caption);
				Assert.Equal(CommandBarTestModule.ButtonTag, button.Tag);
				Assert.Equal("Inserts something", button.DescriptionText);
				Assert.True(button.BeginGroup);
				Assert.Equal(MsoButtonStyle.msoButtonIcon, button.Style);
				Assert.IsAssignableFrom<Image>(button.Picture);
				CommandBarComboBox comboBox = (CommandBarComboBox)bar.Controls[2];
				Assert.Equal("Size", comboBox.Caption);
				Assert.Equal(CommandBarTestModule.ComboBoxTag, comboBox.Tag);
				Assert.Equal(2, comboBox.ListCount);
				Assert.Equal("Large", comboBox.Text);
				CommandBarPopup popup = (CommandBarPopup)bar.Controls[3];
				Assert.Equal("More", popup.Caption);
				Assert.Equal(CommandBarTestModule.PopupTag, popup.Tag);
				Assert.Equal(1, popup.Controls.Count);
				CommandBarButton popupButton = (CommandBarButton)popup.Controls[1];
				Assert.Equal("Options", popupButton.Caption);
				Assert.Equal(CommandBarTestModule.PopupButtonTag, popupButton.Tag);

				// The user's click of the button and choice in the combo box.
				int clicks = 0, changes = 0;
				object clicked = null;
				module.Button.Click += delegate(object sender) { clicks++; clicked = sender; };
				module.ComboBox.Change += delegate(object sender) { changes++; };
				button.Execute();
				comboBox.Text = "Small";
				Assert.Equal(1, clicks);
				Assert.Same(module.Button, clicked);
				Assert.Equal(1, changes);
				Assert.Equal("Small", module.ComboBox.Text);
				Assert.Empty(module.Errors);

				// An exception of a handler goes to the module's OnError, not to the host.
				module.PopupButton.Click += delegate(object sender) { throw new InvalidOperationException("The handler failed."); };
				popupButton.Execute();
				Assert.Equal("The handler failed.", Assert.Single(module.Errors).Message);

				module.Stop();
			}
		}

		[Fact]
		public void ASecondStartKeepsTheBarAndTheUsersChangesUntilTheBarChanges()
		{
			WordApplication word = new WordApplication();
			int barCount = word.CommandBars.Count + 1;
			using (CommandBarTestModule first = new CommandBarTestModule(1, 1))
			{
				first.Start(word, CommandBarTestModule.ProgId);
				// The user deletes the button and renames the combo box.
				HostControl(word, CommandBarTestModule.ButtonTag).Delete(false);
				HostControl(word, CommandBarTestModule.ComboBoxTag).Caption = "Zoom";
				first.Stop();
			}

			// The same UpdateCounter: the bar is found, not added again, and the user's changes stay.
			using (CommandBarTestModule second = new CommandBarTestModule(1, 1))
			{
				second.Start(word, CommandBarTestModule.ProgId);
				Assert.Equal(barCount, word.CommandBars.Count);
				Assert.Null(HostControl(word, CommandBarTestModule.ButtonTag));
				Assert.False(second.Button.IsConnected);
				Assert.True(second.ComboBox.IsConnected);
				Assert.Equal("Zoom", HostControl(word, CommandBarTestModule.ComboBoxTag).Caption);
				Assert.Equal(2, word.CommandBars[CommandBarTestModule.BarName].Controls.Count);
				Assert.Empty(second.Errors);
				second.Stop();
			}

			// A raised UpdateCounter of the bar rebuilds it: the button is back, the caption put on again.
			using (CommandBarTestModule third = new CommandBarTestModule(2, 1))
			{
				third.Start(word, CommandBarTestModule.ProgId);
				Assert.Equal(barCount, word.CommandBars.Count);
				Assert.True(third.Button.IsConnected);
				Assert.Equal("Insert", HostControl(word, CommandBarTestModule.ButtonTag).Caption);
				Assert.Equal("Size", HostControl(word, CommandBarTestModule.ComboBoxTag).Caption);
				Assert.Equal(3, word.CommandBars[CommandBarTestModule.BarName].Controls.Count);
				Assert.Empty(third.Errors);
				third.Stop();
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AHookedBuiltInControlRaisesActionAndCanCancelTheHostsAction(bool disableStandardAction)
		{
			WordApplication word = new WordApplication();
			using (CommandBarTestModule module = new CommandBarTestModule(1, SaveId))
			{
				module.BuiltInControl.DisableStandardAction = disableStandardAction;
				module.Start(word, CommandBarTestModule.ProgId);
				int actions = 0;
				object acted = null;
				module.BuiltInControl.Action += delegate(object sender) { actions++; acted = sender; };

				word.CommandBars.FindControl(Type.Missing, SaveId, Type.Missing, Type.Missing).Execute();

				Assert.Equal(1, actions);
				Assert.Same(module.BuiltInControl, acted);
				Assert.Equal(disableStandardAction ? new int[0] : new int[] { SaveId }, word.CommandBars.BuiltInActions);
				Assert.Empty(module.Errors);
				module.Stop();
			}
		}

		/// <summary>
		/// The host control of the given tag on any of Word's bars, or null.
		/// </summary>
		private static CommandBarControl HostControl(WordApplication word, string tag)
		{
			return word.CommandBars.FindControl(Type.Missing, Type.Missing, tag, Type.Missing);
		}
	}
}
