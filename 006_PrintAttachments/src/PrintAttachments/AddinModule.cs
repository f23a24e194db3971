/*
 * Adds a "Print Attachments" popup with four commands to Outlook's explorer command bar, and binds
 * each command to a keyboard shortcut. The three print commands each start a worker thread running
 * PrintMails with two flags. PrintMails uses WMI to make the chosen printer the default, then
 * prints each selected mail, optionally through a temporary copy whose body gets a footer listing
 * the attachments and any zip contents. It also saves each attachment under the user profile,
 * prints it through the shell or Paint, and then restores the default printer. Shortcut texts are
 * kept in config.xml under the profile: they are loaded at startup and saved at shutdown, or when
 * an explorer closes after a finished print run.
 */
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AddinExpress.MSO;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

using System.Management;

namespace PrintAttachments
{
    /// <summary>
    ///   ADX Outlook Addin.
    /// </summary>
    [GuidAttribute("D8632996-9F46-4939-80EA-8E3A137AA657"), ProgId("PrintAttachments.AddinModule")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Heading placed before the attachment list in a printed mail's footer; public static, so
        /// any class can change it and every instance sees the change.
        /// </summary>
        public static string m_sFooter = "Attached files:";
        /// <summary>
        /// When false, or when a mail has no attachments, PrintMails prints the mail itself with no
        /// footer.
        /// </summary>
        public static bool m_bAddFooter = true;


        public static int m_selectedPrinter = 0;
        /// <summary>
        /// Printer DeviceId that PrintMails makes the system default before printing; an empty
        /// string leaves the default as it is.
        /// </summary>
        public static string m_sSelectedPrinter = "";
        /// <summary>
        /// Filled at startup from PrinterSettings, so it can be restored after each print run and
        /// again at shutdown.
        /// </summary>
        public static string m_sSystemDefaultPrinter = "";

        // ADX COM Registration Functions

        [ComRegisterFunction]
        public static void AddinRegister(Type t)
        {
            ADXRegister(t);
        }

        [ComUnregisterFunction]
        public static void AddinUnregister(Type t)
        {
            ADXUnregister(t);
        }

        private ADXOlExplorerCommandBar adxBarPrintAtts;
        private System.Windows.Forms.ImageList imageList1;
        private ADXCommandBarPopup adxPopup;
        public ADXCommandBarButton btnMails;
        public ADXCommandBarButton btnAttachments;
        public ADXCommandBarButton btnAll;
        public ADXCommandBarButton btnSettings;
        private ADXOutlookAppEvents adxOutlookEvents;

        /// <summary>
        /// Keyboard shortcuts that run the same code as the four buttons; their ShortcutText is set
        /// at startup from the strings below.
        /// </summary>
        public ADXKeyboardShortcut adxSCMails;
        public ADXKeyboardShortcut adxSCAtts;
        public ADXKeyboardShortcut adxSCAll;
        public ADXKeyboardShortcut adxSCSettings;

        /// <summary>
        /// Shortcut texts stored as the emails, attachments, all and settings attributes of
        /// config.xml; they stay empty unless LoadXMLConfig succeeds.
        /// </summary>
        public string m_sEMailsShortCut = "";
        public string m_sAttsShortCut = "";
        public string m_sAllShortCut = "";
        public string m_sSettingsShortCut = "";
        /// <summary>
        /// Folder holding config.xml; SaveXMLConf creates it when it is missing.
        /// </summary>
        private string m_sConfigFilePath = Environment.GetEnvironmentVariable("USERPROFILE") + @"\Application Data\Print attachments";

        /// <summary>
        /// Last print thread started; ExplorerClose checks it. Each new command replaces it without
        /// waiting for the previous thread.
        /// </summary>
        public static Thread PrintThread = null;

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public AddinModule()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();

            LicenseControl.Reg.RegStart("DAA12F5E-7EF5-41D7-AA83-C5D3B1196CF3", 1);
        }

