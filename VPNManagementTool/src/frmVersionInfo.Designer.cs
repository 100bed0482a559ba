namespace VPNManagementTool
{
    partial class frmVersionInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVersionInfo));
            this.lblSystemName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblUserAgreement = new System.Windows.Forms.Label();
            this.txtUserAgreement = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSystemName
            // 
            resources.ApplyResources(this.lblSystemName, "lblSystemName");
            this.lblSystemName.Name = "lblSystemName";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblUserAgreement
            // 
            resources.ApplyResources(this.lblUserAgreement, "lblUserAgreement");
            this.lblUserAgreement.Name = "lblUserAgreement";
            // 
            // txtUserAgreement
            // 
            resources.ApplyResources(this.txtUserAgreement, "txtUserAgreement");
            this.txtUserAgreement.Name = "txtUserAgreement";
            this.txtUserAgreement.ReadOnly = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmVersionInfo
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.lblSystemName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblUserAgreement);
            this.Controls.Add(this.txtUserAgreement);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVersionInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmVersionInfo_Load);
            this.Controls.SetChildIndex(this.lblSystemName, 0);
            this.Controls.SetChildIndex(this.lblVersion, 0);
            this.Controls.SetChildIndex(this.lblUserAgreement, 0);
            this.Controls.SetChildIndex(this.txtUserAgreement, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSystemName;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblUserAgreement;
        private System.Windows.Forms.TextBox txtUserAgreement;
        private System.Windows.Forms.Button btnOK;
    }
}
