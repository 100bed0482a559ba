namespace VPNManagementTool
{
    partial class frmUserAccessCfg
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAccessCfg));
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblAccessTarget = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.dGdUserAccessCfg = new System.Windows.Forms.DataGridView();
            this.lblAccessSetting = new System.Windows.Forms.Label();
            this.chbAccessCfg = new System.Windows.Forms.CheckBox();
            this.Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.VtermData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dGdUserAccessCfg)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // lblAccessTarget
            // 
            resources.ApplyResources(this.lblAccessTarget, "lblAccessTarget");
            this.lblAccessTarget.Name = "lblAccessTarget";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dGdUserAccessCfg
            // 
            resources.ApplyResources(this.dGdUserAccessCfg, "dGdUserAccessCfg");
            this.dGdUserAccessCfg.AllowUserToAddRows = false;
            this.dGdUserAccessCfg.AllowUserToDeleteRows = false;
            this.dGdUserAccessCfg.AllowUserToResizeRows = false;
            this.dGdUserAccessCfg.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dGdUserAccessCfg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGdUserAccessCfg.ColumnHeadersVisible = false;
            this.dGdUserAccessCfg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Enabled,
            this.VtermData});
            this.dGdUserAccessCfg.Name = "dGdUserAccessCfg";
            this.dGdUserAccessCfg.RowHeadersVisible = false;
            this.dGdUserAccessCfg.RowTemplate.Height = 21;
            this.dGdUserAccessCfg.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGdUserAccessCfg_CellValueChanged);
            this.dGdUserAccessCfg.CurrentCellDirtyStateChanged += new System.EventHandler(this.dGdUserAccessCfg_CurrentCellDirtyStateChanged);
            this.dGdUserAccessCfg.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dGdUserAccessCfg_RowPostPaint);
            // 
            // lblAccessSetting
            // 
            resources.ApplyResources(this.lblAccessSetting, "lblAccessSetting");
            this.lblAccessSetting.Name = "lblAccessSetting";
            // 
            // chbAccessCfg
            // 
            resources.ApplyResources(this.chbAccessCfg, "chbAccessCfg");
            this.chbAccessCfg.Name = "chbAccessCfg";
            this.chbAccessCfg.UseVisualStyleBackColor = true;
            this.chbAccessCfg.CheckedChanged += new System.EventHandler(this.chbAccessCfg_CheckedChanged);
            // 
            // Enabled
            // 
            resources.ApplyResources(this.Enabled, "Enabled");
            this.Enabled.Name = "Enabled";
            this.Enabled.TrueValue = "1";
            // 
            // VtermData
            // 
            this.VtermData.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.VtermData, "VtermData");
            this.VtermData.Name = "VtermData";
            this.VtermData.ReadOnly = true;
            // 
            // frmUserAccessCfg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chbAccessCfg);
            this.Controls.Add(this.lblAccessSetting);
            this.Controls.Add(this.dGdUserAccessCfg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblAccessTarget);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserAccessCfg";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUserAccessCfg_FormClosing);
            this.Load += new System.EventHandler(this.frmUserAccessCfg_Load);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.txtUserName, 0);
            this.Controls.SetChildIndex(this.lblAccessTarget, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.dGdUserAccessCfg, 0);
            this.Controls.SetChildIndex(this.lblAccessSetting, 0);
            this.Controls.SetChildIndex(this.chbAccessCfg, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dGdUserAccessCfg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblAccessTarget;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.DataGridView dGdUserAccessCfg;
        private System.Windows.Forms.Label lblAccessSetting;
        private System.Windows.Forms.CheckBox chbAccessCfg;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AccessEnabled;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn VtermData;
    }
}
