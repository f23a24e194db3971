namespace AlwaysCarbonCopy
{
    partial class pnlCommonSettings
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblSendTo = new System.Windows.Forms.Label();
            this.txtSendTo = new System.Windows.Forms.TextBox();
            this.chkInsertAutomatically = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Common Settings";
            // 
            // lblSendTo
            // 
            this.lblSendTo.AutoSize = true;
            this.lblSendTo.Location = new System.Drawing.Point(3, 35);
            this.lblSendTo.Name = "lblSendTo";
            this.lblSendTo.TabIndex = 1;
            this.lblSendTo.Text = "Send to:";
            // 
            // txtSendTo
            // 
            this.txtSendTo.Location = new System.Drawing.Point(80, 32);
            this.txtSendTo.Name = "txtSendTo";
            this.txtSendTo.Size = new System.Drawing.Size(300, 20);
            this.txtSendTo.TabIndex = 2;
            this.txtSendTo.TextChanged += new System.EventHandler(this.SetModify);
            // 
            // chkInsertAutomatically
            // 
            this.chkInsertAutomatically.AutoSize = true;
            this.chkInsertAutomatically.Location = new System.Drawing.Point(6, 64);
            this.chkInsertAutomatically.Name = "chkInsertAutomatically";
            this.chkInsertAutomatically.TabIndex = 3;
            this.chkInsertAutomatically.Text = "Insert automatically when an e-mail is sent";
            this.chkInsertAutomatically.UseVisualStyleBackColor = true;
            this.chkInsertAutomatically.CheckedChanged += new System.EventHandler(this.SetModify);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(430, 430);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(349, 430);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(511, 430);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlCommonSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.chkInsertAutomatically);
            this.Controls.Add(this.txtSendTo);
            this.Controls.Add(this.lblSendTo);
            this.Controls.Add(this.label1);
            this.Name = "pnlCommonSettings";
            this.Size = new System.Drawing.Size(600, 460);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label lblSendTo;
        public System.Windows.Forms.TextBox txtSendTo;
        public System.Windows.Forms.CheckBox chkInsertAutomatically;
        public System.Windows.Forms.Button btnApply;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
    }
}
