namespace VPNManagementTool
{
    partial class frmGroupRegist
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGroupRegist));
            this.grpGroupRegist = new System.Windows.Forms.GroupBox();
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.lblParentGroup = new System.Windows.Forms.Label();
            this.lstParentGroup = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpGroupRegist.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpGroupRegist
            // 
            this.grpGroupRegist.Controls.Add(this.lblGroupName);
            this.grpGroupRegist.Controls.Add(this.txtGroupName);
            this.grpGroupRegist.Controls.Add(this.lblParentGroup);
            this.grpGroupRegist.Controls.Add(this.lstParentGroup);
            this.grpGroupRegist.Controls.Add(this.btnOK);
            this.grpGroupRegist.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.grpGroupRegist, "grpGroupRegist");
            this.grpGroupRegist.Name = "grpGroupRegist";
            this.grpGroupRegist.TabStop = false;
            // 
            // lblGroupName
            // 
            resources.ApplyResources(this.lblGroupName, "lblGroupName");
            this.lblGroupName.Name = "lblGroupName";
            // 
            // txtGroupName
            // 
            this.txtGroupName.MaxLength = 30;
            resources.ApplyResources(this.txtGroupName, "txtGroupName");
            this.txtGroupName.Name = "txtGroupName";
            // 
            // lblParentGroup
            // 
            resources.ApplyResources(this.lblParentGroup, "lblParentGroup");
            this.lblParentGroup.Name = "lblParentGroup";
            // 
            // lstParentGroup
            // 
            this.lstParentGroup.FormattingEnabled = true;
            resources.ApplyResources(this.lstParentGroup, "lstParentGroup");
            this.lstParentGroup.Name = "lstParentGroup";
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
            // frmGroupRegist
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpGroupRegist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupRegist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmGroupRegist_Load);
            this.Controls.SetChildIndex(this.grpGroupRegist, 0);
            this.grpGroupRegist.ResumeLayout(false);
            this.grpGroupRegist.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpGroupRegist;
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Label lblParentGroup;
        private System.Windows.Forms.ListBox lstParentGroup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
