/*
 * Copies outgoing Outlook mail to a configured address and gives the user a toolbar button that
 * opens the setup window. InitializeComponent builds an explorer command bar with one button and
 * an application-events component in a single container, and hooks the button's Click and the
 * ItemSend event. It runs before the licensing call in the constructor, so the hooks are in place
 * whatever that call does. The send handler makes a fresh XMLWorker and calls LoadDefConfig on
 * each send, so the module keeps no settings between mails. That handler also makes a new
 * RulesChecker to decide whether CC, BCC or both get the address.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;

namespace AlwaysCarbonCopy
{
    /// <summary>
    /// Add-in Express Outlook Add-in Module
    /// </summary>
    [GuidAttribute("A4F4ED6D-F803-4FED-B9CE-23D3FCF7CE50"), ProgIdAttribute("AlwaysCarbonCopy.AddinModule")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        private ADXOlExplorerCommandBar tbAlwaysCC;
        private ADXCommandBarButton btnSetup;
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
            // This creates a container only if none is set yet; InitializeComponent always assigns
            // a new one, so the controls live in the container it made.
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
            this.tbAlwaysCC = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.btnSetup = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            // 
            // tbAlwaysCC
            // 
            this.tbAlwaysCC.CommandBarName = "Always Carbon Copy";
            this.tbAlwaysCC.CommandBarTag = "e16dabee-fe6a-47ca-857f-1583f8ea56ba";
            this.tbAlwaysCC.Controls.Add(this.btnSetup);
            this.tbAlwaysCC.Temporary = true;
            // 
            // btnSetup
            // 
            this.btnSetup.ControlTag = "7ac46bfc-4e7a-49a1-ab21-9eaf0410e08b";
            this.btnSetup.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.btnSetup.Temporary = true;
            this.btnSetup.TooltipText = "Setup";
            this.btnSetup.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnSetup_Click);
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookEvents_ItemSend);
            // 
            // AddinModule
            // 
            this.AddinName = "AlwaysCarbonCopy";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

        }
        #endregion

        public Outlook._Application OutlookApp
        {
            get
            {
                // This is null when the host object is not an Outlook application, because 'as'
                // gives null instead of throwing.
                return (this.HostApplication as Outlook._Application);
            }
        }

        private void btnSetup_Click(object sender)
        {
            // The setup window reads the contacts through the module.
            frmAlwaysCCSetup setup = new frmAlwaysCCSetup();
            setup.m_master = this;
            // A new window is made on each click, and ShowDialog blocks until it closes, so no
            // window state carries between openings.
            setup.ShowDialog();
        }

        /// <summary>
        /// When the common settings say insert automatically and give an address, each recipient
        /// in To is checked with its CC rules and its BCC rules (a recipient without a rule of his
        /// own gets Default's); the address is added once to CC and/or BCC when any check passes.
        /// </summary>
        private void adxOutlookEvents_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            // The empty catch swallows any failure, so the mail goes out as it stood at that
            // moment, possibly with CC changed but BCC not.
            try
            {
                // For any sent item that is not a MailItem, 'as' leaves mail null, and the handler
                // returns before touching it.
                Outlook.MailItem mail = e.Item as Outlook.MailItem;
                XMLWorker xml = new XMLWorker();
                xml.LoadDefConfig();
                // The settings are loaded before the mail is checked. An empty SendTo or a cleared
                // insert flag leaves the mail unchanged.
                if (mail == null || !xml.InsertAutomatically || string.IsNullOrEmpty(xml.SendTo))
                    return;

                RulesChecker checker = new RulesChecker();
                bool bCC = false, bBCC = false;
                foreach (string sTo in (mail.To ?? "").Split(new char[] { checker.Separator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Rules are stored under lower-case addresses.
                    string sUser = sTo.Trim().ToLower();
                    // Compound |= evaluates CheckRules for every recipient, both CC and BCC, even
                    // after a flag is already true.
                    bCC |= checker.CheckRules(sUser, true, mail);
                    bBCC |= checker.CheckRules(sUser, false, mail);
                }

                // The address is appended after the separator and a space, at most once per send,
                // however many recipients matched.
                if (bCC)
                    mail.CC = string.IsNullOrEmpty(mail.CC) ? xml.SendTo : mail.CC + checker.Separator + " " + xml.SendTo;
                if (bBCC)
                    mail.BCC = string.IsNullOrEmpty(mail.BCC) ? xml.SendTo : mail.BCC + checker.Separator + " " + xml.SendTo;
            }
            catch
            {
            }
        }
    }
}
