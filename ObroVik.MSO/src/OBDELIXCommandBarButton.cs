using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

namespace ObroVik.MSO
{
	#region OBDELIXCommandBarButton
	/// <summary>
	/// A button of an add-in's command bar or popup. The host's click of it raises Click.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[DesignerAttribute(typeof(OBDELIXCommandBarButtonDesigner))]
	[ToolboxBitmap(typeof(OBDELIXCommandBarButton), "CommandBarButton.bmp")]
	public class OBDELIXCommandBarButton : OBDELIXCommandBarControl
	{
		#region Fields
		private ImageList imageList = null;
		private int image = -1;
		private Color imageTransparentColor = Color.Transparent;
		private OBDELIXMsoButtonStyle style;
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the user clicks the button in the host.
		/// </summary>
		[Description("Occurs when the user clicks the button.")]
		public event OBDELIXClick_EventHandler Click;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the button and adds it to the container (the add-in module's components).
		/// </summary>
		public OBDELIXCommandBarButton(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Creates the button.
		/// </summary>
		public OBDELIXCommandBarButton()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The image list the button's image is taken from; when none is set, the add-in module's
		/// Images.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("The image list the button's image is taken from; by default the add-in module's Images.")]
		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		/// <summary>
		/// The index of the button's image in the image list; a negative index means no image.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(-1)]
		[Description("The index of the button's image in the image list.")]
		[Editor(typeof(OBDELIXImageIndexEditor), typeof(UITypeEditor))]
		public int Image
		{
			get { return image; }
			set { image = value; }
		}

		/// <summary>
		/// The colour of the image that is shown transparent.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(typeof(Color), "Transparent")]
		[Description("The colour of the button's image that is shown transparent.")]
		public Color ImageTransparentColor
		{
			get { return imageTransparentColor; }
			set { imageTransparentColor = value; }
		}

		/// <summary>
		/// Whether the button shows its image, its caption or both.
		/// </summary>
		[Browsable(true)]
		[Description("Specifies whether the button shows its image, its caption or both.")]
		public OBDELIXMsoButtonStyle Style
		{
			get { return style; }
			set
			{
				style = value;
				if (IsConnected)
					(ControlObj as Office.CommandBarButton).Style = (Office.MsoButtonStyle)value;
			}
		}

		/// <summary>
		/// A button.
		/// </summary>
		internal override object _ControlType
		{
			get { return Office.MsoControlType.msoControlButton; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Adds the style and the image (made transparent in ImageTransparentColor) to what the base
		/// puts on.
		/// </summary>
		internal override void UpdateProperties()
		{
			base.UpdateProperties();
			Office.CommandBarButton button = ControlObj as Office.CommandBarButton;
			button.Style = (Office.MsoButtonStyle)style;
			ImageList images = imageList != null ? imageList : AddinModule.Images;
			if (images != null && image >= 0 && image < images.Images.Count)
			{
				Bitmap picture = new Bitmap(images.Images[image]);
				if (imageTransparentColor != Color.Transparent)
					picture.MakeTransparent(imageTransparentColor);
				button.Picture = picture;
			}
		}

		internal override void Hook(Office.CommandBarControl controlObj)
		{
			(controlObj as Office.CommandBarButton).Click += new Office._CommandBarButtonEvents_ClickEventHandler(OnClick);
		}

		internal override void Unhook(Office.CommandBarControl controlObj)
		{
			(controlObj as Office.CommandBarButton).Click -= new Office._CommandBarButtonEvents_ClickEventHandler(OnClick);
		}

		/// <summary>
		/// The host's click: raises Click. An exception of a handler is reported through the module's
		/// DoError and does not reach the host.
		/// </summary>
		private void OnClick(Office.CommandBarButton button, ref bool cancelDefault)
		{
			if (Click != null)
			{
				try
				{
					Click(this);
				}
				catch (Exception ex)
				{
					AddinModule.DoError(ex);
				}
			}
			Globals.ReleaseComObject(button);
		}
		#endregion
	}
	#endregion
}
