using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace RemoveDuplicates
{
    /// <summary>
    /// Lets the user pick mail folders from the tree that frmMain fills: one selected folder, or,
    /// when made for several folders, every checked one.
    /// </summary>
    public class frmBrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Whether the browser opened last was made for several folders; GetFoldersToScan reads
        /// the checked nodes then, and the selected node otherwise.
        /// </summary>
        public static bool m_bMultiSelect = false;

        public System.Windows.Forms.TreeView treeFolders;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public frmBrowser(Outlook._Application app, bool multiSelect)
        {
            InitializeComponent();
            m_bMultiSelect = multiSelect;
            treeFolders.CheckBoxes = multiSelect;
        }

        /// <summary>
        /// Mono forgets a TreeView's selected node once the closed dialog's window is gone, and
        /// frmMain reads it after ShowDialog; the node selected at closing is put back.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            TreeNode selected = null;
            FormClosing += (s, e) => selected = treeFolders.SelectedNode;
            DialogResult result = base.ShowDialog();
            treeFolders.SelectedNode = selected;
            return result;
        }

        private void frmBrowser_Load(object sender, EventArgs e)
        {
            // The first store is chosen until the user picks another folder.
            if (treeFolders.SelectedNode == null && treeFolders.Nodes.Count > 0)
                treeFolders.SelectedNode = treeFolders.Nodes[0];
        }

        #region Windows Form Designer generated code - InitializeComponent();
        private void InitializeComponent()
        {
            this.treeFolders = new System.Windows.Forms.TreeView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeFolders
            // 
            this.treeFolders.HideSelection = false;
            this.treeFolders.Location = new System.Drawing.Point(12, 12);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.Size = new System.Drawing.Size(276, 250);
            this.treeFolders.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(132, 272);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(213, 272);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmBrowser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 307);
            this.Controls.Add(this.treeFolders);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Folder";
            this.Load += new System.EventHandler(this.frmBrowser_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
