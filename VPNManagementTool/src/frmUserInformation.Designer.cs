namespace VPNManagementTool
{
    partial class frmUserInformation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserInformation));
            this.grpUserInformation = new System.Windows.Forms.GroupBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblBelongsName = new System.Windows.Forms.Label();
            this.txtBelongsName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblPermType = new System.Windows.Forms.Label();
            this.cmbPermType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpUserInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUserInformation
            // 
            this.grpUserInformation.Controls.Add(this.lblUserID);
            this.grpUserInformation.Controls.Add(this.txtUserID);
            this.grpUserInformation.Controls.Add(this.lblFirstName);
            this.grpUserInformation.Controls.Add(this.txtFirstName);
            this.grpUserInformation.Controls.Add(this.lblLastName);
            this.grpUserInformation.Controls.Add(this.txtLastName);
            this.grpUserInformation.Controls.Add(this.lblBelongsName);
            this.grpUserInformation.Controls.Add(this.txtBelongsName);
            this.grpUserInformation.Controls.Add(this.lblEmail);
            this.grpUserInformation.Controls.Add(this.txtEmail);
            this.grpUserInformation.Controls.Add(this.lblPermType);
            this.grpUserInformation.Controls.Add(this.cmbPermType);
            this.grpUserInformation.Controls.Add(this.btnOK);
            this.grpUserInformation.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.grpUserInformation, "grpUserInformation");
            this.grpUserInformation.Name = "grpUserInformation";
            this.grpUserInformation.TabStop = false;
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
            // frmUserInformation
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpUserInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmUserInformation_Load);
            this.Controls.SetChildIndex(this.grpUserInformation, 0);
            this.grpUserInformation.ResumeLayout(false);
            this.grpUserInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpUserInformation;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblBelongsName;
        private System.Windows.Forms.TextBox txtBelongsName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblPermType;
        private System.Windows.Forms.ComboBox cmbPermType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
