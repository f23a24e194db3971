/*
 * Windows Forms dialog for the add-in's settings. On load it copies the footer settings from
 * AddinModule's static fields into the controls, lists the installed printers and selects the
 * default one. Only when the dialog closes with OK are the footer and printer choices written
 * back. Shortcut edits work differently: Apply writes them straight into the AddinModule instance
 * in master, so closing with Cancel does not undo them.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using PrintAttachments;
namespace Print_Attachments
{
    public class frmSettings : Form
    {
        private GroupBox grpFooter;
        private CheckBox chkFooter;
        private TextBox txtFooter;
        private GroupBox grpPrinter;
        private ComboBox cmbPrinters;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox grpShortcuts;
        private ComboBox cmbActions;
        private ComboBox cmbShortcutKey2;
        private ComboBox cmbShortcutKey1;
        private Label label1;
        private Button btnApply;
        /// <summary>
        /// Must be assigned before the form loads, because Load's first selection of cmbActions
        /// runs LoadShortCut, which reads master's fields.
        /// </summary>
        public AddinModule master = null;
        private IContainer components = null;
        public frmSettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Load also sets Enabled directly, because this handler does not run when the stored flag
        /// matches the checkbox's initial false state.
        /// </summary>
        private void chkFooter_CheckedChanged(object sender, EventArgs e)
        {
            this.txtFooter.Enabled = this.chkFooter.Checked;
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            this.chkFooter.Checked = AddinModule.m_bAddFooter;
            this.txtFooter.Text = AddinModule.m_sFooter;
            this.txtFooter.Enabled = AddinModule.m_bAddFooter;
            // The chained assignment runs right to left, so both key boxes are blanked first.
            // cmbActions then moves from -1 to 0, which fires LoadShortCut and may refill the key
            // boxes with the first action's stored shortcut.
            this.cmbActions.SelectedIndex  = this.cmbShortcutKey1.SelectedIndex = this.cmbShortcutKey2.SelectedIndex = 0;
            try
            {
                this.txtFooter.Text = AddinModule.m_sFooter;
                foreach (string sPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                    this.cmbPrinters.Items.Add(sPrinterName.ToString());
                PrinterSettings sd = new PrinterSettings();
                // A new PrinterSettings carries the default printer's name. If that name is not in
                // the list, IndexOf gives -1 and no printer is selected.
                this.cmbPrinters.SelectedIndex = this.cmbPrinters.Items.IndexOf(sd.PrinterName);
            }
            catch
            {
                // Any exception while listing or selecting printers lands here; the finally block
                // still moves focus to OK.
                MessageBox.Show("Unable to find any printer installed", "Print Attachments Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.btnOK.Focus();
            }
        }
        private void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                AddinModule.m_bAddFooter = this.chkFooter.Checked;
                AddinModule.m_sFooter = this.txtFooter.Text;
                // Both the index and the text are stored. The printer box is editable, so Text can
                // hold typed text even when SelectedIndex is -1.
                AddinModule.m_selectedPrinter = this.cmbPrinters.SelectedIndex;
                AddinModule.m_sSelectedPrinter = this.cmbPrinters.Text;
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // This continues only when both boxes are filled or both are empty; both empty clears
            // the action's shortcut. If exactly one is filled, both are reset to the blank first item.
            if (!(string.IsNullOrEmpty(this.cmbShortcutKey1.Text) ^ (string.IsNullOrEmpty(this.cmbShortcutKey2.Text))))
            {
                // Builds the shortcut as modifier + '+' + key. For example, "Ctrl + Shift" and
                // "F5" give "Ctrl + Shift+F5", and two empty boxes give "".
                string shortcut = string.IsNullOrEmpty(this.cmbShortcutKey1.Text) ? "" : this.cmbShortcutKey1.Text + '+' + this.cmbShortcutKey2.Text;
                List<string> allShortcuts = new List<string>(new string[]
                { this.master.m_sEMailsShortCut, this.master.m_sAttsShortCut, this.master.m_sAllShortCut, this.master.m_sSettingsShortCut });

                List<string> allActions = new List<string>(new string[]
                { this.master.btnMails.Caption, this.master.btnAttachments.Caption, this.master.btnAll.Caption, this.master.btnSettings.Caption });

                // Every action whose stored shortcut equals the new one triggers a prompt,
                // including the selected action's own entry. Yes clears that action in all three
                // places; No resets both boxes and leaves every shortcut unchanged.
                for (int i = 0; i < allShortcuts.Count; i++)
                    if (!string.IsNullOrEmpty(allShortcuts[i]) && allShortcuts[i] == shortcut)
                        if (MessageBox.Show("This key shortcut is assigned to \"" + allActions[i] +
                            "\".\nWould you like to replace it?", "Print Attachments Warning",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            switch (i)
                            {
                                // Case numbers follow the order of allShortcuts and allActions,
                                // which matches the item order of cmbActions.
                                case 0:
                                    this.master.btnMails.ShortcutText = this.master.m_sEMailsShortCut = "";
                                     this.master.adxSCMails.ShortcutText = "";
                                    break;
                                case 1:
                                    this.master.btnAttachments.ShortcutText = this.master.m_sAttsShortCut = "";
                                    this.master.adxSCAtts.ShortcutText = "";
                                    break;
                                case 2:
                                    this.master.btnAll.ShortcutText = this.master.m_sAllShortCut = "";
                                    this.master.adxSCAll.ShortcutText = "";
                                    break;
                                case 3:
                                    this.master.btnSettings.ShortcutText = this.master.m_sSettingsShortCut = "";
                                     this.master.adxSCSettings.ShortcutText = "";
                                    break;
                            }
                        else
                        {
                            this.cmbShortcutKey1.SelectedIndex = 0;
                            this.cmbShortcutKey2.SelectedIndex = 0;
                            return;
                        }
                // The stored string is read back from the adx shortcut object after assignment, so
                // it keeps whatever that object holds. An empty shortcut removes the binding.
                switch (this.cmbActions.SelectedIndex)
                {
                    case 0:
                        this.master.adxSCMails.ShortcutText = this.master.btnMails.ShortcutText = shortcut;
                        this.master.m_sEMailsShortCut = this.master.adxSCMails.ShortcutText;
                        break;
                    case 1:
                        this.master.adxSCAtts.ShortcutText = this.master.btnAttachments.ShortcutText = shortcut;
                        this.master.m_sAttsShortCut = this.master.adxSCAtts.ShortcutText;
                        break;
                    case 2:
                        this.master.adxSCAll.ShortcutText = this.master.btnAll.ShortcutText =shortcut;
                        this.master.m_sAllShortCut = this.master.adxSCAll.ShortcutText;
                        break;
                    case 3:
                        this.master.adxSCSettings.ShortcutText = this.master.btnSettings.ShortcutText = shortcut;
                        this.master.m_sSettingsShortCut = this.master.adxSCSettings.ShortcutText;
                        break;
                }
            }
            else
            {
                this.cmbShortcutKey1.SelectedIndex = 0;
                this.cmbShortcutKey2.SelectedIndex = 0;
            }
        }

        private void cmbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadShortCut();
        }
        /// <summary>
        /// Reverses the format built in btnApply_Click by splitting on '+'. "Ctrl+F5" gives 2
        /// parts. "Ctrl + Shift+F5" gives "Ctrl ", " Shift" and "F5", and the first two are
        /// rejoined into the "Ctrl + Shift" item.
        /// </summary>
        private void LoadShortCut()
        {
            string shortcut = "";
            switch (cmbActions.SelectedIndex)
            {
                case 0:
                    shortcut = this.master.m_sEMailsShortCut;
                    break;
                case 1:
                    shortcut = this.master.m_sAttsShortCut;
                    break;
                case 2:
                    shortcut = this.master.m_sAllShortCut;
                    break;
                case 3:
                    shortcut = this.master.m_sSettingsShortCut;
                    break;
            }
            // Any other part count leaves the key boxes as they are. A part not found in a box's
            // items gives IndexOf -1 and clears that box's selection.
            if (!string.IsNullOrEmpty(shortcut))
            {
                string[] sRes = shortcut.Split(new char[] { '+' });
                if (sRes.Length == 2)
                {
                    this.cmbShortcutKey1.SelectedIndex = this.cmbShortcutKey1.Items.IndexOf(sRes[0]);
                    this.cmbShortcutKey2.SelectedIndex = this.cmbShortcutKey2.Items.IndexOf(sRes[1]);

                }
                else if (sRes.Length == 3)
                {
                    this.cmbShortcutKey1.SelectedIndex = this.cmbShortcutKey1.Items.IndexOf(sRes[0] + '+' + sRes[1]);
                    this.cmbShortcutKey2.SelectedIndex = this.cmbShortcutKey2.Items.IndexOf(sRes[2]);

                }
            }
            else
                this.cmbShortcutKey1.SelectedIndex = this.cmbShortcutKey2.SelectedIndex = 0;
        }

        /// <summary>
        /// Releases the designer's component container, if one was created, before the base Form
        /// disposes the controls.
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
        /// Builds and lays out the controls. The key lists define every token a shortcut can
        /// contain, and the index switches rely on the order of the cmbActions items. The
        /// DialogResult values on OK and Cancel, together with AcceptButton and CancelButton,
        /// decide what FormClosing saves. The footer's designer text is replaced by the stored
        /// value on load.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpFooter = new GroupBox();
            this.txtFooter = new TextBox();
            this.chkFooter = new CheckBox();
            this.grpPrinter = new GroupBox();
            this.cmbPrinters = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpShortcuts = new GroupBox();
            this.btnApply = new Button();
            this.label1 = new Label();
            this.cmbShortcutKey2 = new ComboBox();
            this.cmbShortcutKey1 = new ComboBox();
            this.cmbActions = new ComboBox();
            this.grpFooter.SuspendLayout();
            this.grpPrinter.SuspendLayout();
            this.grpShortcuts.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFooter
            // 
            this.grpFooter.Controls.Add(this.txtFooter);
            this.grpFooter.Controls.Add(this.chkFooter);
            this.grpFooter.Location = new Point(12, 12);
            this.grpFooter.Name = "grpFooter";
            this.grpFooter.Size = new Size(268, 62);
            this.grpFooter.TabIndex = 0;
            this.grpFooter.TabStop = false;
            this.grpFooter.Text = "groupBox1";
            // 
            // txtFooter
            // 
            this.txtFooter.Location = new Point(7, 24);
            this.txtFooter.Name = "txtFooter";
            this.txtFooter.Size = new Size(255, 20);
            this.txtFooter.TabIndex = 1;
            this.txtFooter.Text = "Attached files:";
            // 
            // chkFooter
            // 
            this.chkFooter.AutoSize = true;
            this.chkFooter.Location = new Point(6, 0);
            this.chkFooter.Name = "chkFooter";
            this.chkFooter.Size = new Size(78, 17);
            this.chkFooter.TabIndex = 0;
            this.chkFooter.Text = "Add Footer";
            this.chkFooter.UseVisualStyleBackColor = true;
            this.chkFooter.CheckedChanged += new EventHandler(this.chkFooter_CheckedChanged);
            // 
            // grpPrinter
            // 
            this.grpPrinter.Controls.Add(this.cmbPrinters);
            this.grpPrinter.ForeColor = Color.Black;
            this.grpPrinter.Location = new Point(12, 81);
            this.grpPrinter.Name = "grpPrinter";
            this.grpPrinter.Size = new Size(268, 54);
            this.grpPrinter.TabIndex = 1;
            this.grpPrinter.TabStop = false;
            this.grpPrinter.Text = " Print to: ";
            // 
            // cmbPrinters
            // 
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Location = new Point(7, 20);
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.Size = new Size(255, 21);
            this.cmbPrinters.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(68, 245);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(149, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpShortcuts
            // 
            this.grpShortcuts.Controls.Add(this.btnApply);
            this.grpShortcuts.Controls.Add(this.label1);
            this.grpShortcuts.Controls.Add(this.cmbShortcutKey2);
            this.grpShortcuts.Controls.Add(this.cmbShortcutKey1);
            this.grpShortcuts.Controls.Add(this.cmbActions);
            this.grpShortcuts.ForeColor = Color.Black;
            this.grpShortcuts.Location = new Point(12, 141);
            this.grpShortcuts.Name = "grpShortcuts";
            this.grpShortcuts.Size = new Size(268, 89);
            this.grpShortcuts.TabIndex = 4;
            this.grpShortcuts.TabStop = false;
            this.grpShortcuts.Text = "Create Shortcut: ";
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(210, 50);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(52, 23);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(99, 55);
            this.label1.Name = "label1";
            this.label1.Size = new Size(13, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "+";
            // 
            // cmbShortcutKey2
            // 
            this.cmbShortcutKey2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbShortcutKey2.FormattingEnabled = true;
            this.cmbShortcutKey2.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "F1",
            "F2",
            "F3",
            "F4",
            "F5",
            "F6",
            "F7",
            "F8",
            "F9",
            "F10",
            "F11",
            "F12",
            "Insert",
            "Delete",
            "Home",
            "End",
            "PageUp",
            "PageDown",
            "Space",
            "Enter",
            "Escape"});
            this.cmbShortcutKey2.Location = new Point(118, 52);
            this.cmbShortcutKey2.Name = "cmbShortcutKey2";
            this.cmbShortcutKey2.Size = new Size(76, 21);
            this.cmbShortcutKey2.TabIndex = 3;
            // 
            // cmbShortcutKey1
            // 
            this.cmbShortcutKey1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbShortcutKey1.FormattingEnabled = true;
            this.cmbShortcutKey1.Items.AddRange(new object[] {
            "",
            "Ctrl",
            "Shift",
            "Ctrl + Shift"});
            this.cmbShortcutKey1.Location = new Point(6, 52);
            this.cmbShortcutKey1.Name = "cmbShortcutKey1";
            this.cmbShortcutKey1.Size = new Size(87, 21);
            this.cmbShortcutKey1.TabIndex = 1;
            // 
            // cmbActions
            // 
            this.cmbActions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbActions.FormattingEnabled = true;
            this.cmbActions.Items.AddRange(new object[] {
            "Print e-mails only",
            "Print attachments only",
            "Print e-mails with attachments",
            "Printing settings"});
            this.cmbActions.Location = new Point(7, 20);
            this.cmbActions.Name = "cmbActions";
            this.cmbActions.Size = new Size(255, 21);
            this.cmbActions.TabIndex = 0;
            this.cmbActions.SelectedIndexChanged += new EventHandler(this.cmbActions_SelectedIndexChanged);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(292, 282);
            this.Controls.Add(this.grpShortcuts);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpPrinter);
            this.Controls.Add(this.grpFooter);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmSettings";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Print Attachments Settings";
            this.FormClosing += new FormClosingEventHandler(this.frmSettings_FormClosing);
            this.Load += new EventHandler(this.frmSettings_Load);
            this.grpFooter.ResumeLayout(false);
            this.grpFooter.PerformLayout();
            this.grpPrinter.ResumeLayout(false);
            this.grpShortcuts.ResumeLayout(false);
            this.grpShortcuts.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
