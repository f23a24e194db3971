/*
 * Outlook add-in module that adds a one-button toolbar to the explorer window and prints incoming
 * mail. The button opens the print setup dialog, which saves settings through XMLWorker. On each
 * NewMailEx event the handler reloads those settings, asks RulesChecker whether the message
 * qualifies, and hands printing to DoPrint on background threads. Nothing is cached between
 * messages, so settings saved in the dialog apply to the next mail that arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

namespace AutomaticOutlookPrint
{
    /// <summary>
    /// Add-in Express Outlook Add-in Module
    /// </summary>
    [GuidAttribute("E8122A1A-D1F1-4470-B77E-22D39492C35E"), ProgIdAttribute("AutomaticOutlookPrint.AddinModule")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        private ADXOlExplorerCommandBar tbPrintSetup;
        private ADXCommandBarButton btnPrintSetup;
        private ImageList imageList1;
        /// <summary>
        /// Raises NewMailEx, which InitializeComponent routes to adxOutlookEvents_NewMailEx.
        /// </summary>
        private ADXOutlookAppEvents adxOutlookEvents;
        private System.ComponentModel.IContainer components;

        public AddinModule():
            base()
        {
            InitializeComponent();
            LicenseControl.Reg.RegStart("DAA12F5E-7EF5-41D7-AA83-C5D3B1196CF3", 1);
        }

        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container on the first request if it is still null, then returns the
            // same instance on later calls.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        [ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.tbPrintSetup = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.btnPrintSetup = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            // 
            // tbPrintSetup
            // 
            this.tbPrintSetup.CommandBarName = " Automatic Outlook Print";
            this.tbPrintSetup.CommandBarTag = "4140fffc-126b-4666-99dc-c13d2548199a";
            ((AddinExpress.MSO.ADXBaseControlCollection)(this.tbPrintSetup.Controls)).Add(this.btnPrintSetup);
            this.tbPrintSetup.Temporary = true;
            this.tbPrintSetup.UpdateCounter = 9;
            // 
            // btnPrintSetup
            // 
            this.btnPrintSetup.ControlTag = "01908e8b-9307-4b4f-811a-8b4299586893";
            this.btnPrintSetup.Image = 0;
            this.btnPrintSetup.ImageList = this.imageList1;
            this.btnPrintSetup.ImageTransparentColor = System.Drawing.Color.Black;
            this.btnPrintSetup.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.btnPrintSetup.Temporary = true;
            this.btnPrintSetup.TooltipText = "Setup";
            this.btnPrintSetup.UpdateCounter = 9;
            this.btnPrintSetup.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnPrintSetup_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "printer_preferences.bmp");
            this.imageList1.Images.SetKeyName(1, "about.bmp");
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.NewMailEx += new AddinExpress.MSO.ADXOlNewMailEx_EventHandler(this.adxOutlookEvents_NewMailEx);
            // 
            // AddinModule
            // 
            this.AddinName = "AutomaticOutlookPrint";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

        }
        #endregion

        #region Add-in Express automatic code

        public Outlook._Application OutlookApp
        {
            get
            {
                // The as cast yields null when the host is not an Outlook application object.
                return (this.HostApplication as Outlook._Application);
            }
        }

        private void btnPrintSetup_Click(object sender)
        {
            frmPrintSetup setup = new frmPrintSetup();
            setup.ShowDialog();
        }

        private void adxOutlookEvents_NewMailEx(object sender, string entryIDCollection)
        {
            try
            {
                // The ID string is resolved through the active explorer's session and cast to a
                // mail item; an item that is not mail makes the cast throw.
                Outlook.MailItem mail = (Outlook.MailItem)OutlookApp.ActiveExplorer().Session.GetItemFromID(entryIDCollection, null);
                XMLWorker.Config config = new XMLWorker.Config();
                XMLWorker work = new XMLWorker();
                
                // Settings are read from file on every new message rather than kept in a field.
                config = work.LoadConfigFile();

                RulesChecker ruleCheck = new RulesChecker();
                DoPrint printing        = new DoPrint();
                
                // Three gates apply in order: the master switch, then the rule check, then each
                // output flag on its own. A message can therefore get its body printed, its
                // attachments printed, both or neither.
                if (config.bPrintAutomatically)
                {
                    if(ruleCheck.CheckRule(config, mail))
                    {
                        if (config.bPrintEmails)
                        {
                            // Each job runs on its own thread, which is started and never joined.
                            // The event handler returns at once, and the two jobs may overlap on
                            // the same mail item.
                            Thread printEmailThread = new Thread(() => printing.PrintEmail(mail));
                            printEmailThread.Start();
                        }

                        if (config.bPrintWithFileType)
                        {
                            Thread printAttachThread = new Thread(() => printing.PrintAttachments(mail));
                            printAttachThread.Start();
                        }
                    }
                }
            }
            catch
            {
            }

        }
        #endregion
    }
}
