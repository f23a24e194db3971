/*
 * Edits one user's CC and BCC rules through two mirrored sets of controls, each with a rule-name
 * combo, an all-mail or matching-only choice and three condition checkbox and text pairs. Picking
 * a name loads that rule from XMLWorker into the controls. Save writes the user config and then
 * the rule's values, and Delete removes the rule and shows the first remaining one. Every
 * XMLWorker call takes m_user, so User must be set before any rule handler runs. m_modify records
 * edits: it is raised by text changes and cleared by Apply and Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlwaysCarbonCopy
{
    public partial class pnlCCBCCRules : UserControl
    {
        #region Global Attributes

        /// <summary>
        /// User key passed to every XMLWorker call for loading, saving, deleting and listing rules.
        /// </summary>
        private string m_user;
        /// <summary>
        /// Set true by SetModify and cleared by Apply and Cancel; OK leaves it true because it sets
        /// it after running both.
        /// </summary>
        public bool m_modify;

        #endregion

        #region Constructors

        public pnlCCBCCRules()
        {
            InitializeComponent();
        }   

        #endregion

        #region Properties

        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }
        #endregion

        #region Form Functions

        /// <summary>
        /// Disabling the group box also disables every control inside it, so the whole CC rule
        /// editor follows this checkbox.
        /// </summary>
        private void chkCCInsert_CheckedChanged(object sender, EventArgs e) {this.grbCCRules.Enabled = this.chkCCInsert.Checked;}
        
        /// <summary>
        /// Both radios raise CheckedChanged when the choice flips; only the one that became checked
        /// calls CCEnable, so it runs once per switch.
        /// </summary>
        private void rdbCCAllMail_CheckedChanged(object sender, EventArgs e) { if (this.rdbCCAllMail.Checked) CCEnable(); }
        
        private void rdbCCSelected_CheckedChanged(object sender, EventArgs e) { if (this.rdbCCSelected.Checked) CCEnable(); }
        
        /// <summary>
        /// Condition checkboxes are usable only in matching-only mode, and each text box only when
        /// its checkbox is usable and checked. For example, with rdbCCSelected checked and chkToCC
        /// unchecked, chkToCC is enabled and txtToCC is disabled; with rdbCCAllMail checked, all
        /// six are disabled.
        /// </summary>
        private void CCEnable()
        {
            chkToCC.Enabled = rdbCCSelected.Checked;
            // When chkToCC is disabled, the else branch yields that same false Enabled value, so
            // the text box is disabled too.
            txtToCC.Enabled = chkToCC.Enabled ? chkToCC.Checked : chkToCC.Enabled;
            chkSubjectCC.Enabled = rdbCCSelected.Checked;
            txtSubjectCC.Enabled = chkSubjectCC.Enabled ? chkSubjectCC.Checked : chkSubjectCC.Enabled;
            chkAttachmentCC.Enabled = rdbCCSelected.Checked;
            txtAttachmentCC.Enabled = chkAttachmentCC.Enabled ? chkAttachmentCC.Checked : chkAttachmentCC.Enabled;
        }
        
        private void chkBCCInsert_CheckedChanged(object sender, EventArgs e) { this.grbBCCRules.Enabled = this.chkBCCInsert.Checked; }
        
        private void rdbBCCAllMail_CheckedChanged(object sender, EventArgs e) { if (this.rdbBCCAllMail.Checked) BCCEnable(); }
        
        private void rdbBCCSelected_CheckedChanged(object sender, EventArgs e) { if (this.rdbBCCSelected.Checked) BCCEnable(); }
        
        /// <summary>
        /// Same rule as CCEnable, applied to the BCC condition controls and driven by
        /// rdbBCCSelected.
        /// </summary>
        private void BCCEnable()
        {
            chkToBCC.Enabled = rdbBCCSelected.Checked;
            txtToBCC.Enabled = chkToBCC.Enabled ? chkToBCC.Checked : chkToBCC.Enabled;
            chkSubjectBCC.Enabled = rdbBCCSelected.Checked;
            txtSubjectBCC.Enabled = chkSubjectBCC.Enabled ? chkSubjectBCC.Checked : chkSubjectBCC.Enabled;
            chkAttachmentBCC.Enabled = rdbBCCSelected.Checked;
            txtAttachmentBCC.Enabled = chkAttachmentBCC.Enabled ? chkAttachmentBCC.Checked : chkAttachmentBCC.Enabled;
        }
        
        /// <summary>
        /// While the checkbox is usable, the text box follows its Checked state; otherwise it takes
        /// the matching-only radio's state.
        /// </summary>
        private void chkToCC_CheckedChanged(object sender, EventArgs e) { txtToCC.Enabled = chkToCC.Enabled ? chkToCC.Checked : rdbCCSelected.Checked; }
        
        private void chkSubjectCC_CheckedChanged(object sender, EventArgs e) { this.txtSubjectCC.Enabled = chkSubjectCC.Enabled ? chkSubjectCC.Checked : rdbCCSelected.Checked; }
        
        private void chkAttachmentCC_CheckedChanged(object sender, EventArgs e) { txtAttachmentCC.Enabled = chkAttachmentCC.Enabled ? chkAttachmentCC.Checked : rdbCCSelected.Checked; }
        
        private void chkToBCC_CheckedChanged(object sender, EventArgs e) { txtToBCC.Enabled = chkToBCC.Enabled ? chkToBCC.Checked : rdbBCCSelected.Checked; }
        
        private void chkSubjectBCC_CheckedChanged(object sender, EventArgs e) { txtSubjectBCC.Enabled = chkSubjectBCC.Enabled ? chkSubjectBCC.Checked : rdbBCCSelected.Checked; }
        
        private void chkAttachmentBCC_CheckedChanged(object sender, EventArgs e) { txtAttachmentBCC.Enabled = chkAttachmentBCC.Enabled ? chkAttachmentBCC.Checked : rdbBCCSelected.Checked; }
        
        /// <summary>
        /// Resets the CC editor to an unnamed all-mail rule with empty conditions; chkCCInsert is
        /// left as it is. Each Text assignment fires SetModify, so m_modify becomes true.
        /// </summary>
        private void btnCCNewRule_Click(object sender, EventArgs e)
        {
            this.cmbCCRule.Text = "";
            // Checking this radio raises rdbCCAllMail_CheckedChanged, which runs CCEnable and
            // disables the condition controls.
            this.rdbCCAllMail.Checked = true;
            this.rdbCCSelected.Checked = false;
            
            chkToCC.Checked = false;
            txtToCC.Text = "";
            chkSubjectCC.Checked = false;
            txtSubjectCC.Text = "";
            chkAttachmentCC.Checked = false;
            txtAttachmentCC.Text = "";
            GetRulesNamesByUserTo(m_user);
        }
        
        /// <summary>
        /// Does nothing but refresh the lists when the combo text is empty. Otherwise it records
        /// both combo names for the user, then stores the CC values under the combo text. A failure
        /// in either step shows one error box, and the lists are refreshed either way.
        /// </summary>
        private void btnCCSaveRule_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(cmbCCRule.Text))
                {
                    SaveUserRule();
                    XMLWorker xml = new XMLWorker();
                    XMLWorker.RuleValues values = new XMLWorker.RuleValues();
                    values.bInsert = this.chkCCInsert.Checked;
                    values.sRuleName = this.cmbCCRule.Text;
                    values.bAll = this.rdbCCAllMail.Checked;
                    values.bOnly = this.rdbCCSelected.Checked;
                    values.bIfTo = this.chkToCC.Checked;
                    values.sIfTo = this.txtToCC.Text;
                    values.bIfSubject = this.chkSubjectCC.Checked;
                    values.sIfSubject = this.txtSubjectCC.Text;
                    values.bIfAttachment = this.chkAttachmentCC.Checked;
                    values.sIfAttachment = this.txtAttachmentCC.Text;
                    xml.SaveCCRule(m_user, cmbCCRule.Text, values);
                }
            }
            catch
            {
                MessageBox.Show("Can't save config file", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Refreshing puts a newly saved name into the combo's list.
            GetRulesNamesByUserTo(m_user);
        }

        
        /// <summary>
        /// The name is lowercased before lookup, as in cmbCCRule_SelectedIndexChanged; the true
        /// flag picks the CC set, matching LoadRule's flag in the CC handlers.
        /// </summary>
        private void btnCCDeleteRule_Click(object sender, EventArgs e)
        {
            XMLWorker xml = new XMLWorker();
            xml.DeleteRule(m_user, cmbCCRule.Text.ToLower(), true);
            GetRulesNamesByUserTo(m_user);
            // After the list is refreshed, the first remaining rule is shown; with none left the
            // editor is reset through the New Rule handler.
            if (cmbCCRule.Items.Count != 0) WhenCCDelete(cmbCCRule.Items[0].ToString());
            else btnCCNewRule_Click(null, null);        
        }
        
        /// <summary>
        /// Copies every stored value of the chosen rule back into the controls, including the combo
        /// text. The radio and checkbox assignments raise their own handlers, so the enabled states
        /// follow. The Text writes fire SetModify, so selecting a rule alone sets m_modify.
        /// </summary>
        private void cmbCCRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            XMLWorker xml = new XMLWorker();

            XMLWorker.RuleValues values = new XMLWorker.RuleValues();
            values = xml.LoadRule(m_user, cmbCCRule.Text.ToLower(), true);

            // Loading this value also enables or disables the whole CC group box through
            // chkCCInsert_CheckedChanged.
            chkCCInsert.Checked = values.bInsert;
            cmbCCRule.Text = values.sRuleName;
            rdbCCAllMail.Checked = values.bAll;
            rdbCCSelected.Checked = values.bOnly;
            chkToCC.Checked = values.bIfTo;
            txtToCC.Text = values.sIfTo;
            chkSubjectCC.Checked = values.bIfSubject;
            txtSubjectCC.Text = values.sIfSubject;
            chkAttachmentCC.Checked = values.bIfAttachment;
            txtAttachmentCC.Text = values.sIfAttachment;
        }
        
        /// <summary>
        /// Mirror of btnCCNewRule_Click for the BCC controls.
        /// </summary>
        private void btnBCCNewRule_Click(object sender, EventArgs e)
        {
            cmbBCCRule.Text = "";
            rdbBCCAllMail.Checked = true;
            rdbBCCSelected.Checked = false;
            
            chkToBCC.Checked = false;
            txtToBCC.Text = "";
            chkSubjectBCC.Checked = false;
            txtSubjectBCC.Text = "";
            chkAttachmentBCC.Checked = false;
            txtAttachmentBCC.Text = "";
            GetRulesNamesByUserTo(m_user);
        }
        
        /// <summary>
        /// Mirror of btnCCSaveRule_Click, ending in SaveBCCRule.
        /// </summary>
        private void btnBCCSaveRule_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(cmbBCCRule.Text))
                {
                    SaveUserRule();
                    XMLWorker xml = new XMLWorker();
                    XMLWorker.RuleValues values = new XMLWorker.RuleValues();

                    values.bInsert = this.chkBCCInsert.Checked;
                    values.sRuleName = this.cmbBCCRule.Text;
                    values.bAll = this.rdbBCCAllMail.Checked;
                    values.bOnly = this.rdbBCCSelected.Checked;
                    values.bIfTo = this.chkToBCC.Checked;
                    values.sIfTo = this.txtToBCC.Text;
                    values.bIfSubject = this.chkSubjectBCC.Checked;
                    values.sIfSubject = this.txtSubjectBCC.Text;
                    values.bIfAttachment = this.chkAttachmentBCC.Checked;
                    values.sIfAttachment = this.txtAttachmentBCC.Text;
                    xml.SaveBCCRule(m_user, cmbBCCRule.Text, values);
                }
            }
            catch
            {
                MessageBox.Show("Can't save config file", "Always Carbon Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            GetRulesNamesByUserTo(m_user);
        }
        
        private void btnBCCDeleteRule_Click(object sender, EventArgs e)
        {
            XMLWorker xml = new XMLWorker();
            // The false flag selects the BCC rule set.
            xml.DeleteRule(m_user, cmbBCCRule.Text.ToLower(), false);
            GetRulesNamesByUserTo(m_user);
            if (cmbBCCRule.Items.Count != 0) WhenBCCDelete(cmbBCCRule.Items[0].ToString());
            else btnBCCNewRule_Click(null, null);        
        }

        /// <summary>
        /// Mirror of cmbCCRule_SelectedIndexChanged, loading with the false flag.
        /// </summary>
        private void cmbBCCRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            XMLWorker xml = new XMLWorker();

            XMLWorker.RuleValues values = new XMLWorker.RuleValues();
            values = xml.LoadRule(m_user, cmbBCCRule.Text.ToLower(), false);

            chkBCCInsert.Checked = values.bInsert;
            cmbBCCRule.Text = values.sRuleName;
            rdbBCCAllMail.Checked = values.bAll;
            rdbBCCSelected.Checked = values.bOnly;
            chkToBCC.Checked = values.bIfTo;
            txtToBCC.Text = values.sIfTo;
            chkSubjectBCC.Checked = values.bIfSubject;
            txtSubjectBCC.Text = values.sIfSubject;
            chkAttachmentBCC.Checked = values.bIfAttachment;
            txtAttachmentBCC.Text = values.sIfAttachment;
        }
        
        /// <summary>
        /// Fills the CC controls like a selection does, but uses the name exactly as it is held in
        /// the combo's Items.
        /// </summary>
        private void WhenCCDelete(string sRuleName)
        {
            XMLWorker xml = new XMLWorker();

            XMLWorker.RuleValues values = new XMLWorker.RuleValues();
            values = xml.LoadRule(m_user, sRuleName, true);
            
            chkCCInsert.Checked = values.bInsert;
            cmbCCRule.Text = values.sRuleName;
            rdbCCAllMail.Checked = values.bAll;
            rdbCCSelected.Checked = values.bOnly;
            chkToCC.Checked = values.bIfTo;
            txtToCC.Text = values.sIfTo;
            chkSubjectCC.Checked = values.bIfSubject;
            txtSubjectCC.Text = values.sIfSubject;
            chkAttachmentCC.Checked = values.bIfAttachment;
            txtAttachmentCC.Text = values.sIfAttachment;
         }
        
        /// <summary>
        /// BCC counterpart of WhenCCDelete, loading with the false flag.
        /// </summary>
        private void WhenBCCDelete(string sRuleName)
        {
            XMLWorker xml = new XMLWorker();

            XMLWorker.RuleValues values = new XMLWorker.RuleValues();
            values = xml.LoadRule(m_user, sRuleName, false);
            
            chkBCCInsert.Checked = values.bInsert;
            cmbBCCRule.Text = values.sRuleName;
            rdbBCCAllMail.Checked = values.bAll;
            rdbBCCSelected.Checked = values.bOnly;
            chkToBCC.Checked = values.bIfTo;
            txtToBCC.Text = values.sIfTo;
            chkSubjectBCC.Checked = values.bIfSubject;
            txtSubjectBCC.Text = values.sIfSubject;
            chkAttachmentBCC.Checked = values.bIfAttachment;
            txtAttachmentBCC.Text = values.sIfAttachment;
        }
        
        /// <summary>
        /// Saves CC first, then BCC, and each one only if its combo has a name. The flag is cleared
        /// even when a save failed and said so.
        /// </summary>
        public void btnApplly_Click(object sender, EventArgs e)
        {
            btnCCSaveRule_Click(null, null);
            this.btnBCCSaveRule_Click(null, null);
            m_modify = false;
        }
        
        /// <summary>
        /// Stores both current combo names together, so saving a CC rule also records whatever name
        /// is in the BCC combo, and the reverse.
        /// </summary>
        private void SaveUserRule()
        {
            XMLWorker xml = new XMLWorker();
            xml.SaveUserConfig(m_user, cmbCCRule.Text, cmbBCCRule.Text);
        }
        
        /// <summary>
        /// XMLWorker fills the two lists by ref. Each combo's Items is cleared and refilled in the
        /// order returned, and an empty list leaves the combo with no items, which the delete
        /// handlers check.
        /// </summary>
        public void GetRulesNamesByUserTo(string usetToAddress)
        {
            XMLWorker xml = new XMLWorker();
            List<string> RulesCC = new List<string>();
            List<string> RulesBCC = new List<string>();

            xml.LoadRulesNameByUserTo(usetToAddress, ref RulesCC, ref RulesBCC);

            cmbCCRule.Items.Clear();
            foreach (string s in RulesCC)
            {
                cmbCCRule.Items.Add(s);
            }
            cmbBCCRule.Items.Clear();
            foreach (string s in RulesBCC)
            {
                cmbBCCRule.Items.Add(s);
            }

        }

        /// <summary>
        /// Closes the Form three parents up; this control must sit exactly that deep under a Form,
        /// or the cast or the parent chain fails.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ((Form)this.Parent.Parent.Parent).Close();
            m_modify = false;
        }
        
        /// <summary>
        /// OK runs Apply, then Cancel's close, then sets m_modify to true.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            btnApplly_Click(null, null);
            btnCancel_Click(null, null);
            m_modify = true;
        }

        /// <summary>
        /// Wired in the designer to TextChanged of both rule combos and all six condition text
        /// boxes.
        /// </summary>
        private void SetModify(object sender, EventArgs e)
        {
            m_modify = true;
        }
        #endregion



 

    }
}
