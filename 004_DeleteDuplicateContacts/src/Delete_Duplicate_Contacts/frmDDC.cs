/*
 * Lets the user pick Outlook contact folders, choose which contact fields must match, and then
 * delete or move every contact whose selected fields all equal those of an earlier contact in the
 * scan. The folder pickers fill a frmContactsBrowser tree from the default Contacts folder. The
 * chosen tree paths are resolved back to MAPIFolder objects and stored in
 * AddinModule.m_lstContactFolders and lstFolders. btnRemove_Click saves the checkbox states,
 * copies the folder list and starts DeleteDuplicates on a separate thread, and the button's
 * caption serves as the run state, switching between "Remove Now..." and "Stop". The worker reads
 * controls and updates the progress bar only through Invoke, and when it finishes it reports the
 * count and restores the caption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Outlook=Microsoft.Office.Interop.Outlook;
using DeleteDuplicateContacts;

namespace Delete_Duplicate_Contacts
{
    public partial class frmDDC : Form
    {
        /// <summary>
        /// Keeps each scanned item together with the tree path of the folder it came from, so
        /// DeleteContact and MoveContact can find that folder again with GetMAPIFolderByPath and
        /// match the item by EntryID.
        /// </summary>
        public struct Contact
        {
            public Microsoft.Office.Interop.Outlook.ContactItem olContactItem;
            public string sContactPath;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Folder paths gathered from the browser tree; GetFoldersToScan clears and refills it on
        /// every confirmed selection.
        /// </summary>
        public static List<String> m_lstCheckedFolders = new List<String>();
        /// <summary>
        /// Working list of every contact read in a run; DeleteDuplicates clears it at the start and
        /// removes entries from it as duplicates are handled.
        /// </summary>
        public static List<Contact> m_lstAllContacts = new List<Contact>();
        /// <summary>
        /// Number of contacts deleted or moved in the current run, reset by btnRemove_Click and
        /// used to word the final message.
        /// </summary>
        public static int m_removedItemsCount = 0;

        public static Outlook._Application HostApp;
        /// <summary>
        /// Root of every folder tree shown to the user and the starting point of every path
        /// resolved by GetMAPIFolderByPath.
        /// </summary>
        private Outlook.MAPIFolder m_fldrContacts = null;

        // Thread used for executing remove duplicate contact processing
        public static System.Threading.Thread thDelete;

        // Constructor
        public frmDDC(Outlook._Application app)
        {
            // InitializeComponent must run first, since SetCheckboxesStates writes to the check
            // boxes it creates; the saved states then replace the designer defaults.
            InitializeComponent();
            SetCheckboxesStates();
            HostApp = app;
            // Needs HostApp, which is set on the line above.
            m_fldrContacts = HostApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
        }

        // Event handlers
        #region Events
        private void btnChooseFldr_Click(object sender, EventArgs e)
        {
            // Passing false asks for a single folder, so GetFoldersToScan takes the tree's
            // SelectedNode.
            frmContactsBrowser frmBrowse = new frmContactsBrowser(HostApp, false);
            // The root node carries the Contacts folder's own name, which makes it the first
            // segment of each FullPath, the segment GetMAPIFolderByPath skips.
            TreeNode root = frmBrowse.treeContacts.Nodes.Add(m_fldrContacts.Name);
            BuildTreeView(root, m_fldrContacts);
            frmBrowse.treeContacts.ExpandAll();
            frmBrowse.ShowDialog();
            // Only an OK result replaces the current scan list; cancelling keeps it.
            if (frmBrowse.DialogResult == DialogResult.OK)
                GetFoldersToScan(frmBrowse);
        }

        private void btnChooseMultiFldrs_Click(object sender, EventArgs e)
        {
            // Same as btnChooseFldr_Click except the browser is opened with true, and
            // GetFoldersToScan then collects every checked node.
            frmContactsBrowser frmBrowse = new frmContactsBrowser(HostApp, true);
            TreeNode root = frmBrowse.treeContacts.Nodes.Add(m_fldrContacts.Name);
            BuildTreeView(root, m_fldrContacts);
            frmBrowse.treeContacts.ExpandAll();
            frmBrowse.ShowDialog();
            if (frmBrowse.DialogResult == DialogResult.OK)
                GetFoldersToScan(frmBrowse);
        }

        private void btnChooseMoveToFldr_Click(object sender, EventArgs e)
        {
            // Choosing a target implies the move option, so the radio button is set before the
            // dialog opens.
            rdMove.Checked = true;
            frmContactsBrowser frmBrowse = new frmContactsBrowser(HostApp, false);
            TreeNode root = frmBrowse.treeContacts.Nodes.Add(m_fldrContacts.Name);
            BuildTreeView(root, m_fldrContacts);
            frmBrowse.treeContacts.ExpandAll();
            frmBrowse.ShowDialog();
            // The stored text is a tree path, which DeleteDuplicates resolves to a folder with
            // GetMAPIFolderByPath when moving.
            if (frmBrowse.DialogResult == DialogResult.OK)
                txtMoveTo.Text = frmBrowse.treeContacts.SelectedNode.FullPath;
        }

        private void rdMove_CheckedChanged(object sender, EventArgs e)
        {
            // The target path box is usable only while moving is the selected handling.
            txtMoveTo.Enabled = rdMove.Checked;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // A run starts only from the idle caption, with at least one folder listed and at
            // least one field box checked; when the caption is Stop the click stops the run
            // instead, and otherwise it does nothing.
            if (btnRemove.Text == "Remove Now..." && lstFolders.Items.Count > 0 &&
                (chkFName.Checked || chkLName.Checked || chkCompany.Checked || chkBAddress.Checked ||
                chkHomeAddress.Checked || chkHomePhone.Checked || chkEmail.Checked || chkNotes.Checked ||
                chkMobile.Checked || chkFileAs.Checked || chkBPhone.Checked || chkBFax.Checked))
            {
                btnRemove.Text = "Stop";
                // Stored in AddinModule so the next frmDDC constructor restores these boxes
                // through SetCheckboxesStates.
                AddinModule.m_CheckedFields = GetCheckboxesStates();
                // Check if the moveTo folder is selected in the search folders list
                if (rdMove.Checked)
                {
                    // Compares the move target with each listed scan path, so the user is warned
                    // when duplicates would be moved into a folder that is itself being scanned.
                    for (int i = 0; i < lstFolders.Items.Count; i++)
                    {
                        if (lstFolders.Items[i].ToString() == txtMoveTo.Text)
                        {
                            // Setting i to the count ends the loop after this match, so the
                            // warning appears at most once; answering Yes goes on to start the
                            // run.
                            i = lstFolders.Items.Count;
                            if (MessageBox.Show("The folder you want to move duplicate contacts\nto is among folders you wish to search within. \nContinue?", "Delete Duplicate Contacts Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                return;
                        }
                        // Check for valid MoveTo folder 
                        else if (txtMoveTo.Text == "")
                        {
                            // Because lstFolders has at least one item here, an empty target is
                            // caught on the first pass of the loop.
                            btnChooseMoveToFldr.Focus();
                            toolTip1.Show("    Select a folder    ", this, 378, 272, 3000);
                            return;
                        }
                    }
                }
                m_removedItemsCount = 0;
                // DeleteDuplicates runs on its own thread so the window keeps handling messages,
                // including a Stop click, during a scan.
                thDelete = new System.Threading.Thread(DeleteDuplicates);
                // A copy, so choosing folders while the run goes on leaves the run's list alone.
                thDelete.Start(new object[] { new List<AddinModule.contactFolders>(AddinModule.m_lstContactFolders) });
            }
            else if (btnRemove.Text == "Stop")
            {
                try
                {
                    try
                    {
                        // Abort ends the worker; the finally block restores the progress bar,
                        // caption and title whether or not the abort call threw.
                        thDelete.Abort();
                    }
                    catch { }
                }
                finally
                {
                    progressBar.Value = progressBar.Minimum;
                    btnRemove.Text = "Remove Now...";
                    this.Text = "Delete Duplicate Contacts";
                }
            }
        }
        #endregion Events

        // GetCheckboxesStates
        // Saves which fields are checked so that they are checked upon opening the addin
        #region GetCheckboxesStates
        private AddinModule.CheckedFields GetCheckboxesStates()
        {
            // cf is declared without new, so every one of its fields has to be set before it can
            // be returned.
            AddinModule.CheckedFields cf;
            cf.bFirstName = chkFName.Checked;
            cf.bLastName = chkLName.Checked;
            cf.bCompanyName = chkCompany.Checked;
            cf.bBusinessAddress = chkBAddress.Checked;
            cf.bHomeAddress = chkHomeAddress.Checked;
            cf.bHomePhone = chkHomePhone.Checked;
            cf.bEmail = chkEmail.Checked;
            cf.bNotes = chkNotes.Checked;
            cf.bMobile = chkMobile.Checked;
            cf.bFileAs = chkFileAs.Checked;
            cf.bBusinessPhone = chkBPhone.Checked;
            cf.bBusinessFax = chkBFax.Checked;
            return cf;
        }
        #endregion GetCheckboxesStates

        // SetCheckboxesStates
        // Checks saved the state of fields which are checked
        #region SetCheckboxesStates
        private void SetCheckboxesStates()
        {
            // Mirrors GetCheckboxesStates field for field, so the states saved when a run starts
            // come back when the form is next built.
            chkFName.Checked = AddinModule.m_CheckedFields.bFirstName;
            chkLName.Checked = AddinModule.m_CheckedFields.bLastName;
            chkCompany.Checked = AddinModule.m_CheckedFields.bCompanyName;
            chkBAddress.Checked = AddinModule.m_CheckedFields.bBusinessAddress;
            chkHomeAddress.Checked = AddinModule.m_CheckedFields.bHomeAddress;
            chkHomePhone.Checked = AddinModule.m_CheckedFields.bHomePhone;
            chkEmail.Checked = AddinModule.m_CheckedFields.bEmail;
            chkNotes.Checked = AddinModule.m_CheckedFields.bNotes;
            chkMobile.Checked = AddinModule.m_CheckedFields.bMobile;
            chkFileAs.Checked = AddinModule.m_CheckedFields.bFileAs;
            chkBPhone.Checked = AddinModule.m_CheckedFields.bBusinessPhone;
            chkBFax.Checked = AddinModule.m_CheckedFields.bBusinessFax;
        }
        #endregion SetCheckboxesStates

        // ListSearchFields
        // All the fields that data will be searched in the will be in a string delimited by a ';'
        #region ListSearchFields
        private string[] ListSearchFields()
        {
            // Each checked box appends the ContactItem property name that GetFieldByName switches
            // on, followed by ';'.
            string sList = "";
            sList += chkFName.Checked ? "FirstName;" : "";
            sList += chkLName.Checked ? "LastName;" : "";
            sList += chkCompany.Checked ? "CompanyName;" : "";
            sList += chkBAddress.Checked ? "BusinessAddress;" : "";
            sList += chkHomeAddress.Checked ? "HomeAddress;" : "";
            sList += chkHomePhone.Checked ? "HomeTelephoneNumber;" : "";
            sList += chkEmail.Checked ? "Email1Address;" : "";
            sList += chkNotes.Checked ? "Body;" : "";
            sList += chkMobile.Checked ? "MobileTelephoneNumber;" : "";
            sList += chkFileAs.Checked ? "FileAs;" : "";
            sList += chkBPhone.Checked ? "BusinessTelephoneNumber;" : "";
            sList += chkBFax.Checked ? "BusinessFaxNumber;" : "";
            // Drops the trailing ';' before splitting. For example, with only First Name and Email
            // Address checked, sList is "FirstName;Email1Address;" and the result is {"FirstName",
            // "Email1Address"}; with nothing checked the method returns null.
            if (sList.Length > 1)
            {
                String trimmedList = sList.Substring(0, sList.Length - 1);
                String[] lst = trimmedList.Split(';');
                return lst;
            }
            else
                return null;
        }
        #endregion ListSearchFields

        // GetFieldByName
        // Uses the field name to retrun the field's value
        #region GetFieldByName
        private String GetFieldByName(Outlook.ContactItem olCI, String sFieldName)
        {
            // Maps each name produced by ListSearchFields to the matching ContactItem property;
            // any other name yields "", which would compare equal for every pair.
            switch (sFieldName)
            {
                case "FirstName": return olCI.FirstName;
                case "LastName": return olCI.LastName;
                case "CompanyName": return olCI.CompanyName;
                case "BusinessAddress": return olCI.BusinessAddress;
                case "HomeAddress": return olCI.HomeAddress;
                case "HomeTelephoneNumber": return olCI.HomeTelephoneNumber;
                case "Email1Address": return olCI.Email1Address;
                case "Body": return olCI.Body;
                case "MobileTelephoneNumber": return olCI.MobileTelephoneNumber;
                case "FileAs": return olCI.FileAs;
                case "BusinessTelephoneNumber": return olCI.BusinessTelephoneNumber;
                case "BusinessFaxNumber": return olCI.BusinessFaxNumber;
                default: return "";
            }
        }
        #endregion GetFieldByName

        // GetMAPIFolderByPath
        // Returns the specified folder via path sPath
        #region GetMAPIFolderByPath
        private Outlook.MAPIFolder GetMAPIFolderByPath(String sPath)
        {
            String pth = sPath;
            // Paths are tree FullPath strings split on '\'. Part 0 is the root node's name, so the
            // walk starts at m_fldrContacts and descends one subfolder per remaining part; for
            // example "Contacts\Work\Clients" resolves to
            // m_fldrContacts.Folders["Work"].Folders["Clients"].
            String[] arrPthParts = pth.Split('\\');
            Outlook.MAPIFolder olFolder = null;
            olFolder = m_fldrContacts;
            for (int i = 1; i < arrPthParts.Length; i++)
                olFolder = olFolder.Folders[arrPthParts[i]];

            return olFolder;
        }
        #endregion GetMAPIFolderByPath

        // BuildTreeView
        // Used for displaying a list of available Contacts folders
        #region BuildTreeView
        private void BuildTreeView(TreeNode rootNode, Microsoft.Office.Interop.Outlook.MAPIFolder curFolder)
        {
            // Outlook folder collections are indexed from 1 while TreeNode collections start at 0,
            // so the child node just added for folder index is Nodes[index - 1]; the recursion
            // then adds the whole subtree below it.
            int index = 1;
            while (index <= curFolder.Folders.Count)
            {
                // A folder whose name or subfolders cannot be read is passed over, and the walk
                // continues with the next sibling.
                try
                {
                    rootNode.Nodes.Add(curFolder.Folders[index].Name);
                    BuildTreeView(rootNode.Nodes[index - 1], curFolder.Folders[index]);
                }
                catch { }
                index++;
            }
        }
        #endregion BuildTreeView

        // GetAllCheckedNodes
        // Used recursively in GetFoldersToScan for finding all the checked nodes
        #region GetAllCheckedNodes
        private void GetAllCheckedNodes(TreeNode root)
        {
            // Depth-first: a checked node is recorded before its children, so paths come out in
            // tree order, parent before child.
            for (int i = 0; i < root.GetNodeCount(false); i++)
            {
                if (root.Nodes[i].Checked)
                    m_lstCheckedFolders.Add(root.Nodes[i].FullPath);
                GetAllCheckedNodes(root.Nodes[i]);
            }
        }
        #endregion GetAllCheckedNodes

        // GetFoldersToScan
        // Saves list of folders that should be scanned
        #region GetFoldersToScan
        private void GetFoldersToScan(frmContactsBrowser frmBrowse)
        {
            // Both lists are rebuilt from scratch, so each OK in a browser replaces the previous
            // selection rather than adding to it.
            AddinModule.m_lstContactFolders.Clear();
            m_lstCheckedFolders.Clear();
            // Multi-select gathers every checked node, top-level nodes included; single select
            // takes only the highlighted node.
            if (frmContactsBrowser.m_bMultiSelect)
            {
                for (int i = 0; i < frmBrowse.treeContacts.Nodes.Count; i++)
                {
                    if (frmBrowse.treeContacts.Nodes[i].Checked)
                        m_lstCheckedFolders.Add(frmBrowse.treeContacts.Nodes[i].FullPath);
                    GetAllCheckedNodes(frmBrowse.treeContacts.Nodes[i]);
                }
            }
            else
                m_lstCheckedFolders.Add(frmBrowse.treeContacts.SelectedNode.FullPath);
            for (int i = 0; i < m_lstCheckedFolders.Count; i++)
            {
                AddinModule.contactFolders cf;
                cf.sPath = m_lstCheckedFolders[i];
                // Each path is resolved to its MAPIFolder now, and DeleteDuplicates reads items
                // through these stored folders.
                cf.olFolder = GetMAPIFolderByPath(cf.sPath);
                AddinModule.m_lstContactFolders.Add(cf);
            }
            // The list box shows the same paths, which btnRemove_Click compares with the move
            // target text.
            lstFolders.Items.Clear();
            for (int i = 0; i < AddinModule.m_lstContactFolders.Count; i++)
                lstFolders.Items.Add(AddinModule.m_lstContactFolders[i].sPath);
        }
        #endregion GetFoldersToScan

        // DeleteContact
        // Used for deleting the duplicate contact
        #region DeleteContact
        private void DeleteContact(Contact contactToDelete)
        {
            // Find the Contact on disk and delete it
            // Items that are not contacts, such as distribution lists, are passed over.
            for (int i = 1; i <= GetMAPIFolderByPath(contactToDelete.sContactPath).Items.Count; i++)
            {
                // Outlook item indexes start at 1. The folder is looked up again by path on each
                // access, and the item is matched by EntryID, not by position.
                Outlook.ContactItem oContactItem = GetMAPIFolderByPath(contactToDelete.sContactPath).Items[i] as Outlook.ContactItem;
                if (oContactItem != null && oContactItem.EntryID == contactToDelete.olContactItem.EntryID)
                {
                    // After Remove, i is set to the new count so the loop's increment ends it;
                    // only the first matching item is removed.
                    GetMAPIFolderByPath(contactToDelete.sContactPath).Items.Remove(i);
                    i = GetMAPIFolderByPath(contactToDelete.sContactPath).Items.Count;
                }
            }
        }
        #endregion DeleteContact

        // MoveContact
        // Used for moving the duplicate contact
        #region MoveContact
        private void MoveContact(Contact contactToMove, Outlook.MAPIFolder destination)
        {
            // Find the Contact on disk and move it
            for (int i = 1; i <= GetMAPIFolderByPath(contactToMove.sContactPath).Items.Count; i++)
            {
                Outlook.ContactItem oContactItem = GetMAPIFolderByPath(contactToMove.sContactPath).Items[i] as Outlook.ContactItem;
                if (oContactItem != null && oContactItem.EntryID == contactToMove.olContactItem.EntryID)
                {
                    // The original is copied, the copy is saved and moved to destination, and only
                    // then is the original removed from its folder.
                    Outlook.ContactItem oCIMoved = (Outlook.ContactItem)GetMAPIFolderByPath(contactToMove.sContactPath).Items[i];
                    Outlook.ContactItem oCIAdded = (Outlook.ContactItem)oCIMoved.Copy();
                    try
                    {
                        oCIAdded.Save();
                        oCIAdded.Move(destination);
                        GetMAPIFolderByPath(contactToMove.sContactPath).Items.Remove(i);
                        i = GetMAPIFolderByPath(contactToMove.sContactPath).Items.Count;
                    }
                    catch { }
                }
            }
        }
        #endregion MoveContact

        // DeleteDuplicates
        // Delete the duplicate contact from disk
        #region DeleteDuplicates
        private void DeleteDuplicates(Object o)
        {
            // The argument is the object array built in btnRemove_Click; element 0 is the copied
            // folder list, so later selections on the form do not change this run.
            Object[] oarg = (Object[])o;
            List<AddinModule.contactFolders> lstLocal = (List<AddinModule.contactFolders>)oarg[0];
            Contact contact;
            Double dTemp = 0;
            Boolean bAllEqual = false;
            // The form's controls are read on the window's thread, once for the run.
            String[] arrSearchFields = (String[])Invoke(new Func<String[]>(ListSearchFields));
            Boolean bDelete = (Boolean)Invoke(new Func<Boolean>(() => rdDelete.Checked));
            String sMoveTo = (String)Invoke(new Func<String>(() => txtMoveTo.Text));
            // btnRemove_Click starts this thread only when at least one field box is checked, so
            // the field list normally has entries here.
            if (arrSearchFields.Length == 0)
                return;
            // Put all contacts to list
            m_lstAllContacts.Clear();
            for (int i = 0; i < lstLocal.Count; i++)
            {
                for (int j = 1; j <= lstLocal[i].olFolder.Items.Count; j++)
                {
                    try
                    {
                        // A cast that fails, for an item that is not a ContactItem, throws, and
                        // the item is left out of the comparison.
                        contact.olContactItem = (Outlook.ContactItem)lstLocal[i].olFolder.Items[j];
                        contact.sContactPath = lstLocal[i].sPath;
                        m_lstAllContacts.Add(contact);
                        contact.olContactItem = null;
                        contact.sContactPath = "";
                    }
                    catch { }
                }
            }
            // Each removal adds step percent. For example, 4 contacts give a step of 25, so three
            // removals reach 75; since at most Count - 1 items can be removed, the sum stays below
            // 100, inside the bar's default range.
            Double step = (m_lstAllContacts.Count > 0) ? 100.0 / m_lstAllContacts.Count : 0;
            Invoke(new MethodInvoker(() => progressBar.Value = 0));
            // Find duplicates
            for (int listIndex = 0; listIndex < m_lstAllContacts.Count - 1; listIndex++)
            {
                // Each later contact i is compared with the contact at listIndex; on a match the
                // later one is removed and the earlier one kept, so the first occurrence in folder
                // order survives.
                for (int i = listIndex + 1; i < m_lstAllContacts.Count; i++)
                {
                    for (int j = 0; j < arrSearchFields.Length; j++)
                    {
                        try
                        {
                            // bAllEqual is set true as soon as one selected field differs or
                            // cannot be read, and j is pushed to the length to end the field loop.
                            // Values compare with string ==, so two null fields count as equal
                            // while null and "" do not.
                            bAllEqual = false;
                            if (GetFieldByName(m_lstAllContacts[listIndex].olContactItem, arrSearchFields[j]) == GetFieldByName(m_lstAllContacts[i].olContactItem, arrSearchFields[j]))
                            { }
                            else
                            {
                                j = arrSearchFields.Length;
                                bAllEqual = true;
                            }
                        }
                        catch
                        {
                            j = arrSearchFields.Length;
                            bAllEqual = true;
                        }
                    }
                    // Reached with bAllEqual false only when every selected field matched.
                    if (!bAllEqual)
                    {
                        try
                        {
                            if (bDelete)
                                DeleteContact(m_lstAllContacts[i]);
                            else
                                MoveContact(m_lstAllContacts[i], GetMAPIFolderByPath(sMoveTo));
                            // RemoveAt shifts the next contact into slot i, and i-- makes the loop
                            // look at that slot again, so no contact is skipped; since i is always
                            // above listIndex, the kept contact's position is unchanged.
                            m_lstAllContacts.RemoveAt(i);
                            i--;
                            m_removedItemsCount++;
                            dTemp += step;
                            // Banker's rounding: for example 12.5 rounds to 12 and 13.5 to 14.
                            Int32 value = (Int32)Math.Round(dTemp, 0, MidpointRounding.ToEven);
                            // The window is changed on its own thread; an update that arrives after Stop is dropped.
                            Invoke(new MethodInvoker(delegate
                            {
                                if (btnRemove.Text != "Stop") return;
                                progressBar.Value = value;
                                this.Text = "Removing Duplicate Contacts: " + progressBar.Value.ToString() + '%';
                            }));
                        }
                        catch { }
                    }
                }
            }
            // All done, inform user
            string strMsg = "";
            // Picks singular or plural wording from the final count.
            switch (m_removedItemsCount)
            {
                case 0: strMsg = "No duplicates found."; break;
                case 1: strMsg = "1 duplicate removed."; break;
                default: strMsg = m_removedItemsCount.ToString() + " duplicates removed."; break;
            }
            try
            {
                // The closing updates and the result box run on the window's thread, and the
                // caption goes back to the idle text so another run can start.
                Invoke(new MethodInvoker(delegate
                {
                    progressBar.Value = progressBar.Maximum;
                    this.Text = "Removing Duplicate Contacts: Done";
                    MessageBox.Show(strMsg, "Delete Duplicate Contacts Result", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    progressBar.Value = progressBar.Minimum;
                    btnRemove.Text = "Remove Now...";
                    this.Text = "Delete Duplicate Contacts";
                }));
            }
            catch (InvalidOperationException) { } // the window was closed during the run
        }
        #endregion DeleteDuplicates
    }
}
