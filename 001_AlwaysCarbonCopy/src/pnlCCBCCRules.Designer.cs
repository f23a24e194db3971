namespace AlwaysCarbonCopy
{
    partial class pnlCCBCCRules
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkBCCInsert = new System.Windows.Forms.CheckBox();
            this.chkCCInsert = new System.Windows.Forms.CheckBox();
            this.grbBCCRules = new System.Windows.Forms.GroupBox();
            this.btnBCCDeleteRule = new System.Windows.Forms.Button();
            this.btnBCCSaveRule = new System.Windows.Forms.Button();
            this.btnBCCNewRule = new System.Windows.Forms.Button();
            this.cmbBCCRule = new System.Windows.Forms.ComboBox();
            this.lblBCCRule = new System.Windows.Forms.Label();
            this.txtAttachmentBCC = new System.Windows.Forms.TextBox();
            this.txtSubjectBCC = new System.Windows.Forms.TextBox();
            this.txtToBCC = new System.Windows.Forms.TextBox();
            this.chkAttachmentBCC = new System.Windows.Forms.CheckBox();
            this.chkSubjectBCC = new System.Windows.Forms.CheckBox();
            this.chkToBCC = new System.Windows.Forms.CheckBox();
            this.rdbBCCSelected = new System.Windows.Forms.RadioButton();
            this.rdbBCCAllMail = new System.Windows.Forms.RadioButton();
            this.grbCCRules = new System.Windows.Forms.GroupBox();
            this.btnCCDeleteRule = new System.Windows.Forms.Button();
            this.btnCCSaveRule = new System.Windows.Forms.Button();
            this.btnCCNewRule = new System.Windows.Forms.Button();
            this.cmbCCRule = new System.Windows.Forms.ComboBox();
            this.lblCCRule = new System.Windows.Forms.Label();
            this.txtAttachmentCC = new System.Windows.Forms.TextBox();
            this.txtSubjectCC = new System.Windows.Forms.TextBox();
            this.txtToCC = new System.Windows.Forms.TextBox();
            this.chkAttachmentCC = new System.Windows.Forms.CheckBox();
            this.chkSubjectCC = new System.Windows.Forms.CheckBox();
            this.chkToCC = new System.Windows.Forms.CheckBox();
            this.rdbCCSelected = new System.Windows.Forms.RadioButton();
            this.rdbCCAllMail = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbBCCRules.SuspendLayout();
            this.grbCCRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(462, 45);
            this.label2.TabIndex = 1;
            this.label2.Text = "To deactivate a rule then uncheck the Contact  you wish to deactivate. To activate" +
    " a rule again just check the Contact that should be activated\r\n\r\n" +
    "\r\n";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "CC/BCC Rules";
            // 
            // chkBCCInsert
            // 
            this.chkBCCInsert.AutoSize = true;
            this.chkBCCInsert.Location = new System.Drawing.Point(21, 249);
            this.chkBCCInsert.Name = "chkBCCInsert";
            this.chkBCCInsert.Size = new System.Drawing.Size(126, 17);
            this.chkBCCInsert.TabIndex = 4;
            this.chkBCCInsert.Text = "Filtering rules for BCC";
            this.chkBCCInsert.UseVisualStyleBackColor = true;
            this.chkBCCInsert.CheckedChanged += new System.EventHandler(this.chkBCCInsert_CheckedChanged);
            // 
            // chkCCInsert
            // 
            this.chkCCInsert.AutoSize = true;
            this.chkCCInsert.Location = new System.Drawing.Point(21, 62);
            this.chkCCInsert.Name = "chkCCInsert";
            this.chkCCInsert.Size = new System.Drawing.Size(119, 17);
            this.chkCCInsert.TabIndex = 2;
            this.chkCCInsert.Text = "Filtering rules for CC";
            this.chkCCInsert.UseVisualStyleBackColor = true;
            this.chkCCInsert.CheckedChanged += new System.EventHandler(this.chkCCInsert_CheckedChanged);
            // 
            // grbBCCRules
            // 
            this.grbBCCRules.Controls.Add(this.btnBCCDeleteRule);
            this.grbBCCRules.Controls.Add(this.btnBCCSaveRule);
            this.grbBCCRules.Controls.Add(this.btnBCCNewRule);
            this.grbBCCRules.Controls.Add(this.cmbBCCRule);
            this.grbBCCRules.Controls.Add(this.lblBCCRule);
            this.grbBCCRules.Controls.Add(this.txtAttachmentBCC);
            this.grbBCCRules.Controls.Add(this.txtSubjectBCC);
            this.grbBCCRules.Controls.Add(this.txtToBCC);
            this.grbBCCRules.Controls.Add(this.chkAttachmentBCC);
            this.grbBCCRules.Controls.Add(this.chkSubjectBCC);
            this.grbBCCRules.Controls.Add(this.chkToBCC);
            this.grbBCCRules.Controls.Add(this.rdbBCCSelected);
            this.grbBCCRules.Controls.Add(this.rdbBCCAllMail);
            this.grbBCCRules.Enabled = false;
            this.grbBCCRules.Location = new System.Drawing.Point(15, 249);
            this.grbBCCRules.Name = "grbBCCRules";
            this.grbBCCRules.Size = new System.Drawing.Size(571, 175);
            this.grbBCCRules.TabIndex = 5;
            this.grbBCCRules.TabStop = false;
            this.grbBCCRules.Text = "Filtering Rules For BCC";
            // 
            // btnBCCDeleteRule
            // 
            this.btnBCCDeleteRule.Location = new System.Drawing.Point(371, 21);
            this.btnBCCDeleteRule.Name = "btnBCCDeleteRule";
            this.btnBCCDeleteRule.Size = new System.Drawing.Size(75, 23);
            this.btnBCCDeleteRule.TabIndex = 4;
            this.btnBCCDeleteRule.Text = "Delete";
            this.btnBCCDeleteRule.UseVisualStyleBackColor = true;
            this.btnBCCDeleteRule.Click += new System.EventHandler(this.btnBCCDeleteRule_Click);
            // 
            // btnBCCSaveRule
            // 
            this.btnBCCSaveRule.Location = new System.Drawing.Point(290, 21);
            this.btnBCCSaveRule.Name = "btnBCCSaveRule";
            this.btnBCCSaveRule.Size = new System.Drawing.Size(75, 23);
            this.btnBCCSaveRule.TabIndex = 3;
            this.btnBCCSaveRule.Text = "Save";
            this.btnBCCSaveRule.UseVisualStyleBackColor = true;
            this.btnBCCSaveRule.Click += new System.EventHandler(this.btnBCCSaveRule_Click);
            // 
            // btnBCCNewRule
            // 
            this.btnBCCNewRule.Location = new System.Drawing.Point(209, 21);
            this.btnBCCNewRule.Name = "btnBCCNewRule";
            this.btnBCCNewRule.Size = new System.Drawing.Size(75, 23);
            this.btnBCCNewRule.TabIndex = 2;
            this.btnBCCNewRule.Text = "New Rule";
            this.btnBCCNewRule.UseVisualStyleBackColor = true;
            this.btnBCCNewRule.Click += new System.EventHandler(this.btnBCCNewRule_Click);
            // 
            // cmbBCCRule
            // 
            this.cmbBCCRule.FormattingEnabled = true;
            this.cmbBCCRule.Location = new System.Drawing.Point(48, 23);
            this.cmbBCCRule.Name = "cmbBCCRule";
            this.cmbBCCRule.Size = new System.Drawing.Size(155, 21);
            this.cmbBCCRule.TabIndex = 1;
            this.cmbBCCRule.SelectedIndexChanged += new System.EventHandler(this.cmbBCCRule_SelectedIndexChanged);
            this.cmbBCCRule.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // lblBCCRule
            // 
            this.lblBCCRule.AutoSize = true;
            this.lblBCCRule.Location = new System.Drawing.Point(10, 26);
            this.lblBCCRule.Name = "lblBCCRule";
            this.lblBCCRule.Size = new System.Drawing.Size(32, 13);
            this.lblBCCRule.TabIndex = 0;
            this.lblBCCRule.Text = "Rule:";
            // 
            // txtAttachmentBCC
            // 
            this.txtAttachmentBCC.Enabled = false;
            this.txtAttachmentBCC.Location = new System.Drawing.Point(203, 146);
            this.txtAttachmentBCC.Name = "txtAttachmentBCC";
            this.txtAttachmentBCC.Size = new System.Drawing.Size(357, 20);
            this.txtAttachmentBCC.TabIndex = 12;
            this.txtAttachmentBCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // txtSubjectBCC
            // 
            this.txtSubjectBCC.Enabled = false;
            this.txtSubjectBCC.Location = new System.Drawing.Point(203, 119);
            this.txtSubjectBCC.Name = "txtSubjectBCC";
            this.txtSubjectBCC.Size = new System.Drawing.Size(357, 20);
            this.txtSubjectBCC.TabIndex = 10;
            this.txtSubjectBCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // txtToBCC
            // 
            this.txtToBCC.AcceptsReturn = true;
            this.txtToBCC.Enabled = false;
            this.txtToBCC.Location = new System.Drawing.Point(203, 93);
            this.txtToBCC.Name = "txtToBCC";
            this.txtToBCC.Size = new System.Drawing.Size(357, 20);
            this.txtToBCC.TabIndex = 8;
            this.txtToBCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // chkAttachmentBCC
            // 
            this.chkAttachmentBCC.AutoSize = true;
            this.chkAttachmentBCC.Enabled = false;
            this.chkAttachmentBCC.Location = new System.Drawing.Point(33, 148);
            this.chkAttachmentBCC.Name = "chkAttachmentBCC";
            this.chkAttachmentBCC.Size = new System.Drawing.Size(163, 17);
            this.chkAttachmentBCC.TabIndex = 11;
            this.chkAttachmentBCC.Text = "If attachment name contains:";
            this.chkAttachmentBCC.UseVisualStyleBackColor = true;
            this.chkAttachmentBCC.CheckedChanged += new System.EventHandler(this.chkAttachmentBCC_CheckedChanged);
            // 
            // chkSubjectBCC
            // 
            this.chkSubjectBCC.AutoSize = true;
            this.chkSubjectBCC.Enabled = false;
            this.chkSubjectBCC.Location = new System.Drawing.Point(33, 121);
            this.chkSubjectBCC.Name = "chkSubjectBCC";
            this.chkSubjectBCC.Size = new System.Drawing.Size(127, 17);
            this.chkSubjectBCC.TabIndex = 9;
            this.chkSubjectBCC.Text = "If \"Subject\" contains:";
            this.chkSubjectBCC.UseVisualStyleBackColor = true;
            this.chkSubjectBCC.CheckedChanged += new System.EventHandler(this.chkSubjectBCC_CheckedChanged);
            // 
            // chkToBCC
            // 
            this.chkToBCC.AutoSize = true;
            this.chkToBCC.Enabled = false;
            this.chkToBCC.Location = new System.Drawing.Point(33, 95);
            this.chkToBCC.Name = "chkToBCC";
            this.chkToBCC.Size = new System.Drawing.Size(107, 17);
            this.chkToBCC.TabIndex = 7;
            this.chkToBCC.Text = "If \"To:\" contains:";
            this.chkToBCC.UseVisualStyleBackColor = true;
            this.chkToBCC.CheckedChanged += new System.EventHandler(this.chkToBCC_CheckedChanged);
            // 
            // rdbBCCSelected
            // 
            this.rdbBCCSelected.AutoSize = true;
            this.rdbBCCSelected.Location = new System.Drawing.Point(13, 73);
            this.rdbBCCSelected.Name = "rdbBCCSelected";
            this.rdbBCCSelected.Size = new System.Drawing.Size(289, 17);
            this.rdbBCCSelected.TabIndex = 6;
            this.rdbBCCSelected.Text = "Send blind carbon copy of only those matching the rules";
            this.rdbBCCSelected.UseVisualStyleBackColor = true;
            this.rdbBCCSelected.CheckedChanged += new System.EventHandler(this.rdbBCCSelected_CheckedChanged);
            // 
            // rdbBCCAllMail
            // 
            this.rdbBCCAllMail.AutoSize = true;
            this.rdbBCCAllMail.Checked = true;
            this.rdbBCCAllMail.Location = new System.Drawing.Point(13, 50);
            this.rdbBCCAllMail.Name = "rdbBCCAllMail";
            this.rdbBCCAllMail.Size = new System.Drawing.Size(158, 17);
            this.rdbBCCAllMail.TabIndex = 5;
            this.rdbBCCAllMail.TabStop = true;
            this.rdbBCCAllMail.Text = "Blind carbon copy all e-mails";
            this.rdbBCCAllMail.UseVisualStyleBackColor = true;
            this.rdbBCCAllMail.CheckedChanged += new System.EventHandler(this.rdbBCCAllMail_CheckedChanged);
            // 
            // grbCCRules
            // 
            this.grbCCRules.Controls.Add(this.btnCCDeleteRule);
            this.grbCCRules.Controls.Add(this.btnCCSaveRule);
            this.grbCCRules.Controls.Add(this.btnCCNewRule);
            this.grbCCRules.Controls.Add(this.cmbCCRule);
            this.grbCCRules.Controls.Add(this.lblCCRule);
            this.grbCCRules.Controls.Add(this.txtAttachmentCC);
            this.grbCCRules.Controls.Add(this.txtSubjectCC);
            this.grbCCRules.Controls.Add(this.txtToCC);
            this.grbCCRules.Controls.Add(this.chkAttachmentCC);
            this.grbCCRules.Controls.Add(this.chkSubjectCC);
            this.grbCCRules.Controls.Add(this.chkToCC);
            this.grbCCRules.Controls.Add(this.rdbCCSelected);
            this.grbCCRules.Controls.Add(this.rdbCCAllMail);
            this.grbCCRules.Enabled = false;
            this.grbCCRules.Location = new System.Drawing.Point(15, 62);
            this.grbCCRules.Name = "grbCCRules";
            this.grbCCRules.Size = new System.Drawing.Size(571, 181);
            this.grbCCRules.TabIndex = 3;
            this.grbCCRules.TabStop = false;
            this.grbCCRules.Text = "Filtering Rules For CC";
            // 
            // btnCCDeleteRule
            // 
            this.btnCCDeleteRule.Location = new System.Drawing.Point(371, 21);
            this.btnCCDeleteRule.Name = "btnCCDeleteRule";
            this.btnCCDeleteRule.Size = new System.Drawing.Size(75, 23);
            this.btnCCDeleteRule.TabIndex = 4;
            this.btnCCDeleteRule.Text = "Delete";
            this.btnCCDeleteRule.UseVisualStyleBackColor = true;
            this.btnCCDeleteRule.Click += new System.EventHandler(this.btnCCDeleteRule_Click);
            // 
            // btnCCSaveRule
            // 
            this.btnCCSaveRule.Location = new System.Drawing.Point(290, 21);
            this.btnCCSaveRule.Name = "btnCCSaveRule";
            this.btnCCSaveRule.Size = new System.Drawing.Size(75, 23);
            this.btnCCSaveRule.TabIndex = 3;
            this.btnCCSaveRule.Text = "Save";
            this.btnCCSaveRule.UseVisualStyleBackColor = true;
            this.btnCCSaveRule.Click += new System.EventHandler(this.btnCCSaveRule_Click);
            // 
            // btnCCNewRule
            // 
            this.btnCCNewRule.Location = new System.Drawing.Point(209, 21);
            this.btnCCNewRule.Name = "btnCCNewRule";
            this.btnCCNewRule.Size = new System.Drawing.Size(75, 23);
            this.btnCCNewRule.TabIndex = 2;
            this.btnCCNewRule.Text = "New rule";
            this.btnCCNewRule.UseVisualStyleBackColor = true;
            this.btnCCNewRule.Click += new System.EventHandler(this.btnCCNewRule_Click);
            // 
            // cmbCCRule
            // 
            this.cmbCCRule.FormattingEnabled = true;
            this.cmbCCRule.Location = new System.Drawing.Point(48, 23);
            this.cmbCCRule.Name = "cmbCCRule";
            this.cmbCCRule.Size = new System.Drawing.Size(155, 21);
            this.cmbCCRule.TabIndex = 1;
            this.cmbCCRule.SelectedIndexChanged += new System.EventHandler(this.cmbCCRule_SelectedIndexChanged);
            this.cmbCCRule.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // lblCCRule
            // 
            this.lblCCRule.AutoSize = true;
            this.lblCCRule.Location = new System.Drawing.Point(10, 26);
            this.lblCCRule.Name = "lblCCRule";
            this.lblCCRule.Size = new System.Drawing.Size(32, 13);
            this.lblCCRule.TabIndex = 0;
            this.lblCCRule.Text = "Rule:";
            // 
            // txtAttachmentCC
            // 
            this.txtAttachmentCC.Enabled = false;
            this.txtAttachmentCC.Location = new System.Drawing.Point(203, 147);
            this.txtAttachmentCC.Name = "txtAttachmentCC";
            this.txtAttachmentCC.Size = new System.Drawing.Size(357, 20);
            this.txtAttachmentCC.TabIndex = 12;
            this.txtAttachmentCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // txtSubjectCC
            // 
            this.txtSubjectCC.Enabled = false;
            this.txtSubjectCC.Location = new System.Drawing.Point(203, 121);
            this.txtSubjectCC.Name = "txtSubjectCC";
            this.txtSubjectCC.Size = new System.Drawing.Size(357, 20);
            this.txtSubjectCC.TabIndex = 10;
            this.txtSubjectCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // txtToCC
            // 
            this.txtToCC.Enabled = false;
            this.txtToCC.Location = new System.Drawing.Point(203, 94);
            this.txtToCC.Name = "txtToCC";
            this.txtToCC.Size = new System.Drawing.Size(357, 20);
            this.txtToCC.TabIndex = 8;
            this.txtToCC.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // chkAttachmentCC
            // 
            this.chkAttachmentCC.AutoSize = true;
            this.chkAttachmentCC.Enabled = false;
            this.chkAttachmentCC.Location = new System.Drawing.Point(33, 150);
            this.chkAttachmentCC.Name = "chkAttachmentCC";
            this.chkAttachmentCC.Size = new System.Drawing.Size(163, 17);
            this.chkAttachmentCC.TabIndex = 11;
            this.chkAttachmentCC.Text = "If attachment name contains:";
            this.chkAttachmentCC.UseVisualStyleBackColor = true;
            this.chkAttachmentCC.CheckedChanged += new System.EventHandler(this.chkAttachmentCC_CheckedChanged);
            // 
            // chkSubjectCC
            // 
            this.chkSubjectCC.AutoSize = true;
            this.chkSubjectCC.Enabled = false;
            this.chkSubjectCC.Location = new System.Drawing.Point(33, 123);
            this.chkSubjectCC.Name = "chkSubjectCC";
            this.chkSubjectCC.Size = new System.Drawing.Size(127, 17);
            this.chkSubjectCC.TabIndex = 9;
            this.chkSubjectCC.Text = "If \"Subject\" contains:";
            this.chkSubjectCC.UseVisualStyleBackColor = true;
            this.chkSubjectCC.CheckedChanged += new System.EventHandler(this.chkSubjectCC_CheckedChanged);
            // 
            // chkToCC
            // 
            this.chkToCC.AutoSize = true;
            this.chkToCC.Enabled = false;
            this.chkToCC.Location = new System.Drawing.Point(33, 97);
            this.chkToCC.Name = "chkToCC";
            this.chkToCC.Size = new System.Drawing.Size(107, 17);
            this.chkToCC.TabIndex = 7;
            this.chkToCC.Text = "If \"To:\" contains:";
            this.chkToCC.UseVisualStyleBackColor = true;
            this.chkToCC.CheckedChanged += new System.EventHandler(this.chkToCC_CheckedChanged);
            // 
            // rdbCCSelected
            // 
            this.rdbCCSelected.AutoSize = true;
            this.rdbCCSelected.Location = new System.Drawing.Point(13, 73);
            this.rdbCCSelected.Name = "rdbCCSelected";
            this.rdbCCSelected.Size = new System.Drawing.Size(264, 17);
            this.rdbCCSelected.TabIndex = 6;
            this.rdbCCSelected.Text = "Send carbon copy of only those matching the rules";
            this.rdbCCSelected.UseVisualStyleBackColor = true;
            this.rdbCCSelected.CheckedChanged += new System.EventHandler(this.rdbCCSelected_CheckedChanged);
            // 
            // rdbCCAllMail
            // 
            this.rdbCCAllMail.AutoSize = true;
            this.rdbCCAllMail.Checked = true;
            this.rdbCCAllMail.Location = new System.Drawing.Point(13, 50);
            this.rdbCCAllMail.Name = "rdbCCAllMail";
            this.rdbCCAllMail.Size = new System.Drawing.Size(133, 17);
            this.rdbCCAllMail.TabIndex = 5;
            this.rdbCCAllMail.TabStop = true;
            this.rdbCCAllMail.Text = "Carbon copy all e-mails";
            this.rdbCCAllMail.UseVisualStyleBackColor = true;
            this.rdbCCAllMail.CheckedChanged += new System.EventHandler(this.rdbCCAllMail_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(430, 430);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApplly_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(349, 430);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(511, 430);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlCCBCCRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.chkBCCInsert);
            this.Controls.Add(this.chkCCInsert);
            this.Controls.Add(this.grbBCCRules);
            this.Controls.Add(this.grbCCRules);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "pnlCCBCCRules";
            this.Size = new System.Drawing.Size(600, 460);
            this.grbBCCRules.ResumeLayout(false);
            this.grbBCCRules.PerformLayout();
            this.grbCCRules.ResumeLayout(false);
            this.grbCCRules.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.CheckBox chkBCCInsert;
        public System.Windows.Forms.CheckBox chkCCInsert;
        public System.Windows.Forms.GroupBox grbBCCRules;
        public System.Windows.Forms.Button btnBCCDeleteRule;
        public System.Windows.Forms.Button btnBCCSaveRule;
        public System.Windows.Forms.Button btnBCCNewRule;
        public System.Windows.Forms.ComboBox cmbBCCRule;
        public System.Windows.Forms.Label lblBCCRule;
        public System.Windows.Forms.TextBox txtAttachmentBCC;
        public System.Windows.Forms.TextBox txtSubjectBCC;
        public System.Windows.Forms.TextBox txtToBCC;
        public System.Windows.Forms.CheckBox chkAttachmentBCC;
        public System.Windows.Forms.CheckBox chkSubjectBCC;
        public System.Windows.Forms.CheckBox chkToBCC;
        public System.Windows.Forms.RadioButton rdbBCCSelected;
        public System.Windows.Forms.RadioButton rdbBCCAllMail;
        public System.Windows.Forms.GroupBox grbCCRules;
        public System.Windows.Forms.Button btnCCDeleteRule;
        public System.Windows.Forms.Button btnCCSaveRule;
        public System.Windows.Forms.Button btnCCNewRule;
        public System.Windows.Forms.ComboBox cmbCCRule;
        public System.Windows.Forms.Label lblCCRule;
        public System.Windows.Forms.TextBox txtAttachmentCC;
        public System.Windows.Forms.TextBox txtSubjectCC;
        public System.Windows.Forms.TextBox txtToCC;
        public System.Windows.Forms.CheckBox chkAttachmentCC;
        public System.Windows.Forms.CheckBox chkSubjectCC;
        public System.Windows.Forms.CheckBox chkToCC;
        public System.Windows.Forms.RadioButton rdbCCSelected;
        public System.Windows.Forms.RadioButton rdbCCAllMail;
        public System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

    }
}
