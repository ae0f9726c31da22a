using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Win32;
using ObroVik.MSO;
using OfficeStubs;

namespace ObroVik.Tests
{
	/// <summary>
	/// The base of the tests' add-in modules: its components on a container of its own, its errors
	/// collected (Handled, so no message box is shown), and the host's calls that start and stop it.
	/// </summary>
	public abstract class TestAddinModuleBase : OBDELIXAddinModule
	{
		public readonly List<Exception> Errors = new List<Exception>();
		private readonly IContainer components = new Container();

		protected TestAddinModuleBase()
		{
			OnError += delegate(OBDELIXErrorEventArgs e)
			{
				e.Handled = true;
				Errors.Add(e.Exception);
			};
		}

		public override IContainer GetContainer()
		{
			return components;
		}

		/// <summary>
		/// Connects the module to the host under the given ProgID, as the host loads it; loaded at the
		/// host's start-up, the host then completes its start-up.
		/// </summary>
		public void Start(object host, string progId, ext_ConnectMode mode = ext_ConnectMode.ext_cm_Startup)
		{
			Array custom = new object[0];
			((IDTExtensibility2)this).OnConnection(host, mode, new COMAddInModel(progId), ref custom);
			if (mode == ext_ConnectMode.ext_cm_Startup)
				((IDTExtensibility2)this).OnStartupComplete(ref custom);
		}

		/// <summary>Shuts the module down and disconnects it, as the host does.</summary>
		public void Stop(ext_DisconnectMode mode = ext_DisconnectMode.ext_dm_HostShutdown)
		{
			Array custom = new object[0];
			((IDTExtensibility2)this).OnBeginShutdown(ref custom);
			((IDTExtensibility2)this).OnDisconnection(mode, ref custom);
		}

		/// <summary>Deletes the add-in's key of the ProgID under each of the given AddIns keys.</summary>
		public static void DeleteAddinKey(string progId, params string[] addinsKeys)
		{
			foreach (string key in addinsKeys)
				Registry.CurrentUser.DeleteSubKeyTree(key + progId, false);
		}
	}

	/// <summary>
	/// A Word add-in module with command bar components as the designer makes them: a bar with a
	/// button (its image from an image list), a combo box and a popup holding a button, and a hooked
	/// built-in control.
	/// </summary>
	[ProgId(CommandBarTestModule.ProgId)]
	public class CommandBarTestModule : TestAddinModuleBase
	{
		public const string ProgId = "ObroVik.Tests.CommandBarTestModule";
		public const string BarName = "ObroVik Command Bar Tests";
		public const string ButtonTag = "3f1c6a2e-8b4d-4e7a-9c15-2d6b8e0f4a31";
		public const string ComboBoxTag = "a7d29e45-1c3b-4f68-8e2a-5b9c0d7e1f62";
		public const string PopupTag = "c4e8b1f7-6a2d-4395-b0e3-7f1a9d2c5e84";
		public const string PopupButtonTag = "e2b57c9a-4d1e-4a86-93f0-8c6d2b1a7e05";

		public readonly OBDELIXCommandBar Bar;
		public readonly OBDELIXCommandBarButton Button;
		public readonly OBDELIXCommandBarComboBox ComboBox;
		public readonly OBDELIXCommandBarPopup Popup;
		public readonly OBDELIXCommandBarButton PopupButton;
		public readonly OBDELIXBuiltInControl BuiltInControl;

		/// <summary>
		/// The module with the given UpdateCounter of its bar, hooking the built-in control of the
		/// given Id (1: none).
		/// </summary>
		public CommandBarTestModule(int updateCounter, int builtInId)
		{
			IContainer components = GetContainer();
			ImageList images = new ImageList(components);
			Bar = new OBDELIXCommandBar(components);
			Button = new OBDELIXCommandBarButton(components);
			ComboBox = new OBDELIXCommandBarComboBox(components);
			Popup = new OBDELIXCommandBarPopup(components);
			PopupButton = new OBDELIXCommandBarButton(components);
			BuiltInControl = new OBDELIXBuiltInControl(components);

			images.Images.Add(new Bitmap(16, 16));

			Bar.CommandBarName = BarName;
			Bar.CommandBarTag = "0b6e4d21-9f3a-4c7b-a5d8-1e2f3c4b5a69";
			Bar.Controls.Add(Button);
			Bar.Controls.Add(ComboBox);
			Bar.Controls.Add(Popup);
			Bar.SupportedApps = OBDELIXOfficeHostApp.ohaWord;
			Bar.UpdateCounter = updateCounter;

			Button.BeginGroup = true;
			Button.Caption = "Insert";
			Button.ControlTag = ButtonTag;
			Button.DescriptionText = "Inserts something";
			Button.Image = 0;
			Button.ImageList = images;
			Button.ImageTransparentColor = Color.White;
			Button.Style = OBDELIXMsoButtonStyle.obdelixMsoButtonIcon;

			ComboBox.Caption = "Size";
			ComboBox.ControlTag = ComboBoxTag;
			ComboBox.Items = new string[] { "Small", "Large" };
			ComboBox.Text = "Large";

			Popup.Caption = "More";
			Popup.ControlTag = PopupTag;
			Popup.Controls.Add(PopupButton);

			PopupButton.Caption = "Options";
			PopupButton.ControlTag = PopupButtonTag;

			BuiltInControl.Id = builtInId;

			AddinName = "ObroVik Command Bar Tests";
			SupportedApps = OBDELIXOfficeHostApp.ohaWord;
		}
	}
}
