namespace VPNManagementTool
{
    partial class frmDomainProvisionalRegistComplete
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDomainProvisionalRegistComplete));
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblTokenExpireIntervalTitle = new System.Windows.Forms.Label();
            this.lblTokenExpireInterval = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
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
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmDomainProvisionalRegistComplete
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTokenExpireIntervalTitle);
            this.Controls.Add(this.lblTokenExpireInterval);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDomainProvisionalRegistComplete";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.lblTokenExpireIntervalTitle, 0);
            this.Controls.SetChildIndex(this.lblTokenExpireInterval, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblTokenExpireIntervalTitle;
        private System.Windows.Forms.Label lblTokenExpireInterval;
        private System.Windows.Forms.Button btnOK;
    }
}
