/*
 * Modal settings dialog that round-trips one XMLWorker.Config. Load copies the saved file into the
 * controls, and OK copies every control back into a fresh Config and saves it; Cancel saves
 * nothing. The four filter fields are enabled only when "Only those which match" is selected and
 * their own checkbox is ticked, and the attachment-type field follows its checkbox. These enable
 * rules run through CheckedChanged handlers, which also fire when Load sets the boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AutomaticOutlookPrint
{
    public class frmPrintSetup : Form
    {
        private System.Windows.Forms.CheckBox chkPrintAutomatically;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grbTempFolder;
        private System.Windows.Forms.TextBox txtTempFolder;
        private System.Windows.Forms.Button btnSelectTempFolder;
        private System.Windows.Forms.Label lblComentForTempFolder;
        private System.Windows.Forms.GroupBox grbImageOptions;
        private System.Windows.Forms.CheckBox chkCollate;
        private System.Windows.Forms.CheckBox chkCenterImage;
        private System.Windows.Forms.CheckBox chkResizeImage;
        private System.Windows.Forms.GroupBox grbWhatToPrint;
        private System.Windows.Forms.Label lblSepateInWhatToPrint;
        private System.Windows.Forms.TextBox txtPrintAttachments;
        private System.Windows.Forms.CheckBox chkPrintAttachments;
        private System.Windows.Forms.CheckBox chkPrintEmails;
        private System.Windows.Forms.GroupBox grbFilterRules;
        private System.Windows.Forms.Label lblSepateInRules;
        private System.Windows.Forms.TextBox txtToAddress;
        private System.Windows.Forms.CheckBox chkToAddress;
        private System.Windows.Forms.TextBox txtSenderAddress;
        private System.Windows.Forms.CheckBox chkSenderAddress;
        private System.Windows.Forms.TextBox txtSenderName;
        private System.Windows.Forms.CheckBox chkSenderName;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.CheckBox chkSubject;
        /// <summary>
        /// Selecting this radio button turns on the four subject and address filters below it.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbOnly;
        private System.Windows.Forms.RadioButton rdbAll;
        /// <summary>
        /// Holds the copy count as text; btnOK_Click parses it into iNumberOfPrintCopy.
        /// </summary>
        private System.Windows.Forms.TextBox txtNumberOfCopyToPrintAttachment;
        private System.Windows.Forms.Label lblNumberToPrintAttachment;
        private System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser;
        private System.ComponentModel.IContainer components = null;

        public frmPrintSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enables or disables the four filter checkboxes along with rdbOnly, and sets each text
        /// box to rdbOnly AND its checkbox. With rdbOnly on and chkSubject off, txtSubject is
        /// disabled; with rdbOnly off, all four are disabled whatever their boxes say. Because
        /// rdbAll and rdbOnly share a group box, selecting rdbAll unchecks rdbOnly and so also
        /// reaches this handler.
        /// </summary>
        private void rdbOnly_CheckedChanged(object sender, EventArgs e)
        {
            chkSubject.Enabled = rdbOnly.Checked;
            txtSubject.Enabled = rdbOnly.Checked == true ? chkSubject.Checked : rdbOnly.Checked;

            chkSenderName.Enabled = rdbOnly.Checked;
            txtSenderName.Enabled = rdbOnly.Checked == true ? chkSenderName.Checked : rdbOnly.Checked;

            chkSenderAddress.Enabled = rdbOnly.Checked;
            txtSenderAddress.Enabled = rdbOnly.Checked == true ? chkSenderAddress.Checked : rdbOnly.Checked;

            chkToAddress.Enabled = rdbOnly.Checked;
            txtToAddress.Enabled = rdbOnly.Checked == true ? chkToAddress.Checked : rdbOnly.Checked;

        }

        /// <summary>
        /// Applies the same rdbOnly-and-checkbox rule to a single field, so the result is the same
        /// whichever control the user changes last.
        /// </summary>
        private void chkSubject_CheckedChanged(object sender, EventArgs e)
        {
            txtSubject.Enabled = rdbOnly.Checked == true ? chkSubject.Checked : rdbOnly.Checked;
        }

        private void chkSenderName_CheckedChanged(object sender, EventArgs e)
        {
            txtSenderName.Enabled = rdbOnly.Checked == true ? chkSenderName.Checked : rdbOnly.Checked;
        }

        private void chkSenderAddress_CheckedChanged(object sender, EventArgs e)
        {
            txtSenderAddress.Enabled = rdbOnly.Checked == true ? chkSenderAddress.Checked : rdbOnly.Checked;
        }

        private void chkToAddress_CheckedChanged(object sender, EventArgs e)
        {
            txtToAddress.Enabled = rdbOnly.Checked == true ? chkToAddress.Checked : rdbOnly.Checked;
        }

        /// <summary>
        /// Depends only on its own checkbox, not on the filter radio buttons.
        /// </summary>
        private void chkPrintAttachments_CheckedChanged(object sender, EventArgs e)
        {
            txtPrintAttachments.Enabled = chkPrintAttachments.Checked;
        }

        /// <summary>
        /// Builds a new Config from the controls rather than editing the loaded one, so every field
        /// is written. This includes the text of disabled filter boxes, which therefore survives a
        /// switch back to rdbAll.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            XMLWorker work = new XMLWorker();
            XMLWorker.Config config = new XMLWorker.Config();

            config.bAllIncomingEmails = rdbAll.Checked;
            config.bOnlyThoseEmails = rdbOnly.Checked;
            
            config.bSubjectLine = chkSubject.Checked;
            config.sSubjectLine = txtSubject.Text;

            config.bSenderName = chkSenderName.Checked;
            config.sSenderName = txtSenderName.Text;

            config.bSenderAddress = chkSenderAddress.Checked;
            config.sSenderAddress = txtSenderAddress.Text;

            config.bToAddress = chkToAddress.Checked;
            config.sToAddress = txtToAddress.Text;

            config.bPrintEmails = chkPrintEmails.Checked;
            config.bPrintWithFileType = chkPrintAttachments.Checked;
            config.sPrintWithFileType = txtPrintAttachments.Text;

            config.bResizeFitToPage = chkResizeImage.Checked;
            config.bCenterImage = chkCenterImage.Checked;
            config.bCollate  = chkCollate.Checked ;

            // Empty or non-numeric text is refused with a message and nothing is saved; clearing
            // DialogResult keeps the dialog open.
            if (!int.TryParse(txtNumberOfCopyToPrintAttachment.Text, out config.iNumberOfPrintCopy))
            {
                DialogResult = DialogResult.None;
                MessageBox.Show("The number of copies must be a whole number.", "Automatic Outlook Print",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            config.sTempFolder = txtTempFolder.Text;

            config.bPrintAutomatically = chkPrintAutomatically.Checked;

            // Reached only after the copy count has parsed; the add-in reloads this file on the
            // next incoming message.
            work.SaveConfigFile(config);
        }

        /// <summary>
        /// Radio buttons are set before the checkboxes, so when chkSubject and the others fire
        /// CheckedChanged, rdbOnly already holds its final state and the text boxes end up enabled
        /// correctly. If the file has both radio flags false, neither button ends up checked.
        /// </summary>
        private void frmPrintSetup_Load(object sender, EventArgs e)
        {
            XMLWorker work = new XMLWorker();
            XMLWorker.Config config = new XMLWorker.Config();

            config = work.LoadConfigFile();

            rdbAll.Checked = config.bAllIncomingEmails;
            rdbOnly.Checked = config.bOnlyThoseEmails;

            chkSubject.Checked = config.bSubjectLine;
            txtSubject.Text = config.sSubjectLine;

            chkSenderName.Checked = config.bSenderName;
            txtSenderName.Text = config.sSenderName;

            chkSenderAddress.Checked = config.bSenderAddress;
            txtSenderAddress.Text = config.sSenderAddress;

            chkToAddress.Checked = config.bToAddress;
            txtToAddress.Text = config.sToAddress;

            chkPrintEmails.Checked = config.bPrintEmails;
            chkPrintAttachments.Checked = config.bPrintWithFileType;
            txtPrintAttachments.Text = config.sPrintWithFileType;

            chkResizeImage.Checked = config.bResizeFitToPage;
            chkCenterImage.Checked = config.bCenterImage;
            chkCollate.Checked = config.bCollate;

            // Written as plain digits so btnOK_Click reads it back.
            txtNumberOfCopyToPrintAttachment.Text = config.iNumberOfPrintCopy.ToString();

            txtTempFolder.Text = config.sTempFolder;

            chkPrintAutomatically.Checked = config.bPrintAutomatically;

        }

        private void btnSelectTempFolder_Click(object sender, EventArgs e)
        {
            // The browser opens at the folder currently typed; cancelling leaves the text
            // unchanged.
            dlgFolderBrowser.SelectedPath = txtTempFolder.Text;
            if (dlgFolderBrowser.ShowDialog() == DialogResult.OK)
                txtTempFolder.Text = dlgFolderBrowser.SelectedPath;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The filter checkboxes, their text boxes and the attachment-type box
        /// start disabled, and rdbAll starts checked, so the enable rules above only need to react
        /// to changes. btnOK carries DialogResult.OK, which closes the dialog after btnOK_Click
        /// unless that handler resets it.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkPrintAutomatically = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grbTempFolder = new System.Windows.Forms.GroupBox();
            this.txtTempFolder = new System.Windows.Forms.TextBox();
            this.btnSelectTempFolder = new System.Windows.Forms.Button();
            this.lblComentForTempFolder = new System.Windows.Forms.Label();
            this.grbImageOptions = new System.Windows.Forms.GroupBox();
            this.chkCollate = new System.Windows.Forms.CheckBox();
            this.chkCenterImage = new System.Windows.Forms.CheckBox();
            this.chkResizeImage = new System.Windows.Forms.CheckBox();
            this.grbWhatToPrint = new System.Windows.Forms.GroupBox();
            this.txtNumberOfCopyToPrintAttachment = new System.Windows.Forms.TextBox();
            this.lblNumberToPrintAttachment = new System.Windows.Forms.Label();
            this.lblSepateInWhatToPrint = new System.Windows.Forms.Label();
            this.txtPrintAttachments = new System.Windows.Forms.TextBox();
            this.chkPrintAttachments = new System.Windows.Forms.CheckBox();
            this.chkPrintEmails = new System.Windows.Forms.CheckBox();
            this.grbFilterRules = new System.Windows.Forms.GroupBox();
            this.lblSepateInRules = new System.Windows.Forms.Label();
            this.txtToAddress = new System.Windows.Forms.TextBox();
            this.chkToAddress = new System.Windows.Forms.CheckBox();
            this.txtSenderAddress = new System.Windows.Forms.TextBox();
            this.chkSenderAddress = new System.Windows.Forms.CheckBox();
            this.txtSenderName = new System.Windows.Forms.TextBox();
            this.chkSenderName = new System.Windows.Forms.CheckBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.chkSubject = new System.Windows.Forms.CheckBox();
            this.rdbOnly = new System.Windows.Forms.RadioButton();
            this.rdbAll = new System.Windows.Forms.RadioButton();
            this.dlgFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.grbTempFolder.SuspendLayout();
            this.grbImageOptions.SuspendLayout();
            this.grbWhatToPrint.SuspendLayout();
            this.grbFilterRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkPrintAutomatically
            // 
            this.chkPrintAutomatically.AutoSize = true;
            this.chkPrintAutomatically.Location = new System.Drawing.Point(10, 476);
            this.chkPrintAutomatically.Name = "chkPrintAutomatically";
            this.chkPrintAutomatically.Size = new System.Drawing.Size(214, 17);
            this.chkPrintAutomatically.TabIndex = 6;
            this.chkPrintAutomatically.Text = "Print automatically when e-mail received";
            this.chkPrintAutomatically.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(469, 472);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(388, 472);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grbTempFolder
            // 
            this.grbTempFolder.Controls.Add(this.txtTempFolder);
            this.grbTempFolder.Controls.Add(this.btnSelectTempFolder);
            this.grbTempFolder.Controls.Add(this.lblComentForTempFolder);
            this.grbTempFolder.Location = new System.Drawing.Point(10, 391);
            this.grbTempFolder.Name = "grbTempFolder";
            this.grbTempFolder.Size = new System.Drawing.Size(534, 75);
            this.grbTempFolder.TabIndex = 5;
            this.grbTempFolder.TabStop = false;
            this.grbTempFolder.Text = "Temp folder";
            // 
            // txtTempFolder
            // 
            this.txtTempFolder.Location = new System.Drawing.Point(6, 47);
            this.txtTempFolder.Name = "txtTempFolder";
            this.txtTempFolder.Size = new System.Drawing.Size(397, 20);
            this.txtTempFolder.TabIndex = 1;
            // 
            // btnSelectTempFolder
            // 
            this.btnSelectTempFolder.Location = new System.Drawing.Point(409, 45);
            this.btnSelectTempFolder.Name = "btnSelectTempFolder";
            this.btnSelectTempFolder.Size = new System.Drawing.Size(119, 23);
            this.btnSelectTempFolder.TabIndex = 2;
            this.btnSelectTempFolder.Text = "Select folder...";
            this.btnSelectTempFolder.UseVisualStyleBackColor = true;
            this.btnSelectTempFolder.Click += new System.EventHandler(this.btnSelectTempFolder_Click);
            // 
            // lblComentForTempFolder
            // 
            this.lblComentForTempFolder.AutoSize = true;
            this.lblComentForTempFolder.Location = new System.Drawing.Point(6, 16);
            this.lblComentForTempFolder.Name = "lblComentForTempFolder";
            this.lblComentForTempFolder.Size = new System.Drawing.Size(509, 26);
            this.lblComentForTempFolder.TabIndex = 0;
            this.lblComentForTempFolder.Text = "Printing attachments requires a temp folder. Should any problems with printing attachments occur, specify a\r\ntemp folder.";
            // 
            // grbImageOptions
            // 
            this.grbImageOptions.Controls.Add(this.chkCollate);
            this.grbImageOptions.Controls.Add(this.chkCenterImage);
            this.grbImageOptions.Controls.Add(this.chkResizeImage);
            this.grbImageOptions.Location = new System.Drawing.Point(10, 296);
            this.grbImageOptions.Name = "grbImageOptions";
            this.grbImageOptions.Size = new System.Drawing.Size(534, 89);
            this.grbImageOptions.TabIndex = 2;
            this.grbImageOptions.TabStop = false;
            this.grbImageOptions.Text = "Image options";
            // 
            // chkCollate
            // 
            this.chkCollate.AutoSize = true;
            this.chkCollate.Location = new System.Drawing.Point(6, 65);
            this.chkCollate.Name = "chkCollate";
            this.chkCollate.Size = new System.Drawing.Size(58, 17);
            this.chkCollate.TabIndex = 2;
            this.chkCollate.Text = "Collate";
            this.chkCollate.UseVisualStyleBackColor = true;
            // 
            // chkCenterImage
            // 
            this.chkCenterImage.AutoSize = true;
            this.chkCenterImage.Location = new System.Drawing.Point(6, 42);
            this.chkCenterImage.Name = "chkCenterImage";
            this.chkCenterImage.Size = new System.Drawing.Size(130, 17);
            this.chkCenterImage.TabIndex = 1;
            this.chkCenterImage.Text = "Center image on page";
            this.chkCenterImage.UseVisualStyleBackColor = true;
            // 
            // chkResizeImage
            // 
            this.chkResizeImage.AutoSize = true;
            this.chkResizeImage.Location = new System.Drawing.Point(6, 19);
            this.chkResizeImage.Name = "chkResizeImage";
            this.chkResizeImage.Size = new System.Drawing.Size(157, 17);
            this.chkResizeImage.TabIndex = 0;
            this.chkResizeImage.Text = "Resize image to fit the page";
            this.chkResizeImage.UseVisualStyleBackColor = true;
            // 
            // grbWhatToPrint
            // 
            this.grbWhatToPrint.Controls.Add(this.txtNumberOfCopyToPrintAttachment);
            this.grbWhatToPrint.Controls.Add(this.lblNumberToPrintAttachment);
            this.grbWhatToPrint.Controls.Add(this.lblSepateInWhatToPrint);
            this.grbWhatToPrint.Controls.Add(this.txtPrintAttachments);
            this.grbWhatToPrint.Controls.Add(this.chkPrintAttachments);
            this.grbWhatToPrint.Controls.Add(this.chkPrintEmails);
            this.grbWhatToPrint.Location = new System.Drawing.Point(10, 185);
            this.grbWhatToPrint.Name = "grbWhatToPrint";
            this.grbWhatToPrint.Size = new System.Drawing.Size(534, 105);
            this.grbWhatToPrint.TabIndex = 1;
            this.grbWhatToPrint.TabStop = false;
            this.grbWhatToPrint.Text = "Printing options";
            // 
            // txtNumberOfCopyToPrintAttachment
            // 
            this.txtNumberOfCopyToPrintAttachment.Location = new System.Drawing.Point(231, 79);
            this.txtNumberOfCopyToPrintAttachment.Name = "txtNumberOfCopyToPrintAttachment";
            this.txtNumberOfCopyToPrintAttachment.Size = new System.Drawing.Size(297, 20);
            this.txtNumberOfCopyToPrintAttachment.TabIndex = 6;
            // 
            // lblNumberToPrintAttachment
            // 
            this.lblNumberToPrintAttachment.AutoSize = true;
            this.lblNumberToPrintAttachment.Location = new System.Drawing.Point(3, 82);
            this.lblNumberToPrintAttachment.Name = "lblNumberToPrintAttachment";
            this.lblNumberToPrintAttachment.Size = new System.Drawing.Size(184, 13);
            this.lblNumberToPrintAttachment.TabIndex = 5;
            this.lblNumberToPrintAttachment.Text = "Number of attachment copies to print:";
            // 
            // lblSepateInWhatToPrint
            // 
            this.lblSepateInWhatToPrint.AutoSize = true;
            this.lblSepateInWhatToPrint.Location = new System.Drawing.Point(363, 20);
            this.lblSepateInWhatToPrint.Name = "lblSepateInWhatToPrint";
            this.lblSepateInWhatToPrint.Size = new System.Drawing.Size(148, 26);
            this.lblSepateInWhatToPrint.TabIndex = 1;
            this.lblSepateInWhatToPrint.Text = "Use \";\" to separate your items\r\nFormat of extension: .xxx";
            // 
            // txtPrintAttachments
            // 
            this.txtPrintAttachments.Enabled = false;
            this.txtPrintAttachments.Location = new System.Drawing.Point(231, 53);
            this.txtPrintAttachments.Name = "txtPrintAttachments";
            this.txtPrintAttachments.Size = new System.Drawing.Size(297, 20);
            this.txtPrintAttachments.TabIndex = 3;
            // 
            // chkPrintAttachments
            // 
            this.chkPrintAttachments.AutoSize = true;
            this.chkPrintAttachments.Location = new System.Drawing.Point(6, 55);
            this.chkPrintAttachments.Name = "chkPrintAttachments";
            this.chkPrintAttachments.Size = new System.Drawing.Size(224, 17);
            this.chkPrintAttachments.TabIndex = 2;
            this.chkPrintAttachments.Text = "Print attachment of the following file types:";
            this.chkPrintAttachments.UseVisualStyleBackColor = true;
            this.chkPrintAttachments.CheckedChanged += new System.EventHandler(this.chkPrintAttachments_CheckedChanged);
            // 
            // chkPrintEmails
            // 
            this.chkPrintEmails.AutoSize = true;
            this.chkPrintEmails.Location = new System.Drawing.Point(6, 24);
            this.chkPrintEmails.Name = "chkPrintEmails";
            this.chkPrintEmails.Size = new System.Drawing.Size(59, 17);
            this.chkPrintEmails.TabIndex = 0;
            this.chkPrintEmails.Text = "E-mails";
            this.chkPrintEmails.UseVisualStyleBackColor = true;
            // 
            // grbFilterRules
            // 
            this.grbFilterRules.Controls.Add(this.lblSepateInRules);
            this.grbFilterRules.Controls.Add(this.txtToAddress);
            this.grbFilterRules.Controls.Add(this.chkToAddress);
            this.grbFilterRules.Controls.Add(this.txtSenderAddress);
            this.grbFilterRules.Controls.Add(this.chkSenderAddress);
            this.grbFilterRules.Controls.Add(this.txtSenderName);
            this.grbFilterRules.Controls.Add(this.chkSenderName);
            this.grbFilterRules.Controls.Add(this.txtSubject);
            this.grbFilterRules.Controls.Add(this.chkSubject);
            this.grbFilterRules.Controls.Add(this.rdbOnly);
            this.grbFilterRules.Controls.Add(this.rdbAll);
            this.grbFilterRules.Location = new System.Drawing.Point(10, 12);
            this.grbFilterRules.Name = "grbFilterRules";
            this.grbFilterRules.Size = new System.Drawing.Size(534, 167);
            this.grbFilterRules.TabIndex = 0;
            this.grbFilterRules.TabStop = false;
            this.grbFilterRules.Text = "Filter rules";
            // 
            // lblSepateInRules
            // 
            this.lblSepateInRules.AutoSize = true;
            this.lblSepateInRules.Location = new System.Drawing.Point(363, 42);
            this.lblSepateInRules.Name = "lblSepateInRules";
            this.lblSepateInRules.Size = new System.Drawing.Size(148, 13);
            this.lblSepateInRules.TabIndex = 2;
            this.lblSepateInRules.Text = "Use \";\" to separate your items";
            // 
            // txtToAddress
            // 
            this.txtToAddress.Enabled = false;
            this.txtToAddress.Location = new System.Drawing.Point(133, 140);
            this.txtToAddress.Name = "txtToAddress";
            this.txtToAddress.Size = new System.Drawing.Size(395, 20);
            this.txtToAddress.TabIndex = 10;
            // 
            // chkToAddress
            // 
            this.chkToAddress.AutoSize = true;
            this.chkToAddress.Enabled = false;
            this.chkToAddress.Location = new System.Drawing.Point(26, 143);
            this.chkToAddress.Name = "chkToAddress";
            this.chkToAddress.Size = new System.Drawing.Size(82, 17);
            this.chkToAddress.TabIndex = 9;
            this.chkToAddress.Text = "To: address";
            this.chkToAddress.UseVisualStyleBackColor = true;
            this.chkToAddress.CheckedChanged += new System.EventHandler(this.chkToAddress_CheckedChanged);
            // 
            // txtSenderAddress
            // 
            this.txtSenderAddress.Enabled = false;
            this.txtSenderAddress.Location = new System.Drawing.Point(133, 114);
            this.txtSenderAddress.Name = "txtSenderAddress";
            this.txtSenderAddress.Size = new System.Drawing.Size(395, 20);
            this.txtSenderAddress.TabIndex = 8;
            // 
            // chkSenderAddress
            // 
            this.chkSenderAddress.AutoSize = true;
            this.chkSenderAddress.Enabled = false;
            this.chkSenderAddress.Location = new System.Drawing.Point(26, 116);
            this.chkSenderAddress.Name = "chkSenderAddress";
            this.chkSenderAddress.Size = new System.Drawing.Size(49, 17);
            this.chkSenderAddress.TabIndex = 7;
            this.chkSenderAddress.Text = "From";
            this.chkSenderAddress.UseVisualStyleBackColor = true;
            this.chkSenderAddress.CheckedChanged += new System.EventHandler(this.chkSenderAddress_CheckedChanged);
            // 
            // txtSenderName
            // 
            this.txtSenderName.Enabled = false;
            this.txtSenderName.Location = new System.Drawing.Point(133, 88);
            this.txtSenderName.Name = "txtSenderName";
            this.txtSenderName.Size = new System.Drawing.Size(395, 20);
            this.txtSenderName.TabIndex = 6;
            // 
            // chkSenderName
            // 
            this.chkSenderName.AutoSize = true;
            this.chkSenderName.Enabled = false;
            this.chkSenderName.Location = new System.Drawing.Point(26, 91);
            this.chkSenderName.Name = "chkSenderName";
            this.chkSenderName.Size = new System.Drawing.Size(89, 17);
            this.chkSenderName.TabIndex = 5;
            this.chkSenderName.Text = "Sender name";
            this.chkSenderName.UseVisualStyleBackColor = true;
            this.chkSenderName.CheckedChanged += new System.EventHandler(this.chkSenderName_CheckedChanged);
            // 
            // txtSubject
            // 
            this.txtSubject.Enabled = false;
            this.txtSubject.Location = new System.Drawing.Point(133, 62);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(395, 20);
            this.txtSubject.TabIndex = 4;
            // 
            // chkSubject
            // 
            this.chkSubject.AutoSize = true;
            this.chkSubject.Enabled = false;
            this.chkSubject.Location = new System.Drawing.Point(26, 65);
            this.chkSubject.Name = "chkSubject";
            this.chkSubject.Size = new System.Drawing.Size(81, 17);
            this.chkSubject.TabIndex = 3;
            this.chkSubject.Text = "Subject line";
            this.chkSubject.UseVisualStyleBackColor = true;
            this.chkSubject.CheckedChanged += new System.EventHandler(this.chkSubject_CheckedChanged);
            // 
            // rdbOnly
            // 
            this.rdbOnly.AutoSize = true;
            this.rdbOnly.Location = new System.Drawing.Point(6, 42);
            this.rdbOnly.Name = "rdbOnly";
            this.rdbOnly.Size = new System.Drawing.Size(141, 17);
            this.rdbOnly.TabIndex = 1;
            this.rdbOnly.TabStop = true;
            this.rdbOnly.Text = "Only those which match:";
            this.rdbOnly.UseVisualStyleBackColor = true;
            this.rdbOnly.CheckedChanged += new System.EventHandler(this.rdbOnly_CheckedChanged);
            // 
            // rdbAll
            // 
            this.rdbAll.AutoSize = true;
            this.rdbAll.Checked = true;
            this.rdbAll.Location = new System.Drawing.Point(6, 19);
            this.rdbAll.Name = "rdbAll";
            this.rdbAll.Size = new System.Drawing.Size(116, 17);
            this.rdbAll.TabIndex = 0;
            this.rdbAll.TabStop = true;
            this.rdbAll.Text = "All incoming e-mails";
            this.rdbAll.UseVisualStyleBackColor = true;
            // 
            // frmPrintSetup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(556, 507);
            this.Controls.Add(this.chkPrintAutomatically);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbTempFolder);
            this.Controls.Add(this.grbImageOptions);
            this.Controls.Add(this.grbWhatToPrint);
            this.Controls.Add(this.grbFilterRules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintSetup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print setup";
            this.Load += new System.EventHandler(this.frmPrintSetup_Load);
            this.grbTempFolder.ResumeLayout(false);
            this.grbTempFolder.PerformLayout();
            this.grbImageOptions.ResumeLayout(false);
            this.grbImageOptions.PerformLayout();
            this.grbWhatToPrint.ResumeLayout(false);
            this.grbWhatToPrint.PerformLayout();
            this.grbFilterRules.ResumeLayout(false);
            this.grbFilterRules.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
