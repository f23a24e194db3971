/*
 * Provides the duplicate-removal window: the user picks Outlook folders to scan, the mail fields
 * to compare and whether to delete duplicates or move them to another folder, then starts a run on
 * a worker thread. Folder choices flow from a browser tree, as backslash paths, into a static list
 * of path and folder pairs; a copy of that list is handed to the worker. The worker loads every
 * mail item of those folders into a shared list, compares each pair on the chosen fields as
 * strings and, for each later item that matches an earlier one on all of them, deletes or moves
 * it. All form access from the worker goes through Invoke, and the remove button's caption doubles
 * as the run state, switching between "Remove Now..." and "Stop".
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Outlook = Microsoft.Office.Interop.Outlook;
using AddinExpress.MSO;
using System.Collections.Generic;
using System.Threading;
using LicenseControl;

namespace RemoveDuplicates
{
    #region GUI

    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full tree paths of the chosen folders; cleared and rebuilt by GetFoldersToScan.
        /// </summary>
        public static List<string> m_lstCheckedFolders = new List<string>();
        /// <summary>
        /// Top-level stores whose probe succeeded; they seed every folder-browser tree.
        /// </summary>
        public List<Outlook.MAPIFolder> lstRootFolders = new List<Outlook.MAPIFolder>(); //this is not zero-position-based list

        /// <summary>
        /// Static and overwritten by each new window's constructor.
        /// </summary>
        public static Outlook._Application HostApp;
        /// <summary>
        /// Working list for a run; cleared at the start of each run, and duplicates are removed
        /// from it as they are handled.
        /// </summary>
        public static List<Mail> m_lstAllMails = new List<Mail>();
        /// <summary>
        /// Reset to zero just before each run starts and bumped once per handled duplicate; it
        /// drives the closing message.
        /// </summary>
        public static int m_removedItemsCount = 0;

        /// <summary>
        /// Worker running DeleteDuplicates; the Stop branch of btnRemove_Click aborts it.
        /// </summary>
        public static Thread thDelete;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gpScanTargets;
        private System.Windows.Forms.Button btnChooseMultiFldrs;
        private System.Windows.Forms.Button btnChooseFldr;
        private System.Windows.Forms.ListBox lstFolders;
        private System.Windows.Forms.GroupBox gpData;
        private System.Windows.Forms.CheckBox chkAttachments;
        private System.Windows.Forms.CheckBox chkTo;
        private System.Windows.Forms.CheckBox chkSent;
        private System.Windows.Forms.CheckBox chkFrom;
        private System.Windows.Forms.CheckBox chkBody;
        private System.Windows.Forms.CheckBox chkSubject;
        private System.Windows.Forms.GroupBox gpHandling;
        private System.Windows.Forms.Button btnChooseMoveToFldr;
        private System.Windows.Forms.RadioButton rdMove;
        private System.Windows.Forms.RadioButton rdDelete;
        private System.Windows.Forms.TextBox txtMoveTo;
        private System.Windows.Forms.GroupBox gpRemove;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnRemove;

        public frmMain(Outlook._Application app)
        {
            InitializeComponent();
            // Restores the saved compare-field choices over the designer defaults before anything
            // else is shown.
            SetCheckboxesStates();
            HostApp = app;

            //Populate root folders:
            lstRootFolders.Clear();
            // Outlook collections are 1-based, so i runs from 1 to Count inclusive.
            for (int i = 1; i <= HostApp.Session.Folders.Count; i++)
            {
                try
                {
                    // Reading the property only probes the store; a store whose access throws is
                    // skipped and never appears in the browser.
                    int s = HostApp.Session.Folders[i].UnReadItemCount; //it will fail for PST-added folders
                    lstRootFolders.Add(HostApp.Session.Folders[i]);
                }
                catch { }
            }
        }

        private AddinModule.CheckedFields GetCheckboxesStates()
        {
            // Snapshot of the six checkboxes, saved into AddinModule.m_CheckedFields when a run
            // starts.
            AddinModule.CheckedFields result = new AddinModule.CheckedFields();

            result.bSubject = chkSubject.Checked;
            result.bBody = chkBody.Checked;
            result.bFrom = chkFrom.Checked;
            result.bTo = chkTo.Checked;
            result.bSent = chkSent.Checked;
            result.bAttachments = chkAttachments.Checked;

            return result;
        }

        //Restore state of checkboxes
        private void SetCheckboxesStates()
        {
            // Writes the shared static choices into the checkboxes.
            chkSubject.Checked = AddinModule.m_CheckedFields.bSubject;
            chkBody.Checked = AddinModule.m_CheckedFields.bBody;
            chkFrom.Checked = AddinModule.m_CheckedFields.bFrom;
            chkTo.Checked = AddinModule.m_CheckedFields.bTo;
            chkSent.Checked = AddinModule.m_CheckedFields.bSent;
            chkAttachments.Checked = AddinModule.m_CheckedFields.bAttachments;
        }

        //Make array of data in mail to search by
        private string[] ListSearchFields()
        {
            // Builds a ';'-joined list of checked fields and splits it; with Subject and Body
            // checked, "Subject;Body;" becomes {"Subject", "Body"}. With nothing checked the
            // string stays empty and null is returned.
            string result = "";
            result += chkSubject.Checked ? "Subject;" : "";
            result += chkBody.Checked ? "Body;" : "";
            result += chkFrom.Checked ? "From;" : "";
            result += chkTo.Checked ? "To;" : "";
            result += chkSent.Checked ? "Sent;" : "";
            result += chkAttachments.Checked ? "Attachments;" : "";

            if (result.Length > 1)
            {
                // Dropping the trailing ';' keeps Split from producing an empty last element.
                string s = result.Substring(0, result.Length - 1);
                string[] myResult = (s.Split(';'));
                return myResult;
            }
            else return null;
        }

        //Gets exact value of retrieved mail field (by its name)
        private string GetFieldByName(Outlook.MailItem olMI, string sFieldName)
        {
            // Turns one field of a mail item into a string so two items can be compared with ==.
            switch (sFieldName)
            {
                case "Subject": return olMI.Subject;
                case "Body": return olMI.Body;
                case "From": return olMI.SenderName;
                case "To": return olMI.To;
                case "Sent":
                    // Formatted with DateTime.ToString in the current culture, so the comparison
                    // uses whatever precision that format shows.
                    DateTime dt = olMI.SentOn;
                    return dt.ToString();
                case "Attachments":
                    string names = olMI.Attachments.Count.ToString();
                    // Count first, then each file name: two attachments give e.g. "2;a.txt;b.pdf",
                    // so the order and names of the attachments both matter.
                    for (int i = 1; i <= olMI.Attachments.Count; i++) names += ";" + olMI.Attachments[i].FileName;
                    return names;
            }
            // An unrecognised name yields "" for both mails, so it never tells them apart.
            return "";
        }

        //Get folder by logical path (i.e. 'Mailbox\First-level folder\Second-level folder\Last folder')
        private Outlook.MAPIFolder GetMAPIFolderByPath(string sPath)
        {
            // Resolves a backslash path, such as a TreeNode.FullPath built with the default
            // separator, by looking up each segment by name from the session's top-level folders
            // downwards; "Mailbox\Inbox\Sub" makes three lookups.
            string f = sPath;

            string[] folders = f.Split('\\');

            // Start at the top
            Outlook.MAPIFolder fldr = HostApp.Session.Folders[folders[0]];

            // Walk through the path to get the folder passed in
            for (int i = 1; i < folders.Length; i++)
                fldr = fldr.Folders[folders[i]];

            return fldr;
        }

        //Building tree view control
        private void BuildTreeView(TreeNode rootNode, Outlook.MAPIFolder curFolder)
        {
            // Recursively mirrors the folder hierarchy into tree nodes; Outlook's index i is
            // 1-based, while the node just added sits at 0-based position i - 1.
            for (int i = 1; i <= curFolder.Folders.Count; i++)
            {
                rootNode.Nodes.Add(curFolder.Folders[i].Name);
                BuildTreeView(rootNode.Nodes[i - 1], curFolder.Folders[i]);
            }
        }

        private void GetAllCheckedNodes(TreeNode root)
        {
            // Depth-first walk; a checked parent and a checked child are each added as separate
            // paths.
            for (int i = 0; i < root.GetNodeCount(false); i++)
            {
                if (root.Nodes[i].Checked)
                    m_lstCheckedFolders.Add(root.Nodes[i].FullPath);

                GetAllCheckedNodes(root.Nodes[i]);
            }
        }

        private void GetFoldersToScan(frmBrowser frmBrowse)
        {
            // Both the static folder list and the path list are rebuilt from scratch, so earlier
            // selections are discarded.
            AddinModule.m_lstMailFolders.Clear();
            m_lstCheckedFolders.Clear();

            // Multi-select gathers every checked node at any depth; single-select takes only the
            // selected node.
            if (frmBrowser.m_bMultiSelect) // MultiSelect
            {
                for (int i = 0; i < frmBrowse.treeFolders.Nodes.Count; i++)
                {
                    if (frmBrowse.treeFolders.Nodes[i].Checked)
                        m_lstCheckedFolders.Add(frmBrowse.treeFolders.Nodes[i].FullPath);

                    GetAllCheckedNodes(frmBrowse.treeFolders.Nodes[i]);
                }
            }
            else
                m_lstCheckedFolders.Add(frmBrowse.treeFolders.SelectedNode.FullPath);

            //Copy to the static according its path
            for (int i = 0; i < m_lstCheckedFolders.Count; i++)
            {
                AddinModule.mailFolders mf = new AddinModule.mailFolders();
                mf.sPath = m_lstCheckedFolders[i];
                // The folder object is resolved now, at selection time, and the worker scans that
                // object later.
                mf.olFolder = GetMAPIFolderByPath(mf.sPath);
                AddinModule.m_lstMailFolders.Add(mf);
            }

            //Show selected paths in what to search box
            lstFolders.Items.Clear();
            // The list box mirrors the resolved paths; btnRemove_Click requires it to be
            // non-empty.
            for (int i = 0; i < AddinModule.m_lstMailFolders.Count; i++)
                lstFolders.Items.Add(AddinModule.m_lstMailFolders[i].sPath);
        }

        //Remove selected mail item
        private void DeleteMail(Mail mailToDelete)
        {
            // Looks the item up again by EntryID in its source folder and removes it by index.
            Outlook.MAPIFolder curFolder = GetMAPIFolderByPath(mailToDelete.sMailPath);

            for (int i = 1; i <= curFolder.Items.Count; i++)
            {
                Outlook.MailItem tmpMI = (Outlook.MailItem)(object)curFolder.Items[i];
                if (tmpMI.EntryID == mailToDelete.olMailItem.EntryID)
                {
                    curFolder.Items.Remove(i);
                    // After removal Count has dropped by one, so setting i to it lets i++ push
                    // past the bound and end the loop.
                    i = curFolder.Items.Count; //To skip rest iterations
                }
            }
        }

        //Move selected mail item
        private void MoveMail(Mail mailToMove, Outlook.MAPIFolder destination)
        {
            // Same EntryID search as DeleteMail, but the first match is moved to the destination
            // and the method returns.
            Outlook.MAPIFolder currentFolder = GetMAPIFolderByPath(mailToMove.sMailPath);
            
            for (int i = 1; i <= currentFolder.Items.Count; i++)
            {
                Outlook.MailItem tmpMI = (Outlook.MailItem)(object)currentFolder.Items[i];
                if (tmpMI.EntryID == mailToMove.olMailItem.EntryID)
                {
                    Outlook.MailItem myMI = (Outlook.MailItem)(object)currentFolder.Items[i];
                    myMI.Move(destination);
                    return;
                }
            }
        }

        /// <summary>
        /// MAIN FUNC: Remove/move duplicates from all data stores
        /// </summary>
        private void DeleteDuplicates(Object o)
        {
            //Copy from heap
            Object[] myArray = (Object[])o;

            // Element 0 of the argument is the run's own copy of the chosen folders, made in
            // btnRemove_Click.
            List<AddinModule.mailFolders> lstMailFolders = (List<AddinModule.mailFolders>)myArray[0];
            Mail mailTmp = new Mail();
            // The form's controls are read on the window's thread, once for the run.
            string[] mySearchFields = (string[])Invoke(new Func<string[]>(ListSearchFields));
            bool bDelete = (bool)Invoke(new Func<bool>(() => rdDelete.Checked));
            string sMoveTo = (string)Invoke(new Func<string>(() => txtMoveTo.Text));
            double tmpRemovedCount = 0;
            bool bIsMailDiff = false;

            // Nothing to compare against, so the run ends without a message.
            if (mySearchFields.Length == 0)
                return;

            //1. Fill all mails to the list\array
            m_lstAllMails.Clear();

            //Iterate by all folders to get the list of all existing mails
            for (int i = 0; i < lstMailFolders.Count; i++)
            {
                for (int j = 1; j <= lstMailFolders[i].olFolder.Items.Count; j++)
                {
                    try
                    {
                        // The cast throws for items that are not mail, such as meeting requests;
                        // the empty catch skips them.
                        mailTmp.olMailItem = (Outlook.MailItem)(object)lstMailFolders[i].olFolder.Items[j];
                        mailTmp.sMailPath = lstMailFolders[i].sPath;
                        // Mail is a struct, so Add stores a copy and clearing mailTmp afterwards
                        // leaves the stored entry intact.
                        m_lstAllMails.Add(mailTmp);
                        mailTmp.olMailItem = null;
                        mailTmp.sMailPath = "";
                    }
                    catch { }
                }
            }

            //2. Do the loop
            double stepCount = m_lstAllMails.Count > 0 ? 100.0 / m_lstAllMails.Count : 0; //Percentage step for the progress bar
            // Runs on the window's thread via Invoke, like every other form access in this method.
            Invoke(new MethodInvoker(() => progressBar.Value = 0));

            // Compares every pair once: each item i against all later items j; the last item has
            // no later partner, so i stops one short.
            for (int i = 0; i < m_lstAllMails.Count - 1; i++)
            {
                //For all other mails in array, find mails which is equal to the current one
                for (int j = i + 1; j < m_lstAllMails.Count; j++)
                {
                    for (int k = 0; k < mySearchFields.Length; k++) //Search by each searchfield (Subject, Body, From, To etc.)
                    {
                        try
                        {
                            // Reset per field; it ends true if any field differed or threw.
                            bIsMailDiff = false;
                            // Plain string ==, so the comparison is ordinal and case-sensitive.
                            if (GetFieldByName(m_lstAllMails[i].olMailItem, mySearchFields[k]) == GetFieldByName(m_lstAllMails[j].olMailItem, mySearchFields[k]))
                            {
                                //Mail is equal to current in this field - do nothing and iterate futher
                            }
                            else
                            {
                                // Pushing k to the end stops checking further fields for this
                                // pair.
                                k = mySearchFields.Length; //Exit loop, go to the next mail in the list
                                bIsMailDiff = true;
                            }
                        }
                        catch //On eny error go to the next mail item in the list
                        {
                            // A failed read, for example on a removed or inaccessible item, counts
                            // as a difference, so the pair is left alone.
                            k = mySearchFields.Length;
                            bIsMailDiff = true;
                        }
                    }

                    // Every chosen field matched, so item j is taken as a duplicate of item i; the
                    // earlier item is always the one kept.
                    if (!bIsMailDiff) //Duplicate
                    {
                        try
                        {
                            if (bDelete)
                                DeleteMail(m_lstAllMails[j]);
                            else
                                MoveMail(m_lstAllMails[j], GetMAPIFolderByPath(sMoveTo));

                            // Removing j shifts the next item into slot j, and j-- makes the loop
                            // look at that slot again.
                            m_lstAllMails.RemoveAt(j);
                            j--;

                            //Update statuses
                            m_removedItemsCount++;
                            tmpRemovedCount += stepCount;
                            // With 400 mails each step is 0.25; after 6 removals the total is 1.5,
                            // which rounds to 2, and after 10 it is 2.5, which also rounds to 2
                            // because ToEven sends halves to the even neighbour.
                            int value = (int)Math.Round(tmpRemovedCount, 0, MidpointRounding.ToEven);
                            // The window is changed on its own thread; an update that arrives after Stop is dropped.
                            Invoke(new MethodInvoker(delegate
                            {
                                if (btnRemove.Text != "Stop") return;
                                progressBar.Value = value;
                                this.Text = "Removing Duplicates: " + progressBar.Value.ToString() + '%';
                            }));
                        }
                        catch { }
                    }
                }
            }

            //6. Send message box
            string s = "";
            // Picks singular or plural wording from the count of handled duplicates.
            switch (m_removedItemsCount)
            {
                case 0: s = "No duplicates found."; break;
                case 1: s = "1 duplicate removed."; break;
                default: s = m_removedItemsCount.ToString() + " duplicates removed."; break;
            }

            try
            {
                Invoke(new MethodInvoker(delegate
                {
                    // Fills the bar while the message box is up, then resets the bar, the caption
                    // and the button for the next run.
                    progressBar.Value = progressBar.Maximum;
                    this.Text = "Removing Duplicates: Done";
                    MessageBox.Show(s, "Remove Duplicates Result", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    progressBar.Value = progressBar.Minimum;
                    btnRemove.Text = "Remove Now...";
                    this.Text = "Remove Duplicates";
                }));
            }
            catch (InvalidOperationException) { } // the window was closed during the run
        }
        
        ///**EVENTS**///
        
        //Browse folders
        private void btnChooseFldr_Click(object sender, EventArgs e)
        {
            // Single-select browser; its tree gets one root node per probed store, each filled by
            // BuildTreeView.
            frmBrowser frmBrowse = new frmBrowser(HostApp, false);

            //Populate checkboxes with root-folders
            foreach (Outlook.MAPIFolder rootFld in lstRootFolders)
            {
                try
                {
                    TreeNode rootNode = frmBrowse.treeFolders.Nodes.Add(rootFld.Name);
                    BuildTreeView(rootNode, rootFld);
                }
                catch { } //For PST-added folders
            }
            // Modal, so the result is read only after the browser closes.
            frmBrowse.ShowDialog();

            //External loop
            if (frmBrowse.DialogResult == DialogResult.OK)
                GetFoldersToScan(frmBrowse);
        }

        //Browse MULTIPLE folders
        private void btnChooseMultiFldrs_Click(object sender, EventArgs e)
        {
            // Same as btnChooseFldr_Click but with multi-select on, so GetFoldersToScan collects
            // checked nodes.
            frmBrowser frmBrowse = new frmBrowser(HostApp, true);

            //Populate checkboxes with root-folders
            foreach (Outlook.MAPIFolder rootFld in lstRootFolders)
            {
                try
                {
                    TreeNode rootNode = frmBrowse.treeFolders.Nodes.Add(rootFld.Name);
                    BuildTreeView(rootNode, rootFld);
                }
                catch { } //For PST-added folders
            }
            frmBrowse.ShowDialog();

            //External loop
            if (frmBrowse.DialogResult == DialogResult.OK)
                GetFoldersToScan(frmBrowse);
        }

        //Browse folder to move duplicates to
        private void btnChooseMoveToFldr_Click(object sender, EventArgs e)
        {
            // Choosing a destination implies move mode; the CheckedChanged handler then enables
            // the text box.
            rdMove.Checked = true;
            frmBrowser frmBrowse = new frmBrowser(HostApp, false);

            //Populate checkboxes with root-folders
            foreach (Outlook.MAPIFolder rootFld in lstRootFolders)
            {
                try
                {
                    TreeNode rootNode = frmBrowse.treeFolders.Nodes.Add(rootFld.Name);
                    BuildTreeView(rootNode, rootFld);
                }
                catch { } //For PST-added folders
            }
            frmBrowse.ShowDialog();

            //External loop
            if (frmBrowse.DialogResult == DialogResult.OK)
                txtMoveTo.Text = frmBrowse.treeFolders.SelectedNode.FullPath;
        }

        private void rdMove_CheckedChanged(object sender, EventArgs e)
        {
            // The destination box is enabled only while move mode is selected.
            txtMoveTo.Enabled = rdMove.Checked;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Starts only when idle, at least one folder is chosen and Subject, Body, From, To or
            // Sent is checked.
            if (btnRemove.Text == "Remove Now..." &&
                lstFolders.Items.Count > 0 &&
                (chkSubject.Checked || chkBody.Checked || chkFrom.Checked || chkTo.Checked || chkSent.Checked))
            {
                btnRemove.Text = "Stop";
                // Saved before the run so the next window opens with the same choices.
                AddinModule.m_CheckedFields = this.GetCheckboxesStates(); //Save state of checkboxes to use on next dialog launch

                if (rdMove.Checked)
                {
                    // Checks each scanned path against the destination; a match asks for
                    // confirmation, and setting k to Count ends the loop once asked.
                    for (int k = 0; k < lstFolders.Items.Count; k++)
                        if (lstFolders.Items[k].ToString() == txtMoveTo.Text)
                        {
                            k = lstFolders.Items.Count; //end loop
                            if (MessageBox.Show("The folder you want to move duplicate mail items\nto is among folders you wish to search within. \nContinue?", "Remove Duplicates Warning",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                return;
                        }
                        else if (txtMoveTo.Text == "")
                        {
                            ToolTip tt = new ToolTip();
                            this.btnChooseMoveToFldr.Focus();
                            // The tooltip is placed at fixed client coordinates and hides after
                            // 3000 ms.
                            tt.Show(@"    Please, select a folder    ", this, 290, 213, 3000);
                            return;
                        }
                }

                // Reset here, on the window's thread, before the worker starts counting.
                m_removedItemsCount = 0;
                thDelete = new Thread(DeleteDuplicates);
                // The array wrapper matches the single object parameter of DeleteDuplicates.
                thDelete.Start(new Object[] { new List<AddinModule.mailFolders>(AddinModule.m_lstMailFolders) }); //Copy from heap, so choosing folders meanwhile leaves the run's list alone
            }
            else if (btnRemove.Text == "Stop")
            {
                try
                {
                    // Stop aborts the worker and resets the form at once, without waiting for the
                    // thread to end.
                    thDelete.Abort();
                }
                catch { } //action will not fail
                finally
                {
                    progressBar.Value = progressBar.Minimum;
                    btnRemove.Text = "Remove Now...";
                    this.Text = "Remove Duplicates";
                }
            }
        }

        #region Windows Form Designer generated code - InitializeComponent();
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.gpScanTargets = new System.Windows.Forms.GroupBox();
            this.lstFolders = new System.Windows.Forms.ListBox();
            this.btnChooseMultiFldrs = new System.Windows.Forms.Button();
            this.btnChooseFldr = new System.Windows.Forms.Button();
            this.gpData = new System.Windows.Forms.GroupBox();
            this.chkAttachments = new System.Windows.Forms.CheckBox();
            this.chkTo = new System.Windows.Forms.CheckBox();
            this.chkSent = new System.Windows.Forms.CheckBox();
            this.chkFrom = new System.Windows.Forms.CheckBox();
            this.chkBody = new System.Windows.Forms.CheckBox();
            this.chkSubject = new System.Windows.Forms.CheckBox();
            this.gpHandling = new System.Windows.Forms.GroupBox();
            this.txtMoveTo = new System.Windows.Forms.TextBox();
            this.rdMove = new System.Windows.Forms.RadioButton();
            this.rdDelete = new System.Windows.Forms.RadioButton();
            this.btnChooseMoveToFldr = new System.Windows.Forms.Button();
            this.gpRemove = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.gpScanTargets.SuspendLayout();
            this.gpData.SuspendLayout();
            this.gpHandling.SuspendLayout();
            this.gpRemove.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpScanTargets
            // 
            this.gpScanTargets.Controls.Add(this.lstFolders);
            this.gpScanTargets.Controls.Add(this.btnChooseMultiFldrs);
            this.gpScanTargets.Controls.Add(this.btnChooseFldr);
            this.gpScanTargets.Location = new System.Drawing.Point(12, 12);
            this.gpScanTargets.Name = "gpScanTargets";
            this.gpScanTargets.Size = new System.Drawing.Size(479, 86);
            this.gpScanTargets.TabIndex = 0;
            this.gpScanTargets.TabStop = false;
            this.gpScanTargets.Text = " Where to Scan ";
            // 
            // lstFolders
            // 
            this.lstFolders.FormattingEnabled = true;
            this.lstFolders.HorizontalScrollbar = true;
            this.lstFolders.Location = new System.Drawing.Point(15, 19);
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.Size = new System.Drawing.Size(321, 56);
            this.lstFolders.TabIndex = 1;
            this.lstFolders.TabStop = false;
            // 
            // btnChooseMultiFldrs
            // 
            this.btnChooseMultiFldrs.Location = new System.Drawing.Point(342, 52);
            this.btnChooseMultiFldrs.Name = "btnChooseMultiFldrs";
            this.btnChooseMultiFldrs.Size = new System.Drawing.Size(126, 23);
            this.btnChooseMultiFldrs.TabIndex = 1;
            this.btnChooseMultiFldrs.Text = "Choose Multi Folders...";
            this.btnChooseMultiFldrs.UseVisualStyleBackColor = true;
            this.btnChooseMultiFldrs.Click += new System.EventHandler(this.btnChooseMultiFldrs_Click);
            // 
            // btnChooseFldr
            // 
            this.btnChooseFldr.Location = new System.Drawing.Point(342, 19);
            this.btnChooseFldr.Name = "btnChooseFldr";
            this.btnChooseFldr.Size = new System.Drawing.Size(126, 23);
            this.btnChooseFldr.TabIndex = 0;
            this.btnChooseFldr.Text = "Choose Folder...";
            this.btnChooseFldr.UseVisualStyleBackColor = true;
            this.btnChooseFldr.Click += new System.EventHandler(this.btnChooseFldr_Click);
            // 
            // gpData
            // 
            this.gpData.Controls.Add(this.chkAttachments);
            this.gpData.Controls.Add(this.chkTo);
            this.gpData.Controls.Add(this.chkSent);
            this.gpData.Controls.Add(this.chkFrom);
            this.gpData.Controls.Add(this.chkBody);
            this.gpData.Controls.Add(this.chkSubject);
            this.gpData.Location = new System.Drawing.Point(12, 111);
            this.gpData.Name = "gpData";
            this.gpData.Size = new System.Drawing.Size(222, 101);
            this.gpData.TabIndex = 1;
            this.gpData.TabStop = false;
            this.gpData.Text = " Data to Compare ";
            // 
            // chkAttachments
            // 
            this.chkAttachments.AutoSize = true;
            this.chkAttachments.Location = new System.Drawing.Point(133, 58);
            this.chkAttachments.Name = "chkAttachments";
            this.chkAttachments.Size = new System.Drawing.Size(85, 17);
            this.chkAttachments.TabIndex = 5;
            this.chkAttachments.Text = "Attachments";
            this.chkAttachments.UseVisualStyleBackColor = true;
            // 
            // chkTo
            // 
            this.chkTo.AutoSize = true;
            this.chkTo.Location = new System.Drawing.Point(78, 58);
            this.chkTo.Name = "chkTo";
            this.chkTo.Size = new System.Drawing.Size(39, 17);
            this.chkTo.TabIndex = 4;
            this.chkTo.Text = "To";
            this.chkTo.UseVisualStyleBackColor = true;
            // 
            // chkSent
            // 
            this.chkSent.AutoSize = true;
            this.chkSent.Location = new System.Drawing.Point(133, 35);
            this.chkSent.Name = "chkSent";
            this.chkSent.Size = new System.Drawing.Size(77, 17);
            this.chkSent.TabIndex = 3;
            this.chkSent.Text = "Date/Time";
            this.chkSent.UseVisualStyleBackColor = true;
            // 
            // chkFrom
            // 
            this.chkFrom.AutoSize = true;
            this.chkFrom.Location = new System.Drawing.Point(78, 35);
            this.chkFrom.Name = "chkFrom";
            this.chkFrom.Size = new System.Drawing.Size(49, 17);
            this.chkFrom.TabIndex = 2;
            this.chkFrom.Text = "From";
            this.chkFrom.UseVisualStyleBackColor = true;
            // 
            // chkBody
            // 
            this.chkBody.AutoSize = true;
            this.chkBody.Checked = true;
            this.chkBody.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBody.Location = new System.Drawing.Point(10, 58);
            this.chkBody.Name = "chkBody";
            this.chkBody.Size = new System.Drawing.Size(50, 17);
            this.chkBody.TabIndex = 1;
            this.chkBody.Text = "Body";
            this.chkBody.UseVisualStyleBackColor = true;
            // 
            // chkSubject
            // 
            this.chkSubject.AutoSize = true;
            this.chkSubject.Checked = true;
            this.chkSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSubject.Location = new System.Drawing.Point(10, 35);
            this.chkSubject.Name = "chkSubject";
            this.chkSubject.Size = new System.Drawing.Size(62, 17);
            this.chkSubject.TabIndex = 0;
            this.chkSubject.Text = "Subject";
            this.chkSubject.UseVisualStyleBackColor = true;
            // 
            // gpHandling
            // 
            this.gpHandling.Controls.Add(this.txtMoveTo);
            this.gpHandling.Controls.Add(this.rdMove);
            this.gpHandling.Controls.Add(this.rdDelete);
            this.gpHandling.Controls.Add(this.btnChooseMoveToFldr);
            this.gpHandling.Location = new System.Drawing.Point(245, 111);
            this.gpHandling.Name = "gpHandling";
            this.gpHandling.Size = new System.Drawing.Size(246, 101);
            this.gpHandling.TabIndex = 2;
            this.gpHandling.TabStop = false;
            this.gpHandling.Text = " Handling Duplicates ";
            // 
            // txtMoveTo
            // 
            this.txtMoveTo.Location = new System.Drawing.Point(14, 71);
            this.txtMoveTo.Name = "txtMoveTo";
            this.txtMoveTo.ReadOnly = true;
            this.txtMoveTo.Size = new System.Drawing.Size(191, 20);
            this.txtMoveTo.TabIndex = 3;
            // 
            // rdMove
            // 
            this.rdMove.AutoSize = true;
            this.rdMove.Location = new System.Drawing.Point(14, 48);
            this.rdMove.Name = "rdMove";
            this.rdMove.Size = new System.Drawing.Size(118, 17);
            this.rdMove.TabIndex = 1;
            this.rdMove.Text = "Move duplicates to:";
            this.rdMove.UseVisualStyleBackColor = true;
            this.rdMove.CheckedChanged += new System.EventHandler(this.rdMove_CheckedChanged);
            // 
            // rdDelete
            // 
            this.rdDelete.AutoSize = true;
            this.rdDelete.Checked = true;
            this.rdDelete.Location = new System.Drawing.Point(14, 25);
            this.rdDelete.Name = "rdDelete";
            this.rdDelete.Size = new System.Drawing.Size(107, 17);
            this.rdDelete.TabIndex = 0;
            this.rdDelete.TabStop = true;
            this.rdDelete.Text = "Delete duplicates";
            this.rdDelete.UseVisualStyleBackColor = true;
            // 
            // btnChooseMoveToFldr
            // 
            this.btnChooseMoveToFldr.Location = new System.Drawing.Point(211, 69);
            this.btnChooseMoveToFldr.Name = "btnChooseMoveToFldr";
            this.btnChooseMoveToFldr.Size = new System.Drawing.Size(24, 23);
            this.btnChooseMoveToFldr.TabIndex = 2;
            this.btnChooseMoveToFldr.Text = "...";
            this.btnChooseMoveToFldr.UseVisualStyleBackColor = true;
            this.btnChooseMoveToFldr.Click += new System.EventHandler(this.btnChooseMoveToFldr_Click);
            // 
            // gpRemove
            // 
            this.gpRemove.Controls.Add(this.progressBar);
            this.gpRemove.Controls.Add(this.lblProgress);
            this.gpRemove.Controls.Add(this.btnRemove);
            this.gpRemove.Location = new System.Drawing.Point(12, 218);
            this.gpRemove.Name = "gpRemove";
            this.gpRemove.Size = new System.Drawing.Size(478, 81);
            this.gpRemove.TabIndex = 3;
            this.gpRemove.TabStop = false;
            this.gpRemove.Text = " Remove Duplicates ";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(14, 48);
            this.progressBar.MarqueeAnimationSpeed = 200;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(448, 20);
            this.progressBar.TabIndex = 3;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(11, 24);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(48, 13);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "Progress";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(360, 19);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(102, 23);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "Remove Now...";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 313);
            this.Controls.Add(this.gpRemove);
            this.Controls.Add(this.gpHandling);
            this.Controls.Add(this.gpData);
            this.Controls.Add(this.gpScanTargets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Remove Duplicates";
            this.gpScanTargets.ResumeLayout(false);
            this.gpData.ResumeLayout(false);
            this.gpData.PerformLayout();
            this.gpHandling.ResumeLayout(false);
            this.gpHandling.PerformLayout();
            this.gpRemove.ResumeLayout(false);
            this.gpRemove.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer container when called with disposing set to true, then hands off
        /// to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Mail item with data properties
        /// </summary>
        public struct Mail
        {
            /// <summary>
            /// The loaded mail item; DeleteMail and MoveMail match on its EntryID.
            /// </summary>
            public Outlook.MailItem olMailItem;
            /// <summary>
            /// Path of the folder the item was loaded from, used to find that folder again by name.
            /// </summary>
            public string sMailPath;
        }
    }
    #endregion
}
