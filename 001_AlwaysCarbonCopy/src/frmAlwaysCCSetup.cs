/*
 * Shows a setup dialog for CC and BCC rules. A tree on the left lists Default, Default Contacts,
 * each contacts subfolder with its contacts' e-mail addresses, and Common Settings. Selecting a
 * node shows either the common settings panel or the rule panel, which is filled from the XML
 * store under that node's tag. Before the selection moves, unsaved edits in either panel are
 * applied. m_master must be set before the form loads, because Load reads the Outlook session
 * through it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

using Outlook = Microsoft.Office.Interop.Outlook;

namespace AlwaysCarbonCopy
{
    public class frmAlwaysCCSetup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be assigned before Load runs; Load reaches the Outlook session through it, and
        /// AfterSelect hands it to the common settings panel.
        /// </summary>
        public AddinModule m_master;

        #region MainControls

        // Maincontrols definiett

        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Both panels are docked to fill the right-hand pane, and AfterSelect keeps at most one of
        /// them visible.
        /// </summary>
        private pnlCCBCCRules pnlCCBCCRules;
        public System.Windows.Forms.TreeView trwMain;
        private pnlCommonSettings pnlCommonSettings;

        #endregion
        private System.ComponentModel.IContainer components = null;
        public frmAlwaysCCSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the CC half and then the BCC half of the rule panel for the selected node's tag.
        /// Each half asks XMLWorker for that user's default rule name and loads that rule; the
        /// final argument is true for CC and false for BCC. It needs a selected node whose Tag is
        /// set, and is only called from inside AfterSelect's try block.
        /// </summary>
        private void CleareSetRulesControls()
        {
            XMLWorker XMLFileHandler = new XMLWorker();
            XMLWorker.RuleValues TempRule = new XMLWorker.RuleValues();
            string sRule = XMLFileHandler.GetDefaultUserRuleName(trwMain.SelectedNode.Tag.ToString(), true);
            TempRule = XMLFileHandler.LoadRule(trwMain.SelectedNode.Tag.ToString(), sRule, true);

            pnlCCBCCRules.chkCCInsert.Checked = TempRule.bInsert;
            pnlCCBCCRules.cmbCCRule.Text = TempRule.sRuleName;
            pnlCCBCCRules.rdbCCAllMail.Checked = TempRule.bAll;
            pnlCCBCCRules.rdbCCSelected.Checked = TempRule.bOnly;
            pnlCCBCCRules.chkToCC.Checked = TempRule.bIfTo;
            pnlCCBCCRules.txtToCC.Text = TempRule.sIfTo;
            pnlCCBCCRules.chkSubjectCC.Checked = TempRule.bIfSubject;
            pnlCCBCCRules.txtSubjectCC.Text = TempRule.sIfSubject;
            pnlCCBCCRules.chkAttachmentCC.Checked = TempRule.bIfAttachment;
            pnlCCBCCRules.txtAttachmentCC.Text = TempRule.sIfAttachment;

            sRule = XMLFileHandler.GetDefaultUserRuleName(trwMain.SelectedNode.Tag.ToString(), false);
            TempRule = XMLFileHandler.LoadRule(trwMain.SelectedNode.Tag.ToString(), sRule, false);

            pnlCCBCCRules.chkBCCInsert.Checked = TempRule.bInsert;
            pnlCCBCCRules.cmbBCCRule.Text = TempRule.sRuleName;
            pnlCCBCCRules.rdbBCCAllMail.Checked = TempRule.bAll;
            pnlCCBCCRules.rdbBCCSelected.Checked = TempRule.bOnly;
            pnlCCBCCRules.chkToBCC.Checked = TempRule.bIfTo;
            pnlCCBCCRules.txtToBCC.Text = TempRule.sIfTo;
            pnlCCBCCRules.chkSubjectBCC.Checked = TempRule.bIfSubject;
            pnlCCBCCRules.txtSubjectBCC.Text = TempRule.sIfSubject;
            pnlCCBCCRules.chkAttachmentBCC.Checked = TempRule.bIfAttachment;
            pnlCCBCCRules.txtAttachmentBCC.Text = TempRule.sIfAttachment;
        }

        /// <summary>
        /// Reloads only the CC controls from the named rule for the selected node's user, leaving
        /// the BCC controls as they are.
        /// </summary>
        private void WhenCCDelete(string sRuleName)
        {
            XMLWorker XMLFileHandler = new XMLWorker();
            XMLWorker.RuleValues TempRule = new XMLWorker.RuleValues();

            TempRule = XMLFileHandler.LoadRule(trwMain.SelectedNode.Tag.ToString(), sRuleName, true);

            pnlCCBCCRules.chkCCInsert.Checked = TempRule.bInsert;
            pnlCCBCCRules.cmbCCRule.Text = TempRule.sRuleName;
            pnlCCBCCRules.rdbCCAllMail.Checked = TempRule.bAll;
            pnlCCBCCRules.rdbCCSelected.Checked = TempRule.bOnly;
            pnlCCBCCRules.chkToCC.Checked = TempRule.bIfTo;
            pnlCCBCCRules.txtToCC.Text = TempRule.sIfTo;
            pnlCCBCCRules.chkSubjectCC.Checked = TempRule.bIfSubject;
            pnlCCBCCRules.txtSubjectCC.Text = TempRule.sIfSubject;
            pnlCCBCCRules.chkAttachmentCC.Checked = TempRule.bIfAttachment;
            pnlCCBCCRules.txtAttachmentCC.Text = TempRule.sIfAttachment;
        }

        /// <summary>
        /// Counterpart of WhenCCDelete that reloads only the BCC controls and passes false to
        /// LoadRule.
        /// </summary>
        private void WhenBCCDelete(string sRuleName)
        {
            XMLWorker XMLFileHandler = new XMLWorker();
            XMLWorker.RuleValues TempRule = new XMLWorker.RuleValues();

            TempRule = XMLFileHandler.LoadRule(trwMain.SelectedNode.Tag.ToString(), sRuleName, false);

            pnlCCBCCRules.chkBCCInsert.Checked = TempRule.bInsert;
            pnlCCBCCRules.cmbBCCRule.Text = TempRule.sRuleName;
            pnlCCBCCRules.rdbBCCAllMail.Checked = TempRule.bAll;
            pnlCCBCCRules.rdbBCCSelected.Checked = TempRule.bOnly;
            pnlCCBCCRules.chkToBCC.Checked = TempRule.bIfTo;
            pnlCCBCCRules.txtToBCC.Text = TempRule.sIfTo;
            pnlCCBCCRules.chkSubjectBCC.Checked = TempRule.bIfSubject;
            pnlCCBCCRules.txtSubjectBCC.Text = TempRule.sIfSubject;
            pnlCCBCCRules.chkAttachmentBCC.Checked = TempRule.bIfAttachment;
            pnlCCBCCRules.txtAttachmentBCC.Text = TempRule.sIfAttachment;
        }

        /// <summary>
        /// Everything is added under Nodes[0], the "Contact Folder" root, so this depends on
        /// InitializeComponent adding that node before Common Settings.
        /// </summary>
        private void frmAlwaysCCSetup_Load(object sender, EventArgs e)
        {
            TreeNode TempNodeDefault = new TreeNode("Default");
            TempNodeDefault.Tag = "default";
            trwMain.Nodes[0].Nodes.Add(TempNodeDefault);

            TreeNode TempNodeDefaultContact = new TreeNode("Default Contacts");
            TempNodeDefaultContact.Tag = "default contacts";
            trwMain.Nodes[0].Nodes.Add(TempNodeDefaultContact);

            // Contacts directly in the default contacts folder are listed under Default Contacts;
            // its subfolders get nodes of their own below.
            Outlook.MAPIFolder fContact = m_master.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);

            FillTreeView(TempNodeDefaultContact, fContact);

            // Outlook collections are 1-based, so i runs from 1 to Count; with three subfolders i
            // takes the values 1, 2 and 3. Only this one level of subfolders is walked, since
            // FillTreeView does not recurse.
            for (int i = 1; i < (fContact.Folders.Count + 1); i++)
            {
                // Tagged as a folder node, so selecting it hides both panels.
                TreeNode TempNodeContact = new TreeNode(fContact.Folders.Item(i).Name);
                TempNodeContact.Tag = "contactfolder";
                trwMain.Nodes[0].Nodes.Add(TempNodeContact);

                FillTreeView(TempNodeContact, fContact.Folders.Item(i));
            }
        }

        /// <summary>
        /// Adds one child node for each non-empty Email1, Email2 or Email3 address of every
        /// contact, so a contact with two addresses gets two nodes. Items that are not ContactItem
        /// become null through "as" and are skipped. The lowercased address is stored as the Tag,
        /// which later serves as the user key for rule lookups. Any exception ends the filling
        /// silently and keeps the nodes added so far.
        /// </summary>
        private void FillTreeView(TreeNode parendNode, Outlook.MAPIFolder oContacts)
        {
            try
            {

                Outlook.Items oItems = oContacts.Items;

                // Items is 1-based, and Count is read again on every pass of the loop.
                int iTotal = 1;

                while (iTotal <= oItems.Count)
                {
                    Outlook.ContactItem oContact = oItems.Item(iTotal) as Outlook.ContactItem;

                    if (oContact != null)
                    {
                        if (!string.IsNullOrEmpty(oContact.Email1Address))
                        {
                            TreeNode TempContactNodeEMail = new TreeNode(oContact.FullName + " (" + oContact.Email1Address + ")");
                            TempContactNodeEMail.Tag = oContact.Email1Address.ToLower();
                            parendNode.Nodes.Add(TempContactNodeEMail);
                        }

                        if (!string.IsNullOrEmpty(oContact.Email2Address))
                        {
                            TreeNode TempContactNodeEMail = new TreeNode(oContact.FullName + " (" + oContact.Email2Address + ")");
                            TempContactNodeEMail.Tag = oContact.Email2Address.ToLower();
                            parendNode.Nodes.Add(TempContactNodeEMail);
                        }

                        if (!string.IsNullOrEmpty(oContact.Email3Address))
                        {
                            TreeNode TempContactNodeEMail = new TreeNode(oContact.FullName + " (" + oContact.Email3Address + ")");
                            TempContactNodeEMail.Tag = oContact.Email3Address.ToLower();
                            parendNode.Nodes.Add(TempContactNodeEMail);
                        }
                    }

                    iTotal = iTotal + 1;

                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Loads the panel that matches the selected node's tag; exceptions from the XML or panel
        /// calls are swallowed.
        /// </summary>
        private void trwMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {                
                // Folder nodes, including the "Contact Folder" root, return early and so never
                // reach the rule loading below.
                if ((trwMain.SelectedNode.Tag.ToString() == "default contacts") || (trwMain.SelectedNode.Tag.ToString() == "contactfolder"))
                {
                    pnlCCBCCRules.Visible = false;
                    pnlCommonSettings.Visible = false;

                    return;
                }

                // The tag keeps the spelling "commonsetings" set in InitializeComponent; both
                // strings must match. After this branch, both cases fall through to the shared
                // steps below.
                if (trwMain.SelectedNode.Tag.ToString() == "commonsetings")
                {
                    pnlCommonSettings.m_master = m_master;

                    XMLWorker XMLFileHandler = new XMLWorker();

                    // LoadDefConfig must run first so that SendTo and InsertAutomatically hold the
                    // stored values.
                    XMLFileHandler.LoadDefConfig();
                    pnlCommonSettings.txtSendTo.Text = XMLFileHandler.SendTo;
                    pnlCommonSettings.chkInsertAutomatically.Checked = XMLFileHandler.InsertAutomatically;

                    pnlCCBCCRules.Visible = false;
                    pnlCommonSettings.Visible = true;
                }
                else
                {
                    pnlCCBCCRules.Visible = true;
                    pnlCommonSettings.Visible = false;
                }


                try
                {
                    // The panel keeps the tag as its user, so later Apply calls save under that
                    // same key.
                    pnlCCBCCRules.User = trwMain.SelectedNode.Tag.ToString();
                }
                catch
                {
                }

                CleareSetRulesControls();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Its EventArgs parameter lets it be wired as a TreeViewCancelEventHandler. It never
        /// cancels, and because any failure while saving is swallowed, the selection still moves.
        /// </summary>
        private void trwMain_BeforeSelect(object sender, EventArgs e)
        {
            try
            {
                // Pending edits in either panel are saved through its Apply handler, called with
                // null sender and arguments, before the selection moves and the panels are
                // refilled for the next node.
                if (pnlCCBCCRules.m_modify)
                    pnlCCBCCRules.btnApplly_Click(null, null);

                if (pnlCommonSettings.m_modify)
                    pnlCommonSettings.btnApply_Click(null, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer container when it was created, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two root nodes. "Contact Folder" comes first so it is the Nodes[0] that Load
        /// fills. The tags given here are the strings AfterSelect compares against. The common
        /// settings panel starts hidden, and the rule panel starts visible with User null until a
        /// node is selected.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Contact Folder");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Common Settings");
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trwMain = new System.Windows.Forms.TreeView();
            this.pnlCommonSettings = new AlwaysCarbonCopy.pnlCommonSettings();
            this.pnlCCBCCRules = new AlwaysCarbonCopy.pnlCCBCCRules();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trwMain);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlCommonSettings);
            this.splitContainer1.Panel2.Controls.Add(this.pnlCCBCCRules);
            this.splitContainer1.Size = new System.Drawing.Size(797, 479);
            this.splitContainer1.SplitterDistance = 189;
            this.splitContainer1.TabIndex = 0;
            // 
            // trwMain
            // 
            this.trwMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trwMain.Location = new System.Drawing.Point(0, 0);
            this.trwMain.Name = "trwMain";
            treeNode1.Name = "ContactFolder";
            treeNode1.Tag = "contactfolder";
            treeNode1.Text = "Contact Folder";
            treeNode2.Name = "CommonSettings";
            treeNode2.Tag = "commonsetings";
            treeNode2.Text = "Common Settings";
            this.trwMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.trwMain.Size = new System.Drawing.Size(189, 479);
            this.trwMain.TabIndex = 0;
            this.trwMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trwMain_AfterSelect);
            this.trwMain.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trwMain_BeforeSelect);
            // 
            // pnlCommonSettings
            // 
            this.pnlCommonSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCommonSettings.Name = "pnlCommonSettings";
            this.pnlCommonSettings.TabIndex = 1;
            this.pnlCommonSettings.Visible = false;
            // 
            // pnlCCBCCRules
            // 
            this.pnlCCBCCRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCCBCCRules.Name = "pnlCCBCCRules";
            this.pnlCCBCCRules.TabIndex = 0;
            this.pnlCCBCCRules.User = null;
            // 
            // frmAlwaysCCSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 479);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAlwaysCCSetup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Always CC/BCC setup";
            this.Load += new System.EventHandler(this.frmAlwaysCCSetup_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
