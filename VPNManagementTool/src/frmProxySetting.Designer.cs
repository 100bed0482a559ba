namespace VPNManagementTool
{
    partial class frmProxySetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProxySetting));
            this.grpProxySetting = new System.Windows.Forms.GroupBox();
            this.uctlTxtBoxPassword = new VPNManagementTool.UserControls.uctlBorderTextBox();
            this.uctlTxtBoxUser = new VPNManagementTool.UserControls.uctlBorderTextBox();
            this.uctlTxtBoxPortNo = new VPNManagementTool.UserControls.uctlBorderTextBox();
            this.uctlTxtBoxHostName = new VPNManagementTool.UserControls.uctlBorderTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblPasswordOption = new System.Windows.Forms.Label();
            this.lblUserOption = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblPortNo = new System.Windows.Forms.Label();
            this.lblHostName = new System.Windows.Forms.Label();
            this.rdoConnectProxy = new System.Windows.Forms.RadioButton();
            this.rdoConnectDirect = new System.Windows.Forms.RadioButton();
            this.grpProxySetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProxySetting
            // 
            this.grpProxySetting.Controls.Add(this.uctlTxtBoxPassword);
            this.grpProxySetting.Controls.Add(this.uctlTxtBoxUser);
            this.grpProxySetting.Controls.Add(this.uctlTxtBoxPortNo);
            this.grpProxySetting.Controls.Add(this.uctlTxtBoxHostName);
            this.grpProxySetting.Controls.Add(this.btnCancel);
            this.grpProxySetting.Controls.Add(this.btnOK);
            this.grpProxySetting.Controls.Add(this.lblPasswordOption);
            this.grpProxySetting.Controls.Add(this.lblUserOption);
            this.grpProxySetting.Controls.Add(this.lblPassword);
            this.grpProxySetting.Controls.Add(this.lblUser);
            this.grpProxySetting.Controls.Add(this.lblPortNo);
            this.grpProxySetting.Controls.Add(this.lblHostName);
            this.grpProxySetting.Controls.Add(this.rdoConnectProxy);
            this.grpProxySetting.Controls.Add(this.rdoConnectDirect);
            resources.ApplyResources(this.grpProxySetting, "grpProxySetting");
            this.grpProxySetting.Name = "grpProxySetting";
            this.grpProxySetting.TabStop = false;
            // 
            // uctlTxtBoxPassword
            // 
            this.uctlTxtBoxPassword.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.uctlTxtBoxPassword, "uctlTxtBoxPassword");
            this.uctlTxtBoxPassword.Name = "uctlTxtBoxPassword";
            // 
            // uctlTxtBoxUser
            // 
            this.uctlTxtBoxUser.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.uctlTxtBoxUser, "uctlTxtBoxUser");
            this.uctlTxtBoxUser.Name = "uctlTxtBoxUser";
            // 
            // uctlTxtBoxPortNo
            // 
            this.uctlTxtBoxPortNo.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.uctlTxtBoxPortNo, "uctlTxtBoxPortNo");
            this.uctlTxtBoxPortNo.Name = "uctlTxtBoxPortNo";
            // 
            // uctlTxtBoxHostName
            // 
            this.uctlTxtBoxHostName.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.uctlTxtBoxHostName, "uctlTxtBoxHostName");
            this.uctlTxtBoxHostName.Name = "uctlTxtBoxHostName";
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
            // lblPasswordOption
            // 
            resources.ApplyResources(this.lblPasswordOption, "lblPasswordOption");
            this.lblPasswordOption.Name = "lblPasswordOption";
            // 
            // lblUserOption
            // 
            resources.ApplyResources(this.lblUserOption, "lblUserOption");
            this.lblUserOption.Name = "lblUserOption";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            // 
            // lblPortNo
            // 
            resources.ApplyResources(this.lblPortNo, "lblPortNo");
            this.lblPortNo.Name = "lblPortNo";
            // 
            // lblHostName
            // 
            resources.ApplyResources(this.lblHostName, "lblHostName");
            this.lblHostName.Name = "lblHostName";
            // 
            // rdoConnectProxy
            // 
            resources.ApplyResources(this.rdoConnectProxy, "rdoConnectProxy");
            this.rdoConnectProxy.Name = "rdoConnectProxy";
            this.rdoConnectProxy.TabStop = true;
            this.rdoConnectProxy.UseVisualStyleBackColor = true;
            this.rdoConnectProxy.CheckedChanged += new System.EventHandler(this.rdoProxy_CheckedChanged);
            // 
            // rdoConnectDirect
            // 
            resources.ApplyResources(this.rdoConnectDirect, "rdoConnectDirect");
            this.rdoConnectDirect.Name = "rdoConnectDirect";
            this.rdoConnectDirect.TabStop = true;
            this.rdoConnectDirect.UseVisualStyleBackColor = true;
            this.rdoConnectDirect.CheckedChanged += new System.EventHandler(this.rdoInterNet_CheckedChanged);
            // 
            // frmProxySetting
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpProxySetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProxySetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmProxySetting_Load);
            this.Controls.SetChildIndex(this.grpProxySetting, 0);
            this.grpProxySetting.ResumeLayout(false);
            this.grpProxySetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpProxySetting;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblPortNo;
        private System.Windows.Forms.Label lblHostName;
        private System.Windows.Forms.RadioButton rdoConnectProxy;
        private System.Windows.Forms.RadioButton rdoConnectDirect;
        private System.Windows.Forms.Label lblPasswordOption;
        private System.Windows.Forms.Label lblUserOption;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private VPNManagementTool.UserControls.uctlBorderTextBox uctlTxtBoxHostName;
        private VPNManagementTool.UserControls.uctlBorderTextBox uctlTxtBoxPassword;
        private VPNManagementTool.UserControls.uctlBorderTextBox uctlTxtBoxUser;
        private VPNManagementTool.UserControls.uctlBorderTextBox uctlTxtBoxPortNo;
    }
}
