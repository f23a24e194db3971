/*
 * Adds a temporary Outlook explorer toolbar with a single icon button, visible only for contact
 * folders, that opens the frmDDC form on the running Outlook instance. The module also holds
 * static shared state: a list pairing folder paths with MAPI folders, and a set of per-field flags
 * whose first-name, last-name and email entries the constructor turns on.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using AddinExpress.MSO;
using System.ComponentModel; // Add-in Express 
using System.Runtime.InteropServices;
namespace DeleteDuplicateContacts
{
    /// <summary>
    ///   Add-in Express automation module class
    /// </summary>
    /// 
    [ProgId("DeleteDuplicateContacts.AddinModule")]
    [Guid("1852452B-1C25-4FD4-8912-6FCB28BF90F3")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        private AddinExpress.MSO.ADXOlExplorerCommandBar adxOlExplorerBar;
        private AddinExpress.MSO.ADXCommandBarButton adxBtnShowDlg;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;

        public AddinModule()
        {
            InitializeComponent();
            LicenseControl.Reg.RegStart("DAA12F5E-7EF5-41D7-AA83-C5D3B1196CF3", 1);
            // Struct fields default to false, so only these three flags start on and the other
            // nine stay off.
            m_CheckedFields.bEmail = m_CheckedFields.bLastName = m_CheckedFields.bFirstName = true;
            
        }

        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxOlExplorerBar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.adxBtnShowDlg = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // adxOlExplorerBar
            // 
            this.adxOlExplorerBar.CommandBarName = "DeleteDuplicateContacts";
            this.adxOlExplorerBar.CommandBarTag = "6bafa69d-f10e-4d2c-80e1-af61fa164f05";
            this.adxOlExplorerBar.Controls.Add(this.adxBtnShowDlg);
            this.adxOlExplorerBar.ItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olContactItem;
            this.adxOlExplorerBar.Temporary = true;
            this.adxOlExplorerBar.UpdateCounter = 13;
            // 
            // adxBtnShowDlg
            // 
            this.adxBtnShowDlg.Caption = "adxCommandBarButton1";
            this.adxBtnShowDlg.ControlTag = "016ec0f0-3937-4d64-8ee9-d8151ffce731";
            this.adxBtnShowDlg.Image = 0;
            this.adxBtnShowDlg.ImageList = this.imageList1;
            this.adxBtnShowDlg.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxBtnShowDlg.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olContactItem;
            this.adxBtnShowDlg.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.adxBtnShowDlg.Temporary = true;
            this.adxBtnShowDlg.TooltipText = "Delete Dublicate Contacts";
            this.adxBtnShowDlg.UpdateCounter = 17;
            this.adxBtnShowDlg.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxBtnShowDlg_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DDC.bmp");
            this.imageList1.Images.SetKeyName(1, "about.bmp");
            // 
            // AddinModule
            // 
            this.AddinName = "DeleteDuplicateContacts";
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container on demand so callers never get null, even before
            // InitializeComponent has run.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Runs when the assembly is registered for COM and hands registration to Add-in Express.
        /// </summary>
        [ComRegisterFunction]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        #endregion
        /// <summary>
        /// Static, so it is one list for the whole process, with each entry pairing a path string
        /// with its folder object.
        /// </summary>
        public static List<contactFolders> m_lstContactFolders = new List<contactFolders>();
        public struct contactFolders 
        { 
            public string sPath ;
            public Outlook.MAPIFolder olFolder;
        }

        /// <summary>
        /// The 'as' cast gives null rather than throwing when the host is not Outlook.
        /// </summary>
        public Outlook._Application OutlookApp { get { return (HostApplication as Outlook._Application); } }

        public struct CheckedFields
        {
            public bool bFirstName;
            public bool bLastName;
            public bool bCompanyName;
            public bool bBusinessAddress;
            public bool bHomeAddress;
            public bool bHomePhone;
            public bool bEmail;
            public bool bNotes;
            public bool bMobile;
            public bool bFileAs;
            public bool bBusinessPhone;
            public bool bBusinessFax;
        }
        public static CheckedFields m_CheckedFields;
        
        private void adxBtnShowDlg_Click(object sender)
        {
            // A new form is built on every click, and Show is modeless, so the click returns at
            // once and several forms can be open together.
            Delete_Duplicate_Contacts.frmDDC DDC = new Delete_Duplicate_Contacts.frmDDC(OutlookApp);
            DDC.Show();
        }

        
    }
}
