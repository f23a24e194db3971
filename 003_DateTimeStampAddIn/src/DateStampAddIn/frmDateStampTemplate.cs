/*
 * Lets the user edit the template text, date format and insert options, loading them from the XML
 * config when the form loads and writing them back on OK. Load fills the text box, the check boxes
 * and the date format combo, adding any saved formats that are not already among the designer's
 * defaults. OK saves only when the chosen format contains MM, DD and YYYY in any letter case, then
 * closes the form. The context-menu items insert tags at the caret or run cut, copy, paste and
 * delete on the template box. The list of formats is stored as one string whose entries are joined
 * by the separator.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DateStampAddIn
{
    public partial class frmDateStampTemplate : Form
    {
        /// <summary>
        /// Delimiter between entries in the stored date format list. Load splits on it and OK joins
        /// with it, so both must use the same value.
        /// </summary>
        const string separator = "[div]";

        #region Constructor
        public frmDateStampTemplate()
        {
            InitializeComponent();
            // Mono gives every TextBox a default ContextMenu, which would hide the tag menu
            // (contextMenuStrip1, set in the Designer file); on Windows it is null already.
            txtTemplateText.ContextMenu = null;
        }
        #endregion

        #region Event handlers
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sFormat = cmbDateFormat.Text;
            // Uppercasing makes the check ignore case, so "dd/mm/yyyy" and "DD/MM/YYYY" both pass,
            // and "mmm dd yyyy" also passes because "MMM" contains "MM". A format such as
            // "dd.mm.yy" fails because it has no YYYY.
            sFormat = sFormat.ToUpper();
            if (sFormat.Contains("MM") && sFormat.Contains("DD") && sFormat.Contains("YYYY"))
            {
                DateTimeStampAddIn.XMLWorker xw = new DateTimeStampAddIn.XMLWorker();
                DateTimeStampAddIn.XMLWorker.DateStampConfig dsc = new DateTimeStampAddIn.XMLWorker.DateStampConfig();
                dsc.sTemplateText = this.txtTemplateText.Text;
                dsc.sDateFormat = this.cmbDateFormat.Text;
                // Every item gets a trailing separator. Typed text is appended only if it is not
                // already an item.
                for (int i = 0; i < cmbDateFormat.Items.Count; i++)
                {
                    dsc.sDateFormatList += cmbDateFormat.Items[i] + separator;
                }
                // Putting the separator on both sides makes this match whole entries only. With
                // items "a" and "b", the check looks for "[div]b[div]" in "[div]a[div]b[div]",
                // finds it, and appends nothing. The leading separator lets the first item match
                // as well. Appended text has no trailing separator, but Load's split still returns
                // it as the last entry.
                if (!(separator + dsc.sDateFormatList).Contains(separator + cmbDateFormat.Text + separator))
                    dsc.sDateFormatList += cmbDateFormat.Text;
                dsc.bInsertAutomaticly = chkInsertAutomatically.Checked;
                dsc.bInsertSubject = chkInserSubject.Checked;
                dsc.bInsertBody = chkInsertBody.Checked;

                // SaveXMLConfig shows its own message on failure and does not throw, so the form
                // closes either way.
                xw.SaveXMLConfig(dsc);
                this.Close();
            }
            else
            {
                MessageBox.Show("Enter the date format as dd:mm:yy, where \n dd - day, mm - month, yyyy - year \n(it is case insensitive)", "Date Time Stamp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void frmDateStampTemplate_Load(object sender, EventArgs e)
        {
            DateTimeStampAddIn.XMLWorker xw = new DateTimeStampAddIn.XMLWorker();
            // Passing the form lets LoadXMLConfig close it if no config exists and the user
            // declines to set one up.
            xw.m_master = this;
            DateTimeStampAddIn.XMLWorker.DateStampConfig dsc = new DateTimeStampAddIn.XMLWorker.DateStampConfig();
            dsc = xw.LoadXMLConfig();
            txtTemplateText.Text = dsc.sTemplateText;
            // RemoveEmptyEntries drops the empty piece after the trailing separator, and an empty
            // list from the default config gives no entries.
            string[] values = dsc.sDateFormatList.Split(
            new string[] { separator },
            StringSplitOptions.RemoveEmptyEntries);
            string defValues = "";
            for (int i = 0; i < cmbDateFormat.Items.Count; i++)
            {
                defValues += cmbDateFormat.Items[i] + separator;
            }
            for (int i = 0; i < values.Length; i++)
            {
                // Saved entries that equal a designer default are skipped, so the defaults are not
                // duplicated.
                if (!(separator + defValues).Contains(separator + values[i] + separator))
                    cmbDateFormat.Items.Add(values[i]);
            }
            // The text is set after the items are added, so a saved format that matches no list
            // entry is still shown.
            cmbDateFormat.Text = dsc.sDateFormat;
            chkInsertAutomatically.Checked = dsc.bInsertAutomaticly;
            chkInserSubject.Checked = dsc.bInsertSubject;
            chkInsertBody.Checked = dsc.bInsertBody;

            DateTimeStampAddIn.FormatTemplateText ftt = new DateTimeStampAddIn.FormatTemplateText();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.Paste();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Assigning an empty SelectedText deletes the selection. With nothing selected, the
            // text is unchanged.
            this.txtTemplateText.SelectedText = "";
        }

        private void insertTimeStampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Assigning SelectedText inserts the tag at the caret and replaces any selection. Each
            // tag string must match the one FormatTemplateText replaces.
            this.txtTemplateText.SelectedText = "<TimeStamp>";
        }

        private void insertDateStampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.SelectedText = "<DateStamp>";
        }

        private void userNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.SelectedText = "<UserName>";
        }

        private void fullNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.SelectedText = "<FullName>";
        }

        private void displayNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.SelectedText = "<DisplayName>";
        }

        private void insertTimeZoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.txtTemplateText.SelectedText = "<TZ>";
        }
        #endregion
    }
}
