using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Delete_Duplicate_Contacts
{
    /// <summary>
    /// Lets the user pick contact folders from the tree that frmDDC fills: one selected folder,
    /// or, when made for several folders, every checked one.
    /// </summary>
    public partial class frmContactsBrowser : Form
    {
        /// <summary>
        /// Whether the browser opened last was made for several folders; GetFoldersToScan reads
        /// the checked nodes then, and the selected node otherwise.
        /// </summary>
        public static bool m_bMultiSelect = false;

        public frmContactsBrowser(Outlook._Application app, bool multiSelect)
        {
            InitializeComponent();
            m_bMultiSelect = multiSelect;
            treeContacts.CheckBoxes = multiSelect;
        }

        /// <summary>
        /// Mono forgets a TreeView's selected node once the closed dialog's window is gone, and
        /// frmDDC reads it after ShowDialog; the node selected at closing is put back.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            TreeNode selected = null;
            FormClosing += (s, e) => selected = treeContacts.SelectedNode;
            DialogResult result = base.ShowDialog();
            treeContacts.SelectedNode = selected;
            return result;
        }

        private void frmContactsBrowser_Load(object sender, EventArgs e)
        {
            // The root, the default contacts folder, is chosen until the user picks another.
            if (treeContacts.SelectedNode == null && treeContacts.Nodes.Count > 0)
                treeContacts.SelectedNode = treeContacts.Nodes[0];
        }
    }
}
