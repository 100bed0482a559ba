namespace VPNManagementTool
{
    partial class frmOptionSetting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptionSetting));
            this.lblAuthenticationServer = new System.Windows.Forms.Label();
            this.txtAuthenticationServer = new System.Windows.Forms.TextBox();
            this.lblVpnTermStateUpdateInterval = new System.Windows.Forms.Label();
            this.cmbVpnTermStateUpdateInterval = new System.Windows.Forms.ComboBox();
            this.chkIsMinimized = new System.Windows.Forms.CheckBox();
            this.chkIsLogout = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAuthenticationServer
            // 
            resources.ApplyResources(this.lblAuthenticationServer, "lblAuthenticationServer");
            this.lblAuthenticationServer.Name = "lblAuthenticationServer";
            // 
            // txtAuthenticationServer
            // 
            resources.ApplyResources(this.txtAuthenticationServer, "txtAuthenticationServer");
            this.txtAuthenticationServer.Name = "txtAuthenticationServer";
            // 
            // lblVpnTermStateUpdateInterval
            // 
            resources.ApplyResources(this.lblVpnTermStateUpdateInterval, "lblVpnTermStateUpdateInterval");
            this.lblVpnTermStateUpdateInterval.Name = "lblVpnTermStateUpdateInterval";
            // 
            // cmbVpnTermStateUpdateInterval
            // 
            resources.ApplyResources(this.cmbVpnTermStateUpdateInterval, "cmbVpnTermStateUpdateInterval");
            this.cmbVpnTermStateUpdateInterval.Name = "cmbVpnTermStateUpdateInterval";
            this.cmbVpnTermStateUpdateInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVpnTermStateUpdateInterval.FormattingEnabled = true;
            // 
            // chkIsMinimized
            // 
            resources.ApplyResources(this.chkIsMinimized, "chkIsMinimized");
            this.chkIsMinimized.Name = "chkIsMinimized";
            this.chkIsMinimized.UseVisualStyleBackColor = true;
            // 
            // chkIsLogout
            // 
            resources.ApplyResources(this.chkIsLogout, "chkIsLogout");
            this.chkIsLogout.Name = "chkIsLogout";
            this.chkIsLogout.UseVisualStyleBackColor = true;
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
            // frmOptionSetting
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblAuthenticationServer);
            this.Controls.Add(this.txtAuthenticationServer);
            this.Controls.Add(this.lblVpnTermStateUpdateInterval);
            this.Controls.Add(this.cmbVpnTermStateUpdateInterval);
            this.Controls.Add(this.chkIsMinimized);
            this.Controls.Add(this.chkIsLogout);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptionSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmOptionSetting_Load);
            this.Controls.SetChildIndex(this.lblAuthenticationServer, 0);
            this.Controls.SetChildIndex(this.txtAuthenticationServer, 0);
            this.Controls.SetChildIndex(this.lblVpnTermStateUpdateInterval, 0);
            this.Controls.SetChildIndex(this.cmbVpnTermStateUpdateInterval, 0);
            this.Controls.SetChildIndex(this.chkIsMinimized, 0);
            this.Controls.SetChildIndex(this.chkIsLogout, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblAuthenticationServer;
        private System.Windows.Forms.TextBox txtAuthenticationServer;
        private System.Windows.Forms.Label lblVpnTermStateUpdateInterval;
        private System.Windows.Forms.ComboBox cmbVpnTermStateUpdateInterval;
        private System.Windows.Forms.CheckBox chkIsMinimized;
        private System.Windows.Forms.CheckBox chkIsLogout;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
