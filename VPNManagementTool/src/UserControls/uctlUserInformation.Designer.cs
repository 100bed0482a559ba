namespace VPNManagementTool.UserControls
{
    partial class uctlUserInformation
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblFullName;
        private System.Windows.Forms.Label lblTitleFullName;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.Label lblTitleUserID;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblTitleEMail;
        private System.Windows.Forms.Label lblDepartmentName;
        private System.Windows.Forms.Label lblTitleDepartmentName;
        private System.Windows.Forms.Label lblPermType;
        private System.Windows.Forms.Label lblTitlePermType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctlUserInformation));
            this.lblFullName = new System.Windows.Forms.Label();
            this.lblTitleFullName = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.lblTitleUserID = new System.Windows.Forms.Label();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblTitleEMail = new System.Windows.Forms.Label();
            this.lblDepartmentName = new System.Windows.Forms.Label();
            this.lblTitleDepartmentName = new System.Windows.Forms.Label();
            this.lblPermType = new System.Windows.Forms.Label();
            this.lblTitlePermType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFullName
            // 
            resources.ApplyResources(this.lblFullName, "lblFullName");
            this.lblFullName.Name = "lblFullName";
            this.lblFullName.UseMnemonic = false;
            // 
            // lblTitleFullName
            // 
            resources.ApplyResources(this.lblTitleFullName, "lblTitleFullName");
            this.lblTitleFullName.Name = "lblTitleFullName";
            // 
            // lblUserID
            // 
            resources.ApplyResources(this.lblUserID, "lblUserID");
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.UseMnemonic = false;
            // 
            // lblTitleUserID
            // 
            resources.ApplyResources(this.lblTitleUserID, "lblTitleUserID");
            this.lblTitleUserID.Name = "lblTitleUserID";
            // 
            // lblEMail
            // 
            resources.ApplyResources(this.lblEMail, "lblEMail");
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.UseMnemonic = false;
            // 
            // lblTitleEMail
            // 
            resources.ApplyResources(this.lblTitleEMail, "lblTitleEMail");
            this.lblTitleEMail.Name = "lblTitleEMail";
            // 
            // lblDepartmentName
            // 
            resources.ApplyResources(this.lblDepartmentName, "lblDepartmentName");
            this.lblDepartmentName.Name = "lblDepartmentName";
            this.lblDepartmentName.UseMnemonic = false;
            // 
            // lblTitleDepartmentName
            // 
            resources.ApplyResources(this.lblTitleDepartmentName, "lblTitleDepartmentName");
            this.lblTitleDepartmentName.Name = "lblTitleDepartmentName";
            // 
            // lblPermType
            // 
            resources.ApplyResources(this.lblPermType, "lblPermType");
            this.lblPermType.Name = "lblPermType";
            this.lblPermType.UseMnemonic = false;
            // 
            // lblTitlePermType
            // 
            resources.ApplyResources(this.lblTitlePermType, "lblTitlePermType");
            this.lblTitlePermType.Name = "lblTitlePermType";
            // 
            // uctlUserInformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblPermType);
            this.Controls.Add(this.lblTitlePermType);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.lblTitleEMail);
            this.Controls.Add(this.lblDepartmentName);
            this.Controls.Add(this.lblTitleDepartmentName);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.lblTitleUserID);
            this.Controls.Add(this.lblFullName);
            this.Controls.Add(this.lblTitleFullName);
            this.Name = "uctlUserInformation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
