namespace DateStampAddIn
{
    partial class frmDateStampTemplate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTemplateText = new System.Windows.Forms.Label();
            this.txtTemplateText = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertTimeStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertTimeZoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertDateStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.userNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chkInsertAutomatically = new System.Windows.Forms.CheckBox();
            this.chkInserSubject = new System.Windows.Forms.CheckBox();
            this.chkInsertBody = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.cmbDateFormat = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTemplateText
            // 
            this.lblTemplateText.AutoSize = true;
            this.lblTemplateText.Location = new System.Drawing.Point(12, 9);
            this.lblTemplateText.Name = "lblTemplateText";
            this.lblTemplateText.Size = new System.Drawing.Size(74, 13);
            this.lblTemplateText.TabIndex = 0;
            this.lblTemplateText.Text = "Template text:";
            // 
            // txtTemplateText
            // 
            this.txtTemplateText.ContextMenuStrip = this.contextMenuStrip1;
            this.txtTemplateText.Location = new System.Drawing.Point(15, 25);
            this.txtTemplateText.Multiline = true;
            this.txtTemplateText.Name = "txtTemplateText";
            this.txtTemplateText.Size = new System.Drawing.Size(265, 93);
            this.txtTemplateText.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertTimeStampToolStripMenuItem,
            this.insertTimeZoneToolStripMenuItem,
            this.insertDateStampToolStripMenuItem,
            this.toolStripSeparator1,
            this.userNameToolStripMenuItem,
            this.fullNameToolStripMenuItem,
            this.displayNameToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(170, 236);
            // 
            // insertTimeStampToolStripMenuItem
            // 
            this.insertTimeStampToolStripMenuItem.Name = "insertTimeStampToolStripMenuItem";
            this.insertTimeStampToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.insertTimeStampToolStripMenuItem.Text = "Insert <TimeStamp>";
            this.insertTimeStampToolStripMenuItem.Click += new System.EventHandler(this.insertTimeStampToolStripMenuItem_Click);
            // 
            // insertTimeZoneToolStripMenuItem
            // 
            this.insertTimeZoneToolStripMenuItem.Name = "insertTimeZoneToolStripMenuItem";
            this.insertTimeZoneToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.insertTimeZoneToolStripMenuItem.Text = "Insert <TZ>";
            this.insertTimeZoneToolStripMenuItem.Click += new System.EventHandler(this.insertTimeZoneToolStripMenuItem_Click);
            // 
            // insertDateStampToolStripMenuItem
            // 
            this.insertDateStampToolStripMenuItem.Name = "insertDateStampToolStripMenuItem";
            this.insertDateStampToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.insertDateStampToolStripMenuItem.Text = "Insert <DateStamp>";
            this.insertDateStampToolStripMenuItem.Click += new System.EventHandler(this.insertDateStampToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // userNameToolStripMenuItem
            // 
            this.userNameToolStripMenuItem.Name = "userNameToolStripMenuItem";
            this.userNameToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.userNameToolStripMenuItem.Text = "Insert <UserName>";
            this.userNameToolStripMenuItem.Click += new System.EventHandler(this.userNameToolStripMenuItem_Click);
            // 
            // fullNameToolStripMenuItem
            // 
            this.fullNameToolStripMenuItem.Name = "fullNameToolStripMenuItem";
            this.fullNameToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.fullNameToolStripMenuItem.Text = "Insert <FullName>";
            this.fullNameToolStripMenuItem.Click += new System.EventHandler(this.fullNameToolStripMenuItem_Click);
            // 
            // displayNameToolStripMenuItem
            // 
            this.displayNameToolStripMenuItem.Name = "displayNameToolStripMenuItem";
            this.displayNameToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.displayNameToolStripMenuItem.Text = "Insert <DisplayName>";
            this.displayNameToolStripMenuItem.Click += new System.EventHandler(this.displayNameToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(166, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // chkInsertAutomatically
            // 
            this.chkInsertAutomatically.AutoSize = true;
            this.chkInsertAutomatically.Location = new System.Drawing.Point(15, 150);
            this.chkInsertAutomatically.Name = "chkInsertAutomatically";
            this.chkInsertAutomatically.Size = new System.Drawing.Size(116, 17);
            this.chkInsertAutomatically.TabIndex = 4;
            this.chkInsertAutomatically.Text = "Insert automatically";
            this.chkInsertAutomatically.UseVisualStyleBackColor = true;
            // 
            // chkInserSubject
            // 
            this.chkInserSubject.AutoSize = true;
            this.chkInserSubject.Location = new System.Drawing.Point(33, 173);
            this.chkInserSubject.Name = "chkInserSubject";
            this.chkInserSubject.Size = new System.Drawing.Size(109, 17);
            this.chkInserSubject.TabIndex = 5;
            this.chkInserSubject.Text = "Insert into subject";
            this.chkInserSubject.UseVisualStyleBackColor = true;
            // 
            // chkInsertBody
            // 
            this.chkInsertBody.AutoSize = true;
            this.chkInsertBody.Location = new System.Drawing.Point(33, 196);
            this.chkInsertBody.Name = "chkInsertBody";
            this.chkInsertBody.Size = new System.Drawing.Size(98, 17);
            this.chkInsertBody.TabIndex = 6;
            this.chkInsertBody.Text = "Insert into body";
            this.chkInsertBody.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(124, 219);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 219);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.AutoSize = true;
            this.lblDateFormat.Location = new System.Drawing.Point(12, 127);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(65, 13);
            this.lblDateFormat.TabIndex = 2;
            this.lblDateFormat.Text = "Date format:";
            // 
            // cmbDateFormat
            // 
            this.cmbDateFormat.FormattingEnabled = true;
            this.cmbDateFormat.Items.AddRange(new object[] {
            "mm.dd.yyyy",
            "mm/dd/yyyy",
            "mm dd yyyy",
            "mm:dd:yyyy",
            "dd.mm.yyyy",
            "dd/mm/yyyy",
            "dd mm yyyy",
            "dd:mm:yyyy",
            "mmm.dd.yyyy",
            "mmm/dd/yyyy",
            "mmm dd yyyy",
            "mmm:dd:yyyy",
            "dd.mmm.yyyy",
            "dd/mmm/yyyy",
            "dd mmm yyyy",
            "dd:mmm:yyyy",
            "mmmm.dd.yyyy",
            "mmmm/dd/yyyy",
            "mmmm dd yyyy",
            "mmmm:dd:yyyy",
            "dd.mmmm.yyyy",
            "dd/mmmm/yyyy",
            "dd mmmm yyyy",
            "dd:mmmm:yyyy"});
            this.cmbDateFormat.Location = new System.Drawing.Point(83, 124);
            this.cmbDateFormat.Name = "cmbDateFormat";
            this.cmbDateFormat.Size = new System.Drawing.Size(197, 21);
            this.cmbDateFormat.TabIndex = 3;
            // 
            // frmDateStampTemplate
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 254);
            this.Controls.Add(this.cmbDateFormat);
            this.Controls.Add(this.lblDateFormat);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkInsertBody);
            this.Controls.Add(this.chkInserSubject);
            this.Controls.Add(this.chkInsertAutomatically);
            this.Controls.Add(this.txtTemplateText);
            this.Controls.Add(this.lblTemplateText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDateStampTemplate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Date stamp add-in setup";
            this.Load += new System.EventHandler(this.frmDateStampTemplate_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTemplateText;
        private System.Windows.Forms.TextBox txtTemplateText;
        private System.Windows.Forms.CheckBox chkInsertAutomatically;
        private System.Windows.Forms.CheckBox chkInsertBody;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkInserSubject;
        private System.Windows.Forms.Label lblDateFormat;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem insertTimeStampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertDateStampToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ComboBox cmbDateFormat;
        private System.Windows.Forms.ToolStripMenuItem userNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem fullNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertTimeZoneToolStripMenuItem;
    }
}
