namespace VPNManagementTool
{
    partial class frmLogin
    {
        /// <summary>
        ///Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the resources being used.
        /// </summary>
        /// <param name="disposing">If the managed resource should be released, it is true.</param>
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
        /// Method for supporting the designer - Do not change
        /// the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnNewDomain = new System.Windows.Forms.Button();
            this.btnOption = new System.Windows.Forms.Button();
            this.lblOption = new System.Windows.Forms.Label();
            this.chkMemory = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.ctmsOption = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miProxySettings = new System.Windows.Forms.ToolStripMenuItem();
            this.miOptionSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.grpLogin.SuspendLayout();
            this.ctmsOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.btnCancel);
            this.grpLogin.Controls.Add(this.btnOK);
            this.grpLogin.Controls.Add(this.btnNewDomain);
            this.grpLogin.Controls.Add(this.btnOption);
            this.grpLogin.Controls.Add(this.lblOption);
            this.grpLogin.Controls.Add(this.chkMemory);
            this.grpLogin.Controls.Add(this.txtPassword);
            this.grpLogin.Controls.Add(this.txtUserID);
            this.grpLogin.Controls.Add(this.txtDomainName);
            this.grpLogin.Controls.Add(this.lblPassword);
            this.grpLogin.Controls.Add(this.lblUserID);
            this.grpLogin.Controls.Add(this.lblDomainName);
            resources.ApplyResources(this.grpLogin, "grpLogin");
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnNewDomain
            // 
            resources.ApplyResources(this.btnNewDomain, "btnNewDomain");
            this.btnNewDomain.Name = "btnNewDomain";
            this.btnNewDomain.UseVisualStyleBackColor = true;
            this.btnNewDomain.Click += new System.EventHandler(this.btnNewDomain_Click);
            // 
            // btnOption
            // 
            resources.ApplyResources(this.btnOption, "btnOption");
            this.btnOption.Name = "btnOption";
            this.btnOption.UseVisualStyleBackColor = true;
            this.btnOption.Click += new System.EventHandler(this.btnOption_Click);
            // 
            // lblOption
            // 
            resources.ApplyResources(this.lblOption, "lblOption");
            this.lblOption.Name = "lblOption";
            // 
            // chkMemory
            // 
            resources.ApplyResources(this.chkMemory, "chkMemory");
            this.chkMemory.Name = "chkMemory";
            this.chkMemory.UseVisualStyleBackColor = true;
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // txtUserID
            // 
            resources.ApplyResources(this.txtUserID, "txtUserID");
            this.txtUserID.Name = "txtUserID";
            // 
            // txtDomainName
            // 
            resources.ApplyResources(this.txtDomainName, "txtDomainName");
            this.txtDomainName.Name = "txtDomainName";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblUserID
            // 
            resources.ApplyResources(this.lblUserID, "lblUserID");
            this.lblUserID.Name = "lblUserID";
            // 
            // lblDomainName
            // 
            resources.ApplyResources(this.lblDomainName, "lblDomainName");
            this.lblDomainName.Name = "lblDomainName";
            // 
            // ctmsOption
            // 
            this.ctmsOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProxySettings,
            this.miOptionSettings});
            this.ctmsOption.Name = "ctmsOption";
            resources.ApplyResources(this.ctmsOption, "ctmsOption");
            // 
            // miProxySettings
            // 
            this.miProxySettings.Image = global::VPNManagementTool.Properties.Resources.IconLocalMenuSystemSetting_32x32;
            this.miProxySettings.Name = "miProxySettings";
            resources.ApplyResources(this.miProxySettings, "miProxySettings");
            this.miProxySettings.Click += new System.EventHandler(this.miProxySetting_Click);
            // 
            // miOptionSettings
            // 
            this.miOptionSettings.Image = global::VPNManagementTool.Properties.Resources.IconLogSetting32x32;
            this.miOptionSettings.Name = "miOptionSettings";
            resources.ApplyResources(this.miOptionSettings, "miOptionSettings");
            this.miOptionSettings.Click += new System.EventHandler(this.miOptionSetting_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLogin_FormClosed);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.Controls.SetChildIndex(this.grpLogin, 0);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.ctmsOption.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpLogin;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.TextBox txtDomainName;
        private System.Windows.Forms.CheckBox chkMemory;
        private System.Windows.Forms.Button btnOption;
        private System.Windows.Forms.Label lblOption;
        private System.Windows.Forms.ContextMenuStrip ctmsOption;
        private System.Windows.Forms.ToolStripMenuItem miProxySettings;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnNewDomain;
        private System.Windows.Forms.ToolStripMenuItem miOptionSettings;
    }
}
