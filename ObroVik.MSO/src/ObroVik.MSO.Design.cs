/*
 * Design-time editors for the property grid. Two collection editors restyle the standard
 * collection form into a resizable window with a single Close button, and one of them lets the
 * user add any of five command bar control types. An image-index editor paints a preview taken
 * from an ImageList found on the edited button or on the designer's root component. Three flag
 * editors show a drop-down checked list with one box per enum flag: they turn the incoming enum
 * value into check states, then build a new enum value from the check states once the drop-down
 * closes. Each checked-list editor builds one CheckedListBox in its constructor and reuses it for
 * every edit, so list positions and flag indexes must stay in the same order.
 */
namespace ObroVik.MSO
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using Office = Microsoft.Office.Core;

    using System.Diagnostics.CodeAnalysis;

    #region OBDELIXCommandBarPopupControlCollectionEditor

    /// <summary>
    /// Collection editor whose items can be any of the five command bar control types set in the
    /// constructor; it restyles the base form and sends nested edits to a fresh editor.
    /// </summary>
    internal class OBDELIXCommandBarPopupControlCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Item types offered when adding; set once in the constructor and returned unchanged by
        /// CreateNewItemTypes.
        /// </summary>
        private Type[] types = null;
        /// <summary>
        /// Form most recently built by CreateCollectionForm; EditValue checks whether it is still
        /// on screen.
        /// </summary>
        private CollectionForm collectionForm = null;
        /// <summary>
        /// Collection type given to the constructor, kept so EditValue can create a second editor
        /// for the same type.
        /// </summary>
        private Type collectionType = null;

        public OBDELIXCommandBarPopupControlCollectionEditor(Type type) : base(type)
        {
            this.collectionType = type;
            // The order here is the order in which the types are offered when adding an item;
            // OBDELIXCommandBarControl itself is listed too, so a plain control can also be added.
            this.types = new Type[] { 
                                        typeof(OBDELIXCommandBarButton), 
                                        typeof(OBDELIXCommandBarComboBox), 
                                        typeof(OBDELIXCommandBarEdit),
                                        typeof(OBDELIXCommandBarPopup),
                                        typeof(OBDELIXCommandBarControl)
                                    };
        }

        /// <summary>
        /// Overriding this lets the Add button offer several item types instead of only the
        /// collection's declared item type.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            return this.types;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // When this editor's own form is already showing, as when an item inside it opens the
            // same kind of collection again, the nested edit goes to a new editor instance with
            // its own form rather than reusing the open one.
            if (this.collectionForm != null && this.collectionForm.Visible)
            {
                OBDELIXCommandBarPopupControlCollectionEditor editor = new OBDELIXCommandBarPopupControlCollectionEditor(this.collectionType);
                return editor.EditValue(context, provider, value);
            }

            // Usual path: the base editor builds its form through CreateCollectionForm and shows
            // it.
            return base.EditValue(context, provider, value);
        }

        protected override CollectionForm CreateCollectionForm()
        {
            // Stored in the field so that EditValue can later tell whether this form is visible.
            this.collectionForm = base.CreateCollectionForm();

            Form frm = this.collectionForm;
            frm.Text = "OBDELIXCommandBarControl Collection Editor";
            // Only direct children of the form are visited, matched by their names inside the base
            // form; children with any other name are left as they are.
            foreach (System.Windows.Forms.Control ctrl in frm.Controls)
            {
                switch (ctrl.Name)
                {
                    case "helpButton":
                        ctrl.Visible = false;
                        break;
                    // With Cancel hidden as well, the dialog has one exit button, relabelled Close
                    // below.
                    case "cancelButton":
                        ctrl.Visible = false;
                        break;
                    case "okButton":
                        ctrl.Text = "Close";
                        // The shift is relative to wherever the base form placed the button, so it
                        // depends on the base layout.
                        ctrl.Left += 130;												// correct close button position
                        break;
                    case "membersLabel":
                        ctrl.Text = "Controls";
                        break;
                }
            }

            // Lets the user resize the dialog.
            frm.FormBorderStyle = FormBorderStyle.Sizable;

            return this.collectionForm;
        }
    }

    #endregion

    #region OBDELIXOlFolderPageCollectionEditor

    /// <summary>
    /// Folder page collection editor that restyles the base form like the command bar control
    /// editor but keeps the base item types; the attribute silences the code-analysis rule for
    /// internal classes that appear never to be instantiated.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class OBDELIXOlFolderPageCollectionEditor : CollectionEditor
    {
        private CollectionForm collectionForm = null;
        /// <summary>
        /// Kept so that EditValue can build a second editor for the same collection type.
        /// </summary>
        private Type collectionType = null;

        public OBDELIXOlFolderPageCollectionEditor(Type type)
            : base(type)
        {
            this.collectionType = type;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Same nested-edit check as the command bar control editor, keyed on the
            // collectionForm field.
            if (this.collectionForm != null && this.collectionForm.Visible)
            {
                OBDELIXOlFolderPageCollectionEditor editor = new OBDELIXOlFolderPageCollectionEditor(this.collectionType);
                return editor.EditValue(context, provider, value);
            }

            return base.EditValue(context, provider, value);
        }

        protected override CollectionForm CreateCollectionForm()
        {
            // Same restyling as the command bar control editor, apart from the title and the
            // member list label.
            CollectionForm frm = base.CreateCollectionForm();
            Form f = frm;
            f.Text = "OBDELIXOlFolderPage Collection Editor";
            foreach (System.Windows.Forms.Control ctrl in f.Controls)
            {
                switch (ctrl.Name)
                {
                    case "helpButton":
                        ctrl.Visible = false;
                        break;
                    case "cancelButton":
                        ctrl.Visible = false;
                        break;
                    case "okButton":
                        ctrl.Text = "Close";
                        ctrl.Left += 130;												// correct close button position
                        break;
                    case "membersLabel":
                        // Labels the member list for this collection's items.
                        ctrl.Text = "Pages";
                        break;
                }
            }

            f.FormBorderStyle = FormBorderStyle.Sizable;

            return frm;
        }
    }

    #endregion

    #region OBDELIXImageIndexEditor

    /// <summary>
    /// Property-grid editor for an image index; it paints a small preview of the image at that
    /// index next to the value.
    /// </summary>
    internal class OBDELIXImageIndexEditor : UITypeEditor
    {
        /// <summary>
        /// Returning true makes the grid call PaintValue for each displayed value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        
        public override void PaintValue(PaintValueEventArgs pe)
        {
            Image img = null;
            // The value must be a boxed int; a negative index means no image and leads to the
            // crossed box below.
            int imgIndex = (int)pe.Value;

            ImageList imgList = null;

            // With no edited instance or a negative index, no lookup is done, img stays null and
            // the cross is drawn.
            if (pe.Context.Instance != null && imgIndex >= 0)
            {
                // The designer host gives access to the root component being designed, which is
                // the fallback source of images.
                IDesignerHost host = pe.Context.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (host != null)
                {
                    PropertyDescriptor pd;
                    // Root properties are looked up by name through TypeDescriptor, so any root
                    // type with a property of a matching name is accepted.
                    PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(host.RootComponent);
                    // The lookup order is the button's own ImageList, then the root's Images
                    // property, then the Images property of the root's Parent. The root branches
                    // are chosen by whether the property exists, not by what it holds, so an
                    // Images property that returns null ends the search.
                    if (pe.Context.Instance is OBDELIXCommandBarButton && (pe.Context.Instance as OBDELIXCommandBarButton).ImageList != null)
                    {
                        imgList = (pe.Context.Instance as OBDELIXCommandBarButton).ImageList;
                    }
                    else if ((pd = pdc.Find("Images", false)) != null)
                    {
                        //root component has an Images property: use it
                        imgList = (ImageList)pd.GetValue(host.RootComponent);
                    }
                    else if ((pd = pdc.Find("Parent", false)) != null)
                    { 
                        //otherwise use the Images property of the root component's Parent
                        System.Object parent = pd.GetValue(host.RootComponent);
                        PropertyDescriptorCollection pdc2 = TypeDescriptor.GetProperties(parent);
                        // Only the parent's Images property is tried; no further ancestors are
                        // searched.
                        PropertyDescriptor pd2 = pdc2.Find("Images", false);
                        if (pd2 != null)
                        {
                            imgList = (ImageList)pd2.GetValue(parent);
                        }
                    }

                    // An empty list is treated like a missing one and leads to the cross.
                    if (imgList != null && imgList.Images.Count > 0)
                    {
                        // An index past the end is clamped to the last image: with 3 images and
                        // index 5, Images[2] is painted.
                        if (imgList.Images.Count > imgIndex)
                        {
                            img = imgList.Images[imgIndex];
                        }
                        else
                        {
                            img = imgList.Images[imgList.Images.Count - 1];
                        }
                    }
                }
            }

            if (imgIndex < 0 || img == null)
            {
                // Two diagonals, each inset one pixel from the corners, draw a cross that marks
                // "no image" in the preview box.
                pe.Graphics.DrawLine(Pens.Black, pe.Bounds.X + 1, pe.Bounds.Y + 1, pe.Bounds.Right - 1, pe.Bounds.Bottom - 1);
                pe.Graphics.DrawLine(Pens.Black, pe.Bounds.Right - 1, pe.Bounds.Y + 1, pe.Bounds.X + 1, pe.Bounds.Bottom - 1);
                return;
            }

            // The image is scaled to fill the grid's preview rectangle.
            pe.Graphics.DrawImage(img, pe.Bounds);
        }

    }

    #endregion

    #region OBDELIXOfficeHostAppEditor

    /// <summary>
    /// This is a drop-down checkbox list that edits OBDELIXLoadBehavior flags, one checkbox per flag.
    /// </summary>
    internal class OBDELIXLoadBehaviorEditor : UITypeEditor
    {
        /// <summary>
        /// Editor service taken from the latest EditValue call; each call replaces it.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        /// <summary>
        /// One list built here and reused for every edit; positions 0 to 3 are the indexes
        /// EditValue reads and writes.
        /// </summary>
        private CheckedListBox listBox = null;

        public OBDELIXLoadBehaviorEditor()
        {
            this.listBox = new CheckedListBox();
            this.listBox.BorderStyle = BorderStyle.None;

            //adds all the items to windows check box
            this.listBox.BeginUpdate();
            // The item order must match the indexes in EditValue: 0 Connected, 1 LoadAtStartup, 2
            // LoadOnDemand, 3 ConnectFirstTime.
            this.listBox.Items.Add("Connected");
            this.listBox.Items.Add("LoadAtStartup");
            this.listBox.Items.Add("LoadOnDemand");
            this.listBox.Items.Add("ConnectFirstTime");
            this.listBox.EndUpdate();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without an edited instance or a service provider, the value is returned untouched.
            if (context != null && context.Instance != null && provider != null)
            {
                try
                {
                    // If the host gives no drop-down service, nothing is shown and the value comes
                    // back as given.
                    this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                    if (this.edSvc != null)
                    {
                        // The cast throws if the value is not an OBDELIXLoadBehavior, null
                        // included; the catch below reports it and the incoming value is returned.
                        OBDELIXLoadBehavior loadBehavior = (OBDELIXLoadBehavior)value;

                        // A flag counts as set only when all of its bits are in the value; for
                        // example, lbConnected | lbLoadAtStartup checks items 0 and 1 and clears 2
                        // and 3.
                        this.listBox.SetItemCheckState(0, (loadBehavior & OBDELIXLoadBehavior.lbConnected) == OBDELIXLoadBehavior.lbConnected ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(1, (loadBehavior & OBDELIXLoadBehavior.lbLoadAtStartup) == OBDELIXLoadBehavior.lbLoadAtStartup ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(2, (loadBehavior & OBDELIXLoadBehavior.lbLoadOnDemand) == OBDELIXLoadBehavior.lbLoadOnDemand ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(3, (loadBehavior & OBDELIXLoadBehavior.lbConnectFirstTime) == OBDELIXLoadBehavior.lbConnectFirstTime ? CheckState.Checked : CheckState.Unchecked);
                        // Blocks until the user closes the drop-down, so the check states read
                        // below are the user's final choice.
                        this.edSvc.DropDownControl(this.listBox);

                        // The result is rebuilt from lbDisconnected plus each checked flag, so old
                        // bits without a checkbox are not carried over. Continuing the example,
                        // unchecking Connected gives lbDisconnected | lbLoadAtStartup.
                        loadBehavior = OBDELIXLoadBehavior.lbDisconnected;
                        if (this.listBox.GetItemCheckState(0) == CheckState.Checked)
                        {
                            loadBehavior |= OBDELIXLoadBehavior.lbConnected;
                        }
                        if (this.listBox.GetItemCheckState(1) == CheckState.Checked)
                        {
                            loadBehavior |= OBDELIXLoadBehavior.lbLoadAtStartup;
                        }
                        if (this.listBox.GetItemCheckState(2) == CheckState.Checked)
                        {
                            loadBehavior |= OBDELIXLoadBehavior.lbLoadOnDemand;
                        }
                        if (this.listBox.GetItemCheckState(3) == CheckState.Checked)
                        {
                            loadBehavior |= OBDELIXLoadBehavior.lbConnectFirstTime;
                        }
                        // Assigned last, so a failure at any earlier step leaves the incoming
                        // value to be returned.
                        value = loadBehavior;
                    }
                }
                catch(Exception ex) 
                {
                    // Errors are shown to the user rather than passed on to the grid.
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
        {
            // Drop-down style only when a real instance is being edited; otherwise the base style
            // applies.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }
    }

    /// <summary>
    /// This is a drop-down checkbox list for OBDELIXOfficeHostApp flags. It follows the same pattern as
    /// the load behaviour editor.
    /// </summary>
    internal class OBDELIXSupportedAppsEditor : UITypeEditor
    {
        /// <summary>
        /// Editor service from the latest EditValue call, as in the load behaviour editor.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        /// <summary>
        /// Shared list of ten items; index i stands for the i-th flag tested in EditValue.
        /// </summary>
        private CheckedListBox listBox = null;

        public OBDELIXSupportedAppsEditor()
        {
            this.listBox = new CheckedListBox();
            this.listBox.BorderStyle = BorderStyle.None;

            //adds all the items to windows check box
            this.listBox.BeginUpdate();
            // The order, Excel at 0 through Publisher at 9, must match the SetItemCheckState and
            // GetItemCheckState indexes.
            this.listBox.Items.Add("Excel");
            this.listBox.Items.Add("Word");
            this.listBox.Items.Add("Outlook");
            this.listBox.Items.Add("PowerPoint");
            this.listBox.Items.Add("Access");
            this.listBox.Items.Add("Project");
            this.listBox.Items.Add("FrontPage");
            this.listBox.Items.Add("MapPoint");
            this.listBox.Items.Add("Visio");
            this.listBox.Items.Add("Publisher");
            this.listBox.EndUpdate();
            // Fixed height of 180 pixels for the ten-entry drop-down.
            this.listBox.Height = 180;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without an edited instance or a service provider, the value is returned as given.
            if (context != null && context.Instance != null && provider != null)
            {
                try
                {
                    this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                    if (this.edSvc != null)
                    {
                        // The cast throws for anything that is not an OBDELIXOfficeHostApp; the
                        // catch reports it and returns the incoming value.
                        OBDELIXOfficeHostApp apps = (OBDELIXOfficeHostApp)value;

                        // Each box is checked only when all bits of its flag are present; for
                        // example, ohaExcel | ohaOutlook checks items 0 and 2 only.
                        this.listBox.SetItemCheckState(0, (apps & OBDELIXOfficeHostApp.ohaExcel) == OBDELIXOfficeHostApp.ohaExcel ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(1, (apps & OBDELIXOfficeHostApp.ohaWord) == OBDELIXOfficeHostApp.ohaWord ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(2, (apps & OBDELIXOfficeHostApp.ohaOutlook) == OBDELIXOfficeHostApp.ohaOutlook ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(3, (apps & OBDELIXOfficeHostApp.ohaPowerPoint) == OBDELIXOfficeHostApp.ohaPowerPoint ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(4, (apps & OBDELIXOfficeHostApp.ohaAccess) == OBDELIXOfficeHostApp.ohaAccess ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(5, (apps & OBDELIXOfficeHostApp.ohaProject) == OBDELIXOfficeHostApp.ohaProject ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(6, (apps & OBDELIXOfficeHostApp.ohaFrontPage) == OBDELIXOfficeHostApp.ohaFrontPage ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(7, (apps & OBDELIXOfficeHostApp.ohaMapPoint) == OBDELIXOfficeHostApp.ohaMapPoint ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(8, (apps & OBDELIXOfficeHostApp.ohaVisio) == OBDELIXOfficeHostApp.ohaVisio ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(9, (apps & OBDELIXOfficeHostApp.ohaPublisher) == OBDELIXOfficeHostApp.ohaPublisher ? CheckState.Checked : CheckState.Unchecked);
                        // Returns once the drop-down closes; the states read below are the user's
                        // final choice.
                        this.edSvc.DropDownControl(this.listBox);

                        // Rebuilt from ohaUnknown plus the checked flags: with Word and Visio
                        // checked, the result is ohaUnknown | ohaWord | ohaVisio, and unlisted
                        // bits of the old value are dropped.
                        apps = OBDELIXOfficeHostApp.ohaUnknown;
                        if (this.listBox.GetItemCheckState(0) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaExcel;
                        }
                        if (this.listBox.GetItemCheckState(1) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaWord;
                        }
                        if (this.listBox.GetItemCheckState(2) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaOutlook;
                        }
                        if (this.listBox.GetItemCheckState(3) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaPowerPoint;
                        }
                        if (this.listBox.GetItemCheckState(4) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaAccess;
                        }
                        if (this.listBox.GetItemCheckState(5) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaProject;
                        }
                        if (this.listBox.GetItemCheckState(6) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaFrontPage;
                        }
                        if (this.listBox.GetItemCheckState(7) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaMapPoint;
                        }
                        if (this.listBox.GetItemCheckState(8) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaVisio;
                        }
                        if (this.listBox.GetItemCheckState(9) == CheckState.Checked)
                        {
                            apps |= OBDELIXOfficeHostApp.ohaPublisher;
                        }
                        // Set only after the whole rebuild succeeds.
                        value = apps;
                    }
                }
                catch (Exception ex) 
                {
                    // An error is reported in a message box and the incoming value is kept.
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
        {
            // Drop-down only when an instance is being edited; otherwise the base style is used.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }
    }

    #endregion

    #region OBDELIXOlExplorerItemTypesEditor

    /// <summary>
    /// This is a drop-down checkbox list for OBDELIXOlExplorerItemTypes flags, one checkbox per item
    /// type.
    /// </summary>
    internal class OBDELIXOlExplorerItemTypesEditor : UITypeEditor
    {
        /// <summary>
        /// Editor service from the latest EditValue call.
        /// </summary>
        private IWindowsFormsEditorService edSvc = null;
        /// <summary>
        /// Shared list reused across edits; its eight positions line up with the flag indexes in
        /// EditValue.
        /// </summary>
        private CheckedListBox listBox = null;

        public OBDELIXOlExplorerItemTypesEditor()
        {
            this.listBox = new CheckedListBox();
            this.listBox.BorderStyle = BorderStyle.None;

            //adds all the items to windows check box
            this.listBox.BeginUpdate();
            // The order, Mail at 0 through DistributionList at 7, must match the indexes used when
            // setting and reading check states.
            this.listBox.Items.Add("Mail");
            this.listBox.Items.Add("Appointment");
            this.listBox.Items.Add("Contact");
            this.listBox.Items.Add("Task");
            this.listBox.Items.Add("Journal");
            this.listBox.Items.Add("Note");
            this.listBox.Items.Add("Post");
            this.listBox.Items.Add("DistributionList");
            this.listBox.EndUpdate();
            // Fixed height of 150 pixels for the eight-entry drop-down.
            this.listBox.Height = 150;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without an edited instance or a provider, nothing is shown and the value is returned
            // as given.
            if (context != null && context.Instance != null && provider != null)
            {
                try
                {
                    this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                    if (this.edSvc != null)
                    {
                        // The value must be an OBDELIXOlExplorerItemTypes; any other value throws
                        // into the catch below, which keeps the incoming value.
                        OBDELIXOlExplorerItemTypes items = (OBDELIXOlExplorerItemTypes)value;

                        // A box is checked only when every bit of its flag is set; for example,
                        // olMailItem | olTaskItem checks items 0 and 3.
                        this.listBox.SetItemCheckState(0, (items & OBDELIXOlExplorerItemTypes.olMailItem) == OBDELIXOlExplorerItemTypes.olMailItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(1, (items & OBDELIXOlExplorerItemTypes.olAppointmentItem) == OBDELIXOlExplorerItemTypes.olAppointmentItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(2, (items & OBDELIXOlExplorerItemTypes.olContactItem) == OBDELIXOlExplorerItemTypes.olContactItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(3, (items & OBDELIXOlExplorerItemTypes.olTaskItem) == OBDELIXOlExplorerItemTypes.olTaskItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(4, (items & OBDELIXOlExplorerItemTypes.olJournalItem) == OBDELIXOlExplorerItemTypes.olJournalItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(5, (items & OBDELIXOlExplorerItemTypes.olNoteItem) == OBDELIXOlExplorerItemTypes.olNoteItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(6, (items & OBDELIXOlExplorerItemTypes.olPostItem) == OBDELIXOlExplorerItemTypes.olPostItem ? CheckState.Checked : CheckState.Unchecked);
                        this.listBox.SetItemCheckState(7, (items & OBDELIXOlExplorerItemTypes.olDistributionListItem) == OBDELIXOlExplorerItemTypes.olDistributionListItem ? CheckState.Checked : CheckState.Unchecked);
                        // Blocks until the drop-down closes, then the check states are read back.
                        this.edSvc.DropDownControl(this.listBox);

                        // Rebuilt from olUnknownItem plus each checked flag: with Contact and Note
                        // checked, the result is olUnknownItem | olContactItem | olNoteItem.
                        items = OBDELIXOlExplorerItemTypes.olUnknownItem;
                        if (this.listBox.GetItemCheckState(0) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olMailItem;
                        }
                        if (this.listBox.GetItemCheckState(1) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olAppointmentItem;
                        }
                        if (this.listBox.GetItemCheckState(2) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olContactItem;
                        }
                        if (this.listBox.GetItemCheckState(3) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olTaskItem;
                        }
                        if (this.listBox.GetItemCheckState(4) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olJournalItem;
                        }
                        if (this.listBox.GetItemCheckState(5) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olNoteItem;
                        }
                        if (this.listBox.GetItemCheckState(6) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olPostItem;
                        }
                        if (this.listBox.GetItemCheckState(7) == CheckState.Checked)
                        {
                            items |= OBDELIXOlExplorerItemTypes.olDistributionListItem;
                        }
                        // Assigned only after every flag has been read, so an earlier failure
                        // returns the original value.
                        value = items;
                    }
                }
                catch (Exception ex)
                {
                    // An error is reported in a message box instead of reaching the grid.
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A drop-down is offered only when an instance is being edited; otherwise the base
            // style applies.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }
    }

    #endregion

}
