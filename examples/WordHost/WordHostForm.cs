using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;
using OfficeStubs;

namespace WordHost
{
	/// <summary>
	/// Word's window: a strip for each visible command bar, whose buttons run their host controls, and
	/// the list of the objects inserted into the active document.
	/// </summary>
	internal class WordHostForm : Form
	{
		#region Fields

		private readonly WordApplication word;
		private readonly ListBox objects = new ListBox();

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the window over the command bars and the active document of <paramref name="word"/>.
		/// </summary>
		public WordHostForm(WordApplication word)
		{
			this.word = word;
			Text = word.Name + " - " + word.ActiveDocument.Name;
			ClientSize = new Size(640, 400);
			objects.Dock = DockStyle.Fill;
			Controls.Add(objects);
			// Bars docked at the top stack from the last one added, so they are added last first.
			CommandBar[] bars = new CommandBar[word.CommandBars.Count];
			for (int i = 0; i < bars.Length; i++)
				bars[i] = word.CommandBars[i + 1];
			for (int i = bars.Length - 1; i >= 0; i--)
				if (bars[i].Visible)
					Controls.Add(CreateStrip(bars[i]));
			// The library window inserts through its own clicks, so the list is also refreshed by a timer.
			Timer timer = new Timer();
			timer.Interval = 500;
			timer.Tick += delegate { RefreshObjects(); };
			timer.Start();
		}

		#endregion

		#region Methods

		/// <summary>
		/// A strip with the bar's name and a button for each visible control: its caption and picture;
		/// a click runs the control.
		/// </summary>
		private ToolStrip CreateStrip(CommandBar bar)
		{
			ToolStrip strip = new ToolStrip();
			strip.Dock = DockStyle.Top;
			strip.GripStyle = ToolStripGripStyle.Hidden;
			strip.Items.Add(new ToolStripLabel(bar.Name + ":"));
			foreach (CommandBarControl control in bar.Controls)
			{
				if (!control.Visible)
					continue;
				CommandBarButton button = control as CommandBarButton;
				ToolStripButton item = new ToolStripButton(control.Caption, button != null ? button.Picture as Image : null);
				item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				CommandBarControl clicked = control;
				item.Click += delegate
				{
					clicked.Execute();
					RefreshObjects();
				};
				strip.Items.Add(item);
			}
			return strip;
		}

		/// <summary>
		/// Lists the inline objects of the active document inserted since the last refresh: class and
		/// the clipboard text its server was given.
		/// </summary>
		private void RefreshObjects()
		{
			WordInlineShapes shapes = word.ActiveDocument.InlineShapes;
			for (int i = objects.Items.Count + 1; i <= shapes.Count; i++)
				objects.Items.Add(shapes[i].ClassType + "    " + shapes[i].ClipboardText);
		}

		#endregion
	}
}
