/*
 * Adds a Word toolbar with two icon buttons, and each path ends by inserting an inline OLE object
 * of class "Equation.IODocument" at the current selection. Just before that insert, the clipboard
 * is overwritten with the text "IOEquation:", followed by a code when one is supplied. The code is
 * what the inserted object can receive through the clipboard. The blank-equation button sends no
 * code. The library button gives LibrariesLoader the InsertButtonClick handler, and that handler
 * appends the sending control's Tag as the code.
 */
using ObroVik.MSO;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace EquationPlugin
{
    [ProgId("EquationPlugin.AddinModule")]
    [Guid("DEB0E683-3C5E-47A0-9B75-1184E0AD9FFC")]
    [RunInstallerAttribute(true)]
    public class AddinModule : OBDELIXAddinModule
    {
        /// <summary>
        /// Designer constructor: it registers this module with the given container, and unlike the
        /// parameterless constructor it loads no extra assemblies.
        /// </summary>
        public AddinModule(System.ComponentModel.IContainer container)
            : base(container)
        {
            // OBDELIX Add-in module constructor

            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        public AddinModule()
            : base()
        {
           
            InitializeComponent();
            // These loads run after InitializeComponent, so the toolbar is built even if neither
            // assembly has been loaded yet.
            LibrariesLoader.Loader.LoadLibraries("Libraries.dll");
            AppDomain.CurrentDomain.Load("GraphicsWrapper, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            // OBDELIX Add-in module constructor
            //  The constructor should not have any parameters!
        }
      

        #region OBDELIX Add-in module components

        private ObroVik.MSO.OBDELIXCommandBar obdelixMainCommandBar;
        private ObroVik.MSO.OBDELIXCommandBarButton cbbInsertBlankOLEObject;
        private ObroVik.MSO.OBDELIXCommandBarButton cbbInsertPreparedOLEObject;
        private ImageList imageList;
        


        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both buttons draw from the same 16x16 image list, with index 1 for the blank-equation
        /// button and index 0 for the library button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddinModule));
            this.obdelixMainCommandBar = new ObroVik.MSO.OBDELIXCommandBar(this.components);
            this.cbbInsertBlankOLEObject = new ObroVik.MSO.OBDELIXCommandBarButton(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.cbbInsertPreparedOLEObject = new ObroVik.MSO.OBDELIXCommandBarButton(this.components);
            // 
            // obdelixMainCommandBar
            // 
            this.obdelixMainCommandBar.CommandBarName = "Equations!";
            this.obdelixMainCommandBar.CommandBarTag = "dba39bf6-4216-454c-8fa3-fd257baef7db";
            this.obdelixMainCommandBar.Controls.Add(this.cbbInsertBlankOLEObject);
            this.obdelixMainCommandBar.Controls.Add(this.cbbInsertPreparedOLEObject);
            this.obdelixMainCommandBar.Description = "Equations! Toolbar";
            this.obdelixMainCommandBar.SupportedApps = ObroVik.MSO.OBDELIXOfficeHostApp.ohaWord;
            this.obdelixMainCommandBar.UpdateCounter = 8;
            // 
            // cbbInsertBlankOLEObject
            // 
            this.cbbInsertBlankOLEObject.BeginGroup = true;
            this.cbbInsertBlankOLEObject.Caption = "Create new equation";
            this.cbbInsertBlankOLEObject.ControlTag = "baa54460-4802-4834-af9d-6923ae5b3fd4";
            this.cbbInsertBlankOLEObject.DescriptionText = "Insert new Equations! object";
            this.cbbInsertBlankOLEObject.Image = 1;
            this.cbbInsertBlankOLEObject.ImageList = this.imageList;
            this.cbbInsertBlankOLEObject.ImageTransparentColor = System.Drawing.Color.White;
            this.cbbInsertBlankOLEObject.Style = ObroVik.MSO.OBDELIXMsoButtonStyle.obdelixMsoButtonIcon;
            this.cbbInsertBlankOLEObject.UpdateCounter = 24;
            this.cbbInsertBlankOLEObject.Click += new ObroVik.MSO.OBDELIXClick_EventHandler(this.cbbInsertBlankOLEObject_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.White;




            // 
            // cbbInsertPreparedOLEObject
            // 
            this.cbbInsertPreparedOLEObject.BeginGroup = true;
            this.cbbInsertPreparedOLEObject.Caption = "Insert equation from library";
            this.cbbInsertPreparedOLEObject.ControlTag = "de5e59fe-9c6a-4f1b-955f-b00461ab9dc1";
            this.cbbInsertPreparedOLEObject.DescriptionText = "Insert Equation! from library";
            this.cbbInsertPreparedOLEObject.Image = 0;
            this.cbbInsertPreparedOLEObject.ImageList = this.imageList;
            this.cbbInsertPreparedOLEObject.ImageTransparentColor = System.Drawing.Color.White;
            this.cbbInsertPreparedOLEObject.Style = ObroVik.MSO.OBDELIXMsoButtonStyle.obdelixMsoButtonIcon;
            this.cbbInsertPreparedOLEObject.UpdateCounter = 20;
            this.cbbInsertPreparedOLEObject.Click += new ObroVik.MSO.OBDELIXClick_EventHandler(this.cbbInsertPreparedOLEObject_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "Equations! Plugin";
            this.Description = "Equations! Plugin";
            this.SupportedApps = ObroVik.MSO.OBDELIXOfficeHostApp.ohaWord;

        }

        #region ObroVik automatic code

        // Required by ObroVik - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            // The container is created on demand, so a non-null container is returned even before
            // InitializeComponent has run.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        [ComRegisterFunctionAttribute()]
        public static void AddinRegister(Type t)
        {
            // COM registration and unregistration are both handed to the base add-in class with
            // the concrete type.
            OBDELIXAddinModule.OBDELIXRegister(t);
        }

        [ComUnregisterFunctionAttribute()]
        public static void AddinUnregister(Type t)
        {
            OBDELIXAddinModule.OBDELIXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion

        private void cbbInsertBlankOLEObject_Click(object sender)
        {
            try
            {
                // If the host is not Word, nothing happens; any exception below is swallowed, so a
                // failed insert gives the user no message.
                Word._Application app = HostApplication as Word._Application;
                if (app == null)
                    return;
                Object oMissing = System.Reflection.Missing.Value;

                Object oClassType = "Equation.IODocument";
                // The same false value is passed for both LinkToFile and DisplayAsIcon, so the
                // object is embedded and shown as content.
                Object oLink = false;


                // The marker carries an empty code, and this replaces whatever the user had on the
                // clipboard.
                System.Windows.Forms.Clipboard.SetDataObject("IOEquation:");

                // Insert an Equation document into the document.
                app.Selection.InlineShapes.AddOLEObject(ref oClassType,
                    ref oMissing, ref oLink, ref oLink,
                    ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing);
            }
            catch (Exception)
            {
            }
        }

        private void InsertButtonClick(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
                return;
            // A control whose Tag is null throws here, and the exception reaches the caller
            // because this method catches nothing.
            string code = control.Tag.ToString();
            Word._Application app = HostApplication as Word._Application;
            if (app == null)
                return;
            Object oMissing = System.Reflection.Missing.Value;

            Object oClassType = "Equation.IODocument";
            Object oLink = false;


            // For example, a Tag of "E12" puts "IOEquation:E12" on the clipboard before the object
            // is added.
            System.Windows.Forms.Clipboard.SetDataObject("IOEquation:" + code);

            // Insert an Equation document into the document.
            app.Selection.InlineShapes.AddOLEObject(ref oClassType,
                ref oMissing, ref oLink, ref oLink,
                ref oMissing, ref oMissing,
                ref oMissing, ref oMissing);
        }

        private void cbbInsertPreparedOLEObject_Click(object sender)
        {
            try
            {
                // Any failure while building the library is swallowed.
                LibrariesLoader.Loader.CreateIndependentEquationsLibrary(InsertButtonClick);

            }
            catch (Exception)
            {
            }
        }
    }
}