        /// <summary>
        ///   Required by Designer
        /// </summary>
        /// <returns></returns>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container on demand if the designer code has not yet done so.
            if (this.components == null)
                this.components = new System.ComponentModel.Container();
            return this.components;
        }

        /// <summary>
        ///   Required by Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxBarPrintAtts = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.adxPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.btnMails = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnAttachments = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.btnAll = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.btnSettings = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxSCMails = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            this.adxSCAtts = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            this.adxSCAll = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            this.adxSCSettings = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            // 
            // adxBarPrintAtts
            // 
            this.adxBarPrintAtts.CommandBarName = "PrintAttachments";
            this.adxBarPrintAtts.CommandBarTag = "88394667-2fbf-4fee-ab1a-399bccd5bcbb";
            this.adxBarPrintAtts.Controls.Add(this.adxPopup);
            this.adxBarPrintAtts.Temporary = true;
            this.adxBarPrintAtts.UpdateCounter = 19;
            // 
            // adxPopup
            // 
            this.adxPopup.Caption = "Print Attachments";
            this.adxPopup.Controls.Add(this.btnMails);
            this.adxPopup.Controls.Add(this.btnAttachments);
            this.adxPopup.Controls.Add(this.btnAll);
            this.adxPopup.Controls.Add(this.btnSettings);
            this.adxPopup.ControlTag = "f12434f7-7c26-4725-95a0-580e5bd037b6";
            this.adxPopup.Temporary = true;
            this.adxPopup.UpdateCounter = 5;
            // 
            // btnMails
            // 
            this.btnMails.Caption = "Print eMails Only";
            this.btnMails.ControlTag = "99161238-68f6-4fdd-aca7-8741d1d7da6e";
            this.btnMails.Image = 0;
            this.btnMails.ImageList = this.imageList1;
            this.btnMails.ImageTransparentColor = System.Drawing.Color.Black;
            this.btnMails.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnMails.Temporary = true;
            this.btnMails.UpdateCounter = 24;
            this.btnMails.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnMails_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mail_only.bmp");
            this.imageList1.Images.SetKeyName(1, "atts.bmp");
            this.imageList1.Images.SetKeyName(2, "print_all.bmp");
            this.imageList1.Images.SetKeyName(3, "settings.bmp");
            this.imageList1.Images.SetKeyName(4, "about.bmp");
            // 
            // btnAttachments
            // 
            this.btnAttachments.Caption = "Print Attachments Only";
            this.btnAttachments.ControlTag = "713e7a8a-3b8c-4661-b5a8-bee581d90e86";
            this.btnAttachments.Image = 1;
            this.btnAttachments.ImageList = this.imageList1;
            this.btnAttachments.ImageTransparentColor = System.Drawing.Color.Black;
            this.btnAttachments.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnAttachments.Temporary = true;
            this.btnAttachments.UpdateCounter = 17;
            this.btnAttachments.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnAttachments_Click);
            // 
            // btnAll
            // 
            this.btnAll.Caption = "Print eMails with Attachments";
            this.btnAll.ControlTag = "3f91aef7-7d4c-4c2f-8d5e-cf0e5d5c2e78";
            this.btnAll.Image = 2;
            this.btnAll.ImageList = this.imageList1;
            this.btnAll.ImageTransparentColor = System.Drawing.Color.Black;
            this.btnAll.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnAll.Temporary = true;
            this.btnAll.UpdateCounter = 18;
            this.btnAll.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnAll_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Caption = "Settings";
            this.btnSettings.ControlTag = "8a85c040-1719-4f04-a62f-feeaf221aa29";
            this.btnSettings.Image = 3;
            this.btnSettings.ImageList = this.imageList1;
            this.btnSettings.ImageTransparentColor = System.Drawing.Color.Black;
            this.btnSettings.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnSettings.Temporary = true;
            this.btnSettings.UpdateCounter = 19;
            this.btnSettings.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnSettings_Click);
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.ExplorerClose += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerClose);
            // 
            // adxSCMails
            // 
            this.adxSCMails.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxSCMails.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.adxSCMails_Action);
            // 
            // adxSCAtts
            // 
            this.adxSCAtts.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxSCAtts.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.adxSCAtts_Action);
            // 
            // adxSCAll
            // 
            this.adxSCAll.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxSCAll.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.adxSCAll_Action);
            // 
            // adxSCSettings
            // 
            this.adxSCSettings.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxSCSettings.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.adxSCSettings_Action);
            // 
            // AddinModule
            // 
            this.AddinName = "PrintAttachments";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
        }

        /// <summary>
        ///   Gets an instance of Outlook Application
        /// </summary>
        public Outlook._Application OutlookApp
        {
            get
            {
                // The "as" cast yields null when the host is not Outlook, so callers that
                // dereference it throw; PrintMails catches that.
                return this.HostApplication as Outlook._Application;
            }
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        private static void SetAsDefaultPrinter(String printerDevice)
        {
            // Backslashes and single quotes are escaped because the name is embedded in a
            // single-quoted WMI object path; for example \\srv\laser becomes \\\\srv\\laser. A
            // null name becomes empty.
            String escapedDevice = (printerDevice ?? "").Replace(@"\", @"\\").Replace("'", @"\'");
            String name = @"win32_printer.DeviceId='" + escapedDevice + "'";
            using (ManagementObject printer = new ManagementObject(name))
            {
                // Calls Win32_Printer's SetDefaultPrinter through WMI and ignores the returned
                // parameters; an unknown printer makes the call throw, and every caller swallows
                // that.
                ManagementBaseObject outParams = printer.InvokeMethod("SetDefaultPrinter", null, null);
            }
        }

        /// <summary>
        /// Prints one file by starting an external program, then waits a bounded time for it.
        /// </summary>
        private void PrintFile(string file)
        {
            Process myProcess = new Process();
            myProcess.StartInfo.UseShellExecute = true;
            myProcess.EnableRaisingEvents = false;

            myProcess.StartInfo.FileName = file;
            // The extension is matched case-sensitively after the dot is trimmed: "photo.JPG"
            // yields "JPG", which misses the image cases and falls to the shell print verb.
            switch (System.IO.Path.GetExtension(myProcess.StartInfo.FileName).TrimStart('.'))
            {
                case "jpg":
                case "jpeg":
                case "bmp":
                case "png":
                case "gif":
                case "tiff":
                    {
                        // Paint's /pt switch prints the image to the default printer, which is why
                        // PrintMails switches the default printer first.
                        myProcess.StartInfo.FileName = "mspaint";
                        myProcess.StartInfo.Arguments = "\"" + file + "\" /pt";
                        break;
                    }
                case "pdf":
                    {
                        // PDFs use the shell "print" verb of the registered handler, with "/h"
                        // passed as an extra argument.
                        myProcess.StartInfo.Arguments = "/h";
                        myProcess.StartInfo.Verb = "print";
                        break;
                    }
                default:
                    {
                        myProcess.StartInfo.Verb = "print";
                        break;
                    }
            }

            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            myProcess.Start();

            // Waits at most ten seconds; a program still running after that is killed, so one file
            // never blocks the worker thread for longer.
            myProcess.WaitForExit(10000);

            if (!myProcess.HasExited)
                myProcess.Kill();
        }
        /// <summary>
        /// Runs on a worker thread: bMails prints mail bodies, bAtts prints attachments, and both
        /// flags together do both for each mail in turn.
        /// </summary>
        private void PrintMails( bool bMails, bool bAtts)
        {
            try
            {
                // Reading the selection throws when there is no active explorer; that case gets
                // the same message as an empty selection.
                if (((Outlook._Explorer)this.OutlookApp.ActiveExplorer()).Selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please, select e-mails first", "Print Attachments Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Please, select e-mails first", "Print Attachments Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Working folder for saved attachments; it is deleted after each mail's
                // attachments are printed.
                string sDir = Environment.GetEnvironmentVariable("USERPROFILE") +  "\\Print Attachments";

                // The default printer is switched only when a printer was chosen; if the switch
                // fails, printing goes to the current default.
                if (((Outlook._Explorer)this.OutlookApp.ActiveExplorer()).Selection.Count > 0 && m_sSelectedPrinter != "")
                {
                    try
                    {
                        SetAsDefaultPrinter(m_sSelectedPrinter);
                    }
                    catch { }
                }

                // Outlook collections are 1-based, so i runs from 1 to Count inclusive.
                for (int i = 1; i <= ((Outlook._Explorer)this.OutlookApp.ActiveExplorer()).Selection.Count; i++)
                {
                    // Items that are not mails, such as meeting requests or reports, are passed over.
                    Outlook.MailItem email = ((Outlook._Explorer)this.OutlookApp.ActiveExplorer()).Selection.Item(i) as Outlook.MailItem;
                    if (email == null)
                        continue;

                    if (bMails)
                    {
                        if (m_bAddFooter == true && email.Attachments.Count > 0)
                        {
                            string sAttachments = "";
                            for (int j = 1; j <= email.Attachments.Count; j++)
                            {
                                // Each attachment adds a "- name" line; a.pdf and b.zip holding
                                // x.txt give "\n- a.pdf\n- b.zip which contains:\n\t- x.txt".
                                sAttachments += "\n- " + email.Attachments.Item(j).FileName;

                                // Matched case-sensitively, so "B.ZIP" is listed without its
                                // contents.
                                if (System.IO.Path.GetExtension(email.Attachments.Item(j).FileName) == ".zip")
                                {
                                    try
                                    {
                                        string zipName = System.IO.Path.GetFileName(email.Attachments.Item(j).FileName);
                                        // The folder name drops the four characters of ".zip":
                                        // "b.zip" becomes sDir\b.
                                        string dir = sDir + @"\" + zipName.Substring(0, zipName.Length - 4);
                                        System.IO.Directory.CreateDirectory(dir);
                                        string zfile = dir + @"\" + zipName;

                                        email.Attachments.Item(j).SaveAsFile(zfile);

                                        ExtractZipInto(zfile, dir);

                                        // Only top-level files are listed; the saved zip sits in
                                        // the same folder and is skipped by name.
                                        string[] filesInDir = System.IO.Directory.GetFiles(dir);
                                        sAttachments += " which contains:";

                                        for (int x = 0; x < filesInDir.Length; x++)
                                            if (System.IO.Path.GetFileName(filesInDir[x]) != zipName)
                                                sAttachments += "\n\t- " + System.IO.Path.GetFileName(filesInDir[x]);

                                        // The extraction folder is removed after listing; any
                                        // failure in this block only leaves the zip without a
                                        // contents list.
                                        DeleteDir(dir);
                                    }
                                    catch { }
                                }
                            }

                            Outlook.MailItem printItem = (Outlook.MailItem)this.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Add(Outlook.OlItemType.olMailItem);
                            // The footer goes onto a copy, so the original mail's body is never
                            // changed; the copy is saved before printing.
                            printItem = email.Copy() as Outlook.MailItem;
                            printItem.Body = email.Body + "\n\n" + m_sFooter + sAttachments;
                            printItem.Save();

                            printItem.PrintOut();
                            // The marker subject lets the deleted copy be found again in Deleted
                            // Items.
                            printItem.Subject = "---Delåte---";
                            printItem.Save();
                            printItem.Delete();

                            // Walks Deleted Items (x + 1 for 1-based indexing) and permanently
                            // deletes the first item with the marker subject, then stops.
                            for (int x = 0; x < this.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems).Items.Count; x++)
                            {
                                Outlook.MailItem curItem = this.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems).Items.Item(x + 1) as Outlook.MailItem;
                                if (curItem != null && curItem.Subject == "---Delåte---")
                                {
                                    curItem.Delete();
                                    break;
                                }
                            }


                        }
                        else email.PrintOut();

                    }

                    // Runs independently of bMails, so with both flags a mail prints first and its
                    // attachments follow.
                    if (bAtts && email.Attachments.Count > 0)
                    {
                        if (!System.IO.Directory.Exists(sDir)) System.IO.Directory.CreateDirectory(sDir);

                        for (int j = 1; j <= email.Attachments.Count; j++)
                        {
                            // Saved under the bare attachment name, so a later attachment with the
                            // same name replaces the earlier file.
                            string fileName = sDir + '\\' + System.IO.Path.GetFileName(email.Attachments.Item(j).FileName);
                            email.Attachments.Item(j).SaveAsFile(fileName);

                            string fileExt = System.IO.Path.GetExtension(fileName).TrimStart('.');

                            // Only a lowercase "zip" extension is extracted; anything else goes
                            // straight to PrintFile.
                            if (fileExt == "zip")
                            {
                                // Saved path minus ".zip": sDir\docs.zip extracts into sDir\docs.
                                string dir = fileName.Substring(0, fileName.Length - 4);

                                DirectoryInfo d = System.IO.Directory.CreateDirectory(dir);

                                ExtractZipInto(fileName, dir);

                                // Only top-level extracted files are printed; files in nested
                                // folders are not.
                                string[] filesInDir = System.IO.Directory.GetFiles(dir);

                                for (int k = 0; k < filesInDir.Length; k++)
                                {
                                    // A failure on one file is ignored, so the remaining files
                                    // still print.
                                    try
                                    {
                                        PrintFile(filesInDir[k]);
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                            else
                            {
                                try
                                {
                                    PrintFile(fileName);
                                }
                                catch
                                {
                                }
                            }
                        }

                        // Clears everything saved for this mail before the next mail is handled.
                        if (System.IO.Directory.Exists(sDir)) DeleteDir(sDir);

                    }
                }

                // Restored once every selected mail has printed on the chosen printer.
                if (m_sSystemDefaultPrinter != "")
                {
                    // Any exception earlier in the run skips this restore and ends the run
                    // silently through the outer catch.
                    try
                    {
                        SetAsDefaultPrinter(m_sSystemDefaultPrinter);
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Extracts every file and folder entry of zipFile under targetDir, existing files being
        /// overwritten.
        /// </summary>
        private static void ExtractZipInto(string zipFile, string targetDir)
        {
            // The trailing separator keeps the prefix test from accepting a sibling such as
            // "docs2" when the root is "docs".
            string root = Path.GetFullPath(targetDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (ZipFile zf = new ZipFile(zipFile))
            {
                foreach (ZipEntry entry in zf)
                {
                    string dest = Path.GetFullPath(Path.Combine(root, entry.Name));
                    // An entry whose resolved path leaves the root, such as "..\x.txt", is
                    // skipped.
                    if (!dest.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(dest);
                        continue;
                    }
                    // Entries that are neither files nor directories are skipped.
                    if (!entry.IsFile)
                        continue;
                    // Parent folders are created here, because a file entry can come before the
                    // entry for its folder, or without one.
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    using (Stream input = zf.GetInputStream(entry))
                    using (FileStream output = File.Create(dest))
                        input.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Deletes the files, then the subfolders, then the folder itself; every failure is
        /// ignored, so the call never throws.
        /// </summary>
        private void DeleteDir(string dir)
        {
            string[] filesInDir = System.IO.Directory.GetFiles(dir);
            string[] dirsInDir = System.IO.Directory.GetDirectories(dir);

            // A file that a printing program still holds open is left behind.
            for (int x = 0; x < filesInDir.Length; x++)
                try { System.IO.File.Delete(filesInDir[x]); } catch { }

            for (int x = 0; x < dirsInDir.Length; x++)
            {
                filesInDir = System.IO.Directory.GetFiles(dirsInDir[x]);
                for (int i = 0; i < filesInDir.Length; i++)
                    try { System.IO.File.Delete(filesInDir[i]); } catch { }

                try
                {
                    // Recursive, so folders nested deeper in a zip go as well.
                    System.IO.Directory.Delete(dirsInDir[x], true);
                }
                catch { }
            }

            try
            {
                // This delete is not recursive: if anything was left behind, it fails quietly and
                // the folder stays.
                System.IO.Directory.Delete(dir);
            }
            catch { }
        }

        /// <summary>
        /// Writes &lt;root&gt;&lt;config emails=… attachments=… all=… settings=…/&gt;&lt;/root&gt;,
        /// replacing any existing file; LoadXMLConfig reads back the same attributes.
        /// </summary>
        private void SaveXMLConf()
        {
            if (!System.IO.Directory.Exists(m_sConfigFilePath)) System.IO.Directory.CreateDirectory(m_sConfigFilePath);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(m_sConfigFilePath + "\\config.xml", settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("root");
            writer.WriteStartElement("config");

            writer.WriteAttributeString("emails", m_sEMailsShortCut);
            writer.WriteAttributeString("attachments", m_sAttsShortCut);
            writer.WriteAttributeString("all", m_sAllShortCut);
            writer.WriteAttributeString("settings", m_sSettingsShortCut);

            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
            writer.Flush();

        }

        /// <summary>
        /// Throws if the file, the config element or any attribute is missing. Fields set before
        /// the failing read keep their new values, and the caller swallows the exception.
        /// </summary>
        private void LoadXMLConfig()
        {
            XmlNodeList lstSettings = null;
            XmlDocument settingsDoc = new XmlDocument();

            string xml = System.IO.File.ReadAllText(m_sConfigFilePath + "\\config.xml");

            settingsDoc.LoadXml(xml);

            lstSettings = settingsDoc.GetElementsByTagName("config");

            m_sEMailsShortCut = lstSettings[0].Attributes["emails"].Value;
            m_sAttsShortCut = lstSettings[0].Attributes["attachments"].Value;
            m_sAllShortCut = lstSettings[0].Attributes["all"].Value;
            m_sSettingsShortCut = lstSettings[0].Attributes["settings"].Value;
        }

        /// <summary>
        /// A separate thread keeps Outlook's UI responsive while printing; (true, false) prints
        /// mails only.
        /// </summary>
        private void btnMails_Click(object sender)
        {            
            PrintThread = new Thread(() => PrintMails(true, false));
            PrintThread.Start();

        }

        /// <summary>
        /// (false, true): attachments only.
        /// </summary>
        private void btnAttachments_Click(object sender)
        {
            PrintThread = new Thread(() => PrintMails(false, true));

            PrintThread.Start();

        }

        /// <summary>
        /// (true, true): each mail followed by its attachments.
        /// </summary>
        private void btnAll_Click(object sender)
        {
            PrintThread = new Thread(() => PrintMails(true, true));

            PrintThread.Start();

        }

        /// <summary>
        /// Shown modally on the calling thread; master hands the form this module.
        /// </summary>
        private void btnSettings_Click(object sender)
        {
            Print_Attachments.frmSettings frm = new Print_Attachments.frmSettings();
            frm.master = this;
            frm.ShowDialog();
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Captured before any print run changes the default, so it is the printer to restore
            // later.
            PrinterSettings settings = new PrinterSettings();
            m_sSystemDefaultPrinter = settings.PrinterName;
            try
            {
                LoadXMLConfig();
                string shortcut;
                // The chained assignment gives the keyboard shortcut and the button's displayed
                // shortcut text the same loaded value.
                adxSCMails.ShortcutText = shortcut = btnMails.ShortcutText =  m_sEMailsShortCut;
                adxSCAtts.ShortcutText = shortcut = btnAttachments.ShortcutText =  m_sAttsShortCut;
                adxSCAll.ShortcutText = shortcut = btnAll.ShortcutText= m_sAllShortCut;
                adxSCSettings.ShortcutText = shortcut = btnSettings.ShortcutText =  m_sSettingsShortCut;
            }
            catch
            {

            }

        }

        /// <summary>
        /// The two steps are in separate try blocks, so a failed printer restore does not stop the
        /// settings from being saved.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            try
            {   
                SetAsDefaultPrinter(m_sSystemDefaultPrinter);
            }
            catch
            { }

            try
            {
                SaveXMLConf();
            }
            catch
            {

            }
        }

        private void adxOutlookEvents_ExplorerClose(object sender, object explorer)
        {
            try{
                // The process is ended only when a print thread was started and has finished; with
                // no run yet, or one still printing, Outlook closes normally.
                if (PrintThread != null && PrintThread.IsAlive == false)
                {
                    // The process ends here, before AddinBeginShutdown: save the settings first.
                    AddinModule_AddinBeginShutdown(sender, EventArgs.Empty);
                    Process currentProcess = Process.GetCurrentProcess();                    
                    currentProcess.Kill();
                }
            }
            catch{}
        }

        /// <summary>
        /// The shortcut handlers repeat the button handlers, with the same flags for the same
        /// commands.
        /// </summary>
        private void adxSCMails_Action(object sender)
        {
            PrintThread = new Thread(() => PrintMails(true, false));
            PrintThread.Start();

        }

        private void adxSCAtts_Action(object sender)
        {
            PrintThread = new Thread(() => PrintMails(false, true));

            PrintThread.Start();
        }

        private void adxSCAll_Action(object sender)
        {

            PrintThread = new Thread(() => PrintMails(true, true));
            PrintThread.Start();
        }

        /// <summary>
        /// Opens the same modal settings form as the Settings button.
        /// </summary>
        private void adxSCSettings_Action(object sender)
        {
            Print_Attachments.frmSettings frm = new Print_Attachments.frmSettings();
            frm.master = this;
            frm.ShowDialog();
        }
    }
}
