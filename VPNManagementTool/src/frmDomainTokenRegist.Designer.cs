namespace VPNManagementTool
{
    partial class frmDomainTokenRegist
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDomainTokenRegist));
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblDomainNameTitle = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.lblTokenExpireIntervalTitle = new System.Windows.Forms.Label();
            this.lblTokenExpireInterval = new System.Windows.Forms.Label();
            this.lblToken = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // lblDomainNameTitle
            // 
            resources.ApplyResources(this.lblDomainNameTitle, "lblDomainNameTitle");
            this.lblDomainNameTitle.Name = "lblDomainNameTitle";
            // 
            // lblDomainName
            // 
            resources.ApplyResources(this.lblDomainName, "lblDomainName");
            this.lblDomainName.Name = "lblDomainName";
            // 
            // lblTokenExpireIntervalTitle
            // 
            resources.ApplyResources(this.lblTokenExpireIntervalTitle, "lblTokenExpireIntervalTitle");
            this.lblTokenExpireIntervalTitle.Name = "lblTokenExpireIntervalTitle";
            // 
            // lblTokenExpireInterval
            // 
            resources.ApplyResources(this.lblTokenExpireInterval, "lblTokenExpireInterval");
            this.lblTokenExpireInterval.Name = "lblTokenExpireInterval";
            // 
            // lblToken
            // 
            resources.ApplyResources(this.lblToken, "lblToken");
            this.lblToken.Name = "lblToken";
            // 
            // txtToken
            // 
            resources.ApplyResources(this.txtToken, "txtToken");
            this.txtToken.Name = "txtToken";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDomainTokenRegist
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblDomainNameTitle);
            this.Controls.Add(this.lblDomainName);
            this.Controls.Add(this.lblTokenExpireIntervalTitle);
            this.Controls.Add(this.lblTokenExpireInterval);
            this.Controls.Add(this.lblToken);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDomainTokenRegist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDomainTokenRegist_Load);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.lblDomainNameTitle, 0);
            this.Controls.SetChildIndex(this.lblDomainName, 0);
            this.Controls.SetChildIndex(this.lblTokenExpireIntervalTitle, 0);
            this.Controls.SetChildIndex(this.lblTokenExpireInterval, 0);
            this.Controls.SetChildIndex(this.lblToken, 0);
            this.Controls.SetChildIndex(this.txtToken, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblDomainNameTitle;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.Label lblTokenExpireIntervalTitle;
        private System.Windows.Forms.Label lblTokenExpireInterval;
        private System.Windows.Forms.Label lblToken;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
