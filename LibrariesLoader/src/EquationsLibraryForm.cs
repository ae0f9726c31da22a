using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LibrariesLoader
{
	/// <summary>
	/// The equations library window: a scrolling column of buttons, one per equation.
	/// </summary>
	internal class EquationsLibraryForm : Form
	{
		#region Constructors
		/// <summary>
		/// Builds the window over <paramref name="equations"/> (name and code pairs); each button
		/// shows the name, holds the code in Tag and raises <paramref name="insertClick"/>.
		/// </summary>
		public EquationsLibraryForm(IEnumerable<KeyValuePair<string, string>> equations, EventHandler insertClick)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;
			panel.WrapContents = false;
			panel.AutoScroll = true;
			foreach (KeyValuePair<string, string> equation in equations)
			{
				Button button = new Button();
				button.Text = equation.Key;
				button.Tag = equation.Value;
				button.Width = 220;
				button.Click += insertClick;
				panel.Controls.Add(button);
			}
			Controls.Add(panel);
			Text = "Equations! library";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			TopMost = true;
			ClientSize = new System.Drawing.Size(250, 300);
		}
		#endregion
	}
}
