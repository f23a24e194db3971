namespace Delete_Duplicate_Contacts
{
    partial class frmDDC
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDDC));
            this.gpScanTargets = new System.Windows.Forms.GroupBox();
            this.lstFolders = new System.Windows.Forms.ListBox();
            this.btnChooseMultiFldrs = new System.Windows.Forms.Button();
            this.btnChooseFldr = new System.Windows.Forms.Button();
            this.gpData = new System.Windows.Forms.GroupBox();
            this.chkBFax = new System.Windows.Forms.CheckBox();
            this.chkBPhone = new System.Windows.Forms.CheckBox();
            this.chkFileAs = new System.Windows.Forms.CheckBox();
            this.chkMobile = new System.Windows.Forms.CheckBox();
            this.chkNotes = new System.Windows.Forms.CheckBox();
            this.chkEmail = new System.Windows.Forms.CheckBox();
            this.chkHomePhone = new System.Windows.Forms.CheckBox();
            this.chkHomeAddress = new System.Windows.Forms.CheckBox();
            this.chkBAddress = new System.Windows.Forms.CheckBox();
            this.chkCompany = new System.Windows.Forms.CheckBox();
            this.chkLName = new System.Windows.Forms.CheckBox();
            this.chkFName = new System.Windows.Forms.CheckBox();
            this.gpHandling = new System.Windows.Forms.GroupBox();
            this.btnChooseMoveToFldr = new System.Windows.Forms.Button();
            this.txtMoveTo = new System.Windows.Forms.TextBox();
            this.rdMove = new System.Windows.Forms.RadioButton();
            this.rdDelete = new System.Windows.Forms.RadioButton();
            this.gpRemove = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
            this.btnChooseMultiFldrs.Location = new System.Drawing.Point(342, 48);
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
            this.gpData.Controls.Add(this.chkBFax);
            this.gpData.Controls.Add(this.chkBPhone);
            this.gpData.Controls.Add(this.chkFileAs);
            this.gpData.Controls.Add(this.chkMobile);
            this.gpData.Controls.Add(this.chkNotes);
            this.gpData.Controls.Add(this.chkEmail);
            this.gpData.Controls.Add(this.chkHomePhone);
            this.gpData.Controls.Add(this.chkHomeAddress);
            this.gpData.Controls.Add(this.chkBAddress);
            this.gpData.Controls.Add(this.chkCompany);
            this.gpData.Controls.Add(this.chkLName);
            this.gpData.Controls.Add(this.chkFName);
            this.gpData.Location = new System.Drawing.Point(12, 111);
            this.gpData.Name = "gpData";
            this.gpData.Size = new System.Drawing.Size(479, 92);
            this.gpData.TabIndex = 1;
            this.gpData.TabStop = false;
            this.gpData.Text = " Data to Compare ";
            // 
            // chkBFax
            // 
            this.chkBFax.AutoSize = true;
            this.chkBFax.Checked = true;
            this.chkBFax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBFax.Location = new System.Drawing.Point(361, 65);
            this.chkBFax.Name = "chkBFax";
            this.chkBFax.Size = new System.Drawing.Size(88, 17);
            this.chkBFax.TabIndex = 11;
            this.chkBFax.Text = "Business Fax";
            this.chkBFax.UseVisualStyleBackColor = true;
            // 
            // chkBPhone
            // 
            this.chkBPhone.AutoSize = true;
            this.chkBPhone.Checked = true;
            this.chkBPhone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBPhone.Location = new System.Drawing.Point(361, 42);
            this.chkBPhone.Name = "chkBPhone";
            this.chkBPhone.Size = new System.Drawing.Size(102, 17);
            this.chkBPhone.TabIndex = 10;
            this.chkBPhone.Text = "Business Phone";
            this.chkBPhone.UseVisualStyleBackColor = true;
            // 
            // chkFileAs
            // 
            this.chkFileAs.AutoSize = true;
            this.chkFileAs.Location = new System.Drawing.Point(361, 19);
            this.chkFileAs.Name = "chkFileAs";
            this.chkFileAs.Size = new System.Drawing.Size(57, 17);
            this.chkFileAs.TabIndex = 9;
            this.chkFileAs.Text = "File As";
            this.chkFileAs.UseVisualStyleBackColor = true;
            // 
            // chkMobile
            // 
            this.chkMobile.AutoSize = true;
            this.chkMobile.Location = new System.Drawing.Point(244, 65);
            this.chkMobile.Name = "chkMobile";
            this.chkMobile.Size = new System.Drawing.Size(91, 17);
            this.chkMobile.TabIndex = 8;
            this.chkMobile.Text = "Mobile Phone";
            this.chkMobile.UseVisualStyleBackColor = true;
            // 
            // chkNotes
            // 
            this.chkNotes.AutoSize = true;
            this.chkNotes.Location = new System.Drawing.Point(244, 42);
            this.chkNotes.Name = "chkNotes";
            this.chkNotes.Size = new System.Drawing.Size(79, 17);
            this.chkNotes.TabIndex = 7;
            this.chkNotes.Text = "Notes Area";
            this.chkNotes.UseVisualStyleBackColor = true;
            // 
            // chkEmail
            // 
            this.chkEmail.AutoSize = true;
            this.chkEmail.Location = new System.Drawing.Point(244, 19);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Size = new System.Drawing.Size(92, 17);
            this.chkEmail.TabIndex = 6;
            this.chkEmail.Text = "Email Address";
            this.chkEmail.UseVisualStyleBackColor = true;
            // 
            // chkHomePhone
            // 
            this.chkHomePhone.AutoSize = true;
            this.chkHomePhone.Location = new System.Drawing.Point(123, 65);
            this.chkHomePhone.Name = "chkHomePhone";
            this.chkHomePhone.Size = new System.Drawing.Size(88, 17);
            this.chkHomePhone.TabIndex = 5;
            this.chkHomePhone.Text = "Home Phone";
            this.chkHomePhone.UseVisualStyleBackColor = true;
            // 
            // chkHomeAddress
            // 
            this.chkHomeAddress.AutoSize = true;
            this.chkHomeAddress.Checked = true;
            this.chkHomeAddress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHomeAddress.Location = new System.Drawing.Point(123, 42);
            this.chkHomeAddress.Name = "chkHomeAddress";
            this.chkHomeAddress.Size = new System.Drawing.Size(95, 17);
            this.chkHomeAddress.TabIndex = 4;
            this.chkHomeAddress.Text = "Home Address";
            this.chkHomeAddress.UseVisualStyleBackColor = true;
            // 
            // chkBAddress
            // 
            this.chkBAddress.AutoSize = true;
            this.chkBAddress.Checked = true;
            this.chkBAddress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBAddress.Location = new System.Drawing.Point(123, 19);
            this.chkBAddress.Name = "chkBAddress";
            this.chkBAddress.Size = new System.Drawing.Size(109, 17);
            this.chkBAddress.TabIndex = 3;
            this.chkBAddress.Text = "Business Address";
            this.chkBAddress.UseVisualStyleBackColor = true;
            // 
            // chkCompany
            // 
            this.chkCompany.AutoSize = true;
            this.chkCompany.Checked = true;
            this.chkCompany.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCompany.Location = new System.Drawing.Point(15, 65);
            this.chkCompany.Name = "chkCompany";
            this.chkCompany.Size = new System.Drawing.Size(101, 17);
            this.chkCompany.TabIndex = 2;
            this.chkCompany.Text = "Company Name";
            this.chkCompany.UseVisualStyleBackColor = true;
            // 
            // chkLName
            // 
            this.chkLName.AutoSize = true;
            this.chkLName.Checked = true;
            this.chkLName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLName.Location = new System.Drawing.Point(15, 42);
            this.chkLName.Name = "chkLName";
            this.chkLName.Size = new System.Drawing.Size(77, 17);
            this.chkLName.TabIndex = 1;
            this.chkLName.Text = "Last Name";
            this.chkLName.UseVisualStyleBackColor = true;
            // 
            // chkFName
            // 
            this.chkFName.AutoSize = true;
            this.chkFName.Checked = true;
            this.chkFName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFName.Location = new System.Drawing.Point(15, 19);
            this.chkFName.Name = "chkFName";
            this.chkFName.Size = new System.Drawing.Size(76, 17);
            this.chkFName.TabIndex = 0;
            this.chkFName.Text = "First Name";
            this.chkFName.UseVisualStyleBackColor = true;
            // 
            // gpHandling
            // 
            this.gpHandling.Controls.Add(this.txtMoveTo);
            this.gpHandling.Controls.Add(this.rdMove);
            this.gpHandling.Controls.Add(this.rdDelete);
            this.gpHandling.Controls.Add(this.btnChooseMoveToFldr);
            this.gpHandling.Location = new System.Drawing.Point(13, 218);
            this.gpHandling.Name = "gpHandling";
            this.gpHandling.Size = new System.Drawing.Size(478, 86);
            this.gpHandling.TabIndex = 2;
            this.gpHandling.TabStop = false;
            this.gpHandling.Text = " Handling Duplicates ";
            // 
            // btnChooseMoveToFldr
            // 
            this.btnChooseMoveToFldr.Location = new System.Drawing.Point(360, 42);
            this.btnChooseMoveToFldr.Name = "btnChooseMoveToFldr";
            this.btnChooseMoveToFldr.Size = new System.Drawing.Size(103, 23);
            this.btnChooseMoveToFldr.TabIndex = 2;
            this.btnChooseMoveToFldr.Text = "Choose Folder...";
            this.btnChooseMoveToFldr.UseVisualStyleBackColor = true;
            this.btnChooseMoveToFldr.Click += new System.EventHandler(this.btnChooseMoveToFldr_Click);
            // 
            // txtMoveTo
            // 
            this.txtMoveTo.Location = new System.Drawing.Point(149, 45);
            this.txtMoveTo.Name = "txtMoveTo";
            this.txtMoveTo.ReadOnly = true;
            this.txtMoveTo.Size = new System.Drawing.Size(205, 20);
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
            // gpRemove
            // 
            this.gpRemove.Controls.Add(this.progressBar);
            this.gpRemove.Controls.Add(this.lblProgress);
            this.gpRemove.Controls.Add(this.btnRemove);
            this.gpRemove.Location = new System.Drawing.Point(13, 320);
            this.gpRemove.Name = "gpRemove";
            this.gpRemove.Size = new System.Drawing.Size(478, 81);
            this.gpRemove.TabIndex = 3;
            this.gpRemove.TabStop = false;
            this.gpRemove.Text = " Remove Duplicate Contacts ";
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
            // frmDDC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 414);
            this.Controls.Add(this.gpRemove);
            this.Controls.Add(this.gpHandling);
            this.Controls.Add(this.gpData);
            this.Controls.Add(this.gpScanTargets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDDC";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Delete Duplicate Contacts";
            this.gpScanTargets.ResumeLayout(false);
            this.gpData.ResumeLayout(false);
            this.gpData.PerformLayout();
            this.gpHandling.ResumeLayout(false);
            this.gpHandling.PerformLayout();
            this.gpRemove.ResumeLayout(false);
            this.gpRemove.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpScanTargets;
        private System.Windows.Forms.Button btnChooseMultiFldrs;
        private System.Windows.Forms.Button btnChooseFldr;
        private System.Windows.Forms.ListBox lstFolders;
        private System.Windows.Forms.GroupBox gpData;
        private System.Windows.Forms.CheckBox chkBFax;
        private System.Windows.Forms.CheckBox chkBPhone;
        private System.Windows.Forms.CheckBox chkFileAs;
        private System.Windows.Forms.CheckBox chkMobile;
        private System.Windows.Forms.CheckBox chkNotes;
        private System.Windows.Forms.CheckBox chkEmail;
        private System.Windows.Forms.CheckBox chkHomePhone;
        private System.Windows.Forms.CheckBox chkHomeAddress;
        private System.Windows.Forms.CheckBox chkBAddress;
        private System.Windows.Forms.CheckBox chkCompany;
        private System.Windows.Forms.CheckBox chkLName;
        private System.Windows.Forms.CheckBox chkFName;
        private System.Windows.Forms.GroupBox gpHandling;
        private System.Windows.Forms.Button btnChooseMoveToFldr;
        private System.Windows.Forms.RadioButton rdMove;
        private System.Windows.Forms.RadioButton rdDelete;
        private System.Windows.Forms.TextBox txtMoveTo;
        private System.Windows.Forms.GroupBox gpRemove;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
