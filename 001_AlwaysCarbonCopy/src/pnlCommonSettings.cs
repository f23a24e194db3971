/*
 * A panel that saves the send-to address and the auto-insert flag through XMLWorker. m_modify
 * records whether either field changed since the last save or close.
 */
using System;
using System.Windows.Forms;

namespace AlwaysCarbonCopy
{
    /// <summary>
    /// The address that is added to CC or BCC, and whether it is added automatically on send.
    /// </summary>
    public partial class pnlCommonSettings : UserControl
    {
        #region Global Attributes

        public AddinModule m_master;
        public bool m_modify;

        #endregion

        #region Constructors

        public pnlCommonSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Functions

        /// <summary>
        /// A fresh XMLWorker is given only these two values before SaveDefConfig runs. The flag is
        /// cleared only after the save returns.
        /// </summary>
        public void btnApply_Click(object sender, EventArgs e)
        {
            XMLWorker xml = new XMLWorker();
            xml.SendTo = txtSendTo.Text;
            xml.InsertAutomatically = chkInsertAutomatically.Checked;
            xml.SaveDefConfig();
            m_modify = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Apply runs first, so the settings are saved before the enclosing form closes.
            btnApply_Click(null, null);
            btnCancel_Click(null, null);
        }

        /// <summary>
        /// This assumes the panel's Form is exactly three parents up; any other nesting makes the
        /// cast or the parent chain throw.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((Form)this.Parent.Parent.Parent).Close();
            m_modify = false;
        }

        private void SetModify(object sender, EventArgs e)
        {
            m_modify = true;
        }

        #endregion
    }
}
