/*
 * Adds an Outlook add-in that puts a single icon button on a temporary Explorer command bar;
 * clicking it opens a new, non-modal duplicate-removal window bound to the host Outlook
 * application. Two static members are shared with that window and outlive it: the compare-field
 * choices, which the constructor seeds with Subject and Body, and the list of folders picked for
 * scanning. The COM register and unregister hooks hand off to the add-in framework.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using LicenseControl;
using AddinExpress;

#endregion

namespace RemoveDuplicates
{
    #region Read me for Add-in installation and setup information.
    // When run, the Add-in wizard prepared the registry for the Add-in.
    // At a later time, if the Add-in becomes unavailable for reasons such as:
    //   1) You moved this project to a computer other than which is was originally created on.
    //   2) You chose 'Yes' when presented with a message asking if you wish to remove the Add-in.
    //   3) You add new commands or modify commands already defined.
    // You will need to re-register the Add-in by building the RemoveDuplicatesSetup project, 
    // right click the project in the Solution Explorer, then choose install.
    #endregion

    [
        ProgId("RemoveDuplicates.AddinModule"),
        Guid("53D5B771-BB3A-47EE-B01E-5DCE7EB22EBB")
    ]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.MSO.ADXOlExplorerCommandBar adxOlExplorerBar;
        private AddinExpress.MSO.ADXCommandBarButton adxBtnShowDlg;
        /// <summary>
        /// Static, so every window opened in this session reads and writes the same choices; the
        /// window restores its checkboxes from here and saves them back when a run starts.
        /// </summary>
        public static AddinModule.CheckedFields m_CheckedFields;

        public struct mailFolders
        {
            /// <summary>
            /// Backslash-separated folder path as shown in the browser tree, e.g.
            /// "Mailbox\Inbox\Sub".
            /// </summary>
            public string sPath;
            public Outlook.MAPIFolder olFolder;
        }
        /// <summary>
        /// Refilled by the window each time folders are chosen; a run takes its own copy of it at
        /// start.
        /// </summary>
        public static List<mailFolders> m_lstMailFolders = new List<mailFolders>();
        
        public struct CheckedFields
        {
            public bool bSubject;
            public bool bBody;
            public bool bFrom;
            public bool bTo;
            public bool bSent;
            public bool bAttachments;
        }

        private System.ComponentModel.IContainer components;
        public AddinModule()
        {
            InitializeComponent();
            Reg.RegStart("DAA12F5E-7EF5-41D7-AA83-C5D3B1196CF3", 1);
            // Only Subject and Body start checked; the other struct fields keep their default of
            // false.
            m_CheckedFields.bSubject = m_CheckedFields.bBody = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxOlExplorerBar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.adxBtnShowDlg = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "remove duplicates.bmp");
            this.imageList1.Images.SetKeyName(1, "about.bmp");
            // 
            // adxOlExplorerBar
            // 
            this.adxOlExplorerBar.CommandBarName = "RemoveDuplicates";
            this.adxOlExplorerBar.CommandBarTag = "bfd08bf7-9949-4ff7-9cfa-201e5fd1ecd9";
            this.adxOlExplorerBar.Controls.Add(this.adxBtnShowDlg);
            this.adxOlExplorerBar.Temporary = true;
            this.adxOlExplorerBar.UpdateCounter = 11;
            // 
            // adxBtnShowDlg
            // 
            this.adxBtnShowDlg.Caption = "adxCommandBarButton1";
            this.adxBtnShowDlg.ControlTag = "712b7951-ecb6-49fd-9b4b-4dc4751e870a";
            this.adxBtnShowDlg.Image = 0;
            this.adxBtnShowDlg.ImageList = this.imageList1;
            this.adxBtnShowDlg.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxBtnShowDlg.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.adxBtnShowDlg.Temporary = true;
            this.adxBtnShowDlg.TooltipText = "Remove Duplicates";
            this.adxBtnShowDlg.UpdateCounter = 17;
            this.adxBtnShowDlg.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxBtnShowDlg_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "RemoveDuplicates";
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

        }

        /// <summary>
        /// Creates the container lazily, so callers never get null even before InitializeComponent
        /// has run.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called by COM registration tools; all the work is delegated to the framework.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        public Outlook._Application OutlookApp
        {
            // The "as" cast yields null when the host is not an Outlook application object.
            get { return this.HostApplication as Outlook._Application; }
        }

        private void adxBtnShowDlg_Click(object sender)
        {
            // Each click opens a fresh, non-modal window, so several can be open at once.
            frmMain frmMy = new frmMain(this.OutlookApp);
            frmMy.Show();

        }

    }
}
