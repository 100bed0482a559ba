namespace VPNManagementTool
{
    partial class frmUserRegist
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserRegist));
            this.grpUserRegist = new System.Windows.Forms.GroupBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword2 = new System.Windows.Forms.Label();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblBelongsName = new System.Windows.Forms.Label();
            this.txtBelongsName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmail2 = new System.Windows.Forms.Label();
            this.txtEmail2 = new System.Windows.Forms.TextBox();
            this.lblPermType = new System.Windows.Forms.Label();
            this.cmbPermType = new System.Windows.Forms.ComboBox();
            this.btnAccessCfg = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpUserRegist.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUserRegist
            // 
            this.grpUserRegist.Controls.Add(this.lblUserID);
            this.grpUserRegist.Controls.Add(this.txtUserID);
            this.grpUserRegist.Controls.Add(this.lblPassword);
            this.grpUserRegist.Controls.Add(this.txtPassword);
            this.grpUserRegist.Controls.Add(this.lblPassword2);
            this.grpUserRegist.Controls.Add(this.txtPassword2);
            this.grpUserRegist.Controls.Add(this.lblFirstName);
            this.grpUserRegist.Controls.Add(this.txtFirstName);
            this.grpUserRegist.Controls.Add(this.lblLastName);
            this.grpUserRegist.Controls.Add(this.txtLastName);
            this.grpUserRegist.Controls.Add(this.lblBelongsName);
            this.grpUserRegist.Controls.Add(this.txtBelongsName);
            this.grpUserRegist.Controls.Add(this.lblEmail);
            this.grpUserRegist.Controls.Add(this.txtEmail);
            this.grpUserRegist.Controls.Add(this.lblEmail2);
            this.grpUserRegist.Controls.Add(this.txtEmail2);
            this.grpUserRegist.Controls.Add(this.lblPermType);
            this.grpUserRegist.Controls.Add(this.cmbPermType);
            this.grpUserRegist.Controls.Add(this.btnAccessCfg);
            this.grpUserRegist.Controls.Add(this.btnOK);
            this.grpUserRegist.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.grpUserRegist, "grpUserRegist");
            this.grpUserRegist.Name = "grpUserRegist";
            this.grpUserRegist.TabStop = false;
            // 
            // lblUserID
            // 
            resources.ApplyResources(this.lblUserID, "lblUserID");
            this.lblUserID.Name = "lblUserID";
            // 
            // txtUserID
            // 
            this.txtUserID.MaxLength = 32;
            resources.ApplyResources(this.txtUserID, "txtUserID");
            this.txtUserID.Name = "txtUserID";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            this.txtPassword.MaxLength = 32;
            this.txtPassword.PasswordChar = '*';
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // lblPassword2
            // 
            resources.ApplyResources(this.lblPassword2, "lblPassword2");
            this.lblPassword2.Name = "lblPassword2";
            // 
            // txtPassword2
            // 
            this.txtPassword2.MaxLength = 32;
            this.txtPassword2.PasswordChar = '*';
            resources.ApplyResources(this.txtPassword2, "txtPassword2");
            this.txtPassword2.Name = "txtPassword2";
            // 
            // lblFirstName
            // 
            resources.ApplyResources(this.lblFirstName, "lblFirstName");
            this.lblFirstName.Name = "lblFirstName";
            // 
            // txtFirstName
            // 
            this.txtFirstName.MaxLength = 15;
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            // 
            // lblLastName
            // 
            resources.ApplyResources(this.lblLastName, "lblLastName");
            this.lblLastName.Name = "lblLastName";
            // 
            // txtLastName
            // 
            this.txtLastName.MaxLength = 14;
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            // 
            // lblBelongsName
            // 
            resources.ApplyResources(this.lblBelongsName, "lblBelongsName");
            this.lblBelongsName.Name = "lblBelongsName";
            // 
            // txtBelongsName
            // 
            this.txtBelongsName.MaxLength = 30;
            resources.ApplyResources(this.txtBelongsName, "txtBelongsName");
            this.txtBelongsName.Name = "txtBelongsName";
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            // 
            // txtEmail
            // 
            this.txtEmail.MaxLength = 200;
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // 
            // lblEmail2
            // 
            resources.ApplyResources(this.lblEmail2, "lblEmail2");
            this.lblEmail2.Name = "lblEmail2";
            // 
            // txtEmail2
            // 
            this.txtEmail2.MaxLength = 200;
            resources.ApplyResources(this.txtEmail2, "txtEmail2");
            this.txtEmail2.Name = "txtEmail2";
            // 
            // lblPermType
            // 
            resources.ApplyResources(this.lblPermType, "lblPermType");
            this.lblPermType.Name = "lblPermType";
            // 
            // cmbPermType
            // 
            this.cmbPermType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPermType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbPermType, "cmbPermType");
            this.cmbPermType.Name = "cmbPermType";
            // 
            // btnAccessCfg
            // 
            resources.ApplyResources(this.btnAccessCfg, "btnAccessCfg");
            this.btnAccessCfg.Name = "btnAccessCfg";
            this.btnAccessCfg.UseVisualStyleBackColor = true;
            this.btnAccessCfg.Click += new System.EventHandler(this.btnAccessCfg_Click);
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
            // frmUserRegist
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpUserRegist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserRegist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmUserRegist_Load);
            this.Controls.SetChildIndex(this.grpUserRegist, 0);
            this.grpUserRegist.ResumeLayout(false);
            this.grpUserRegist.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpUserRegist;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword2;
        private System.Windows.Forms.TextBox txtPassword2;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblBelongsName;
        private System.Windows.Forms.TextBox txtBelongsName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblEmail2;
        private System.Windows.Forms.TextBox txtEmail2;
        private System.Windows.Forms.Label lblPermType;
        private System.Windows.Forms.ComboBox cmbPermType;
        private System.Windows.Forms.Button btnAccessCfg;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
