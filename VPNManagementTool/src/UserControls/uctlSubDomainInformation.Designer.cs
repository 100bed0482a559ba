namespace VPNManagementTool.UserControls
{
    partial class uctlSubDomainInformation
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctlSubDomainInformation));
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.lblTitleIPAddress = new System.Windows.Forms.Label();
            this.lblAccessPointName = new System.Windows.Forms.Label();
            this.lblTitleAccessPointName = new System.Windows.Forms.Label();
            this.lblSubnetMask = new System.Windows.Forms.Label();
            this.lblTitleSubnetMask = new System.Windows.Forms.Label();
            this.lblDHCPCount = new System.Windows.Forms.Label();
            this.lblTitleDHCPCount = new System.Windows.Forms.Label();
            this.btnResetRoute = new System.Windows.Forms.Button();
            this.dgvVpnTermInfo = new System.Windows.Forms.DataGridView();
            this.colTermName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActiveId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPaddressType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPaddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubnetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EnableFlag = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colLocalNetwork1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLocalSubnetMask1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLocalNetwork2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubnetMask2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTitleDHCPStartAddress = new System.Windows.Forms.Label();
            this.lblDHCPStartAddress = new System.Windows.Forms.Label();
            this.btnAllCheck = new System.Windows.Forms.Button();
            this.btnAllCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVpnTermInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIPAddress
            // 
            resources.ApplyResources(this.lblIPAddress, "lblIPAddress");
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.UseMnemonic = false;
            // 
            // lblTitleIPAddress
            // 
            resources.ApplyResources(this.lblTitleIPAddress, "lblTitleIPAddress");
            this.lblTitleIPAddress.Name = "lblTitleIPAddress";
            // 
            // lblAccessPointName
            // 
            resources.ApplyResources(this.lblAccessPointName, "lblAccessPointName");
            this.lblAccessPointName.Name = "lblAccessPointName";
            this.lblAccessPointName.UseMnemonic = false;
            // 
            // lblTitleAccessPointName
            // 
            resources.ApplyResources(this.lblTitleAccessPointName, "lblTitleAccessPointName");
            this.lblTitleAccessPointName.Name = "lblTitleAccessPointName";
            // 
            // lblSubnetMask
            // 
            resources.ApplyResources(this.lblSubnetMask, "lblSubnetMask");
            this.lblSubnetMask.Name = "lblSubnetMask";
            this.lblSubnetMask.UseMnemonic = false;
            // 
            // lblTitleSubnetMask
            // 
            resources.ApplyResources(this.lblTitleSubnetMask, "lblTitleSubnetMask");
            this.lblTitleSubnetMask.Name = "lblTitleSubnetMask";
            // 
            // lblDHCPCount
            // 
            resources.ApplyResources(this.lblDHCPCount, "lblDHCPCount");
            this.lblDHCPCount.Name = "lblDHCPCount";
            this.lblDHCPCount.UseMnemonic = false;
            // 
            // lblTitleDHCPCount
            // 
            resources.ApplyResources(this.lblTitleDHCPCount, "lblTitleDHCPCount");
            this.lblTitleDHCPCount.Name = "lblTitleDHCPCount";
            // 
            // btnResetRoute
            // 
            resources.ApplyResources(this.btnResetRoute, "btnResetRoute");
            this.btnResetRoute.Name = "btnResetRoute";
            this.btnResetRoute.UseVisualStyleBackColor = true;
            this.btnResetRoute.Click += new System.EventHandler(this.btnResetRoute_Click);
            // 
            // dgvVpnTermInfo
            // 
            this.dgvVpnTermInfo.AllowUserToAddRows = false;
            this.dgvVpnTermInfo.AllowUserToDeleteRows = false;
            this.dgvVpnTermInfo.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvVpnTermInfo, "dgvVpnTermInfo");
            this.dgvVpnTermInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVpnTermInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTermName,
            this.colActiveId,
            this.colIPaddressType,
            this.colIPaddress,
            this.colSubnetMask,
            this.EnableFlag,
            this.colLocalNetwork1,
            this.colLocalSubnetMask1,
            this.colLocalNetwork2,
            this.colSubnetMask2});
            this.dgvVpnTermInfo.Name = "dgvVpnTermInfo";
            this.dgvVpnTermInfo.RowHeadersVisible = false;
            this.dgvVpnTermInfo.RowTemplate.Height = 21;
            this.dgvVpnTermInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvVpnTermInfo.TabStop = false;
            this.dgvVpnTermInfo.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVpnTermInfo_CellContentClick);
            this.dgvVpnTermInfo.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVpnTermInfo_CellValueChanged);
            // 
            // colTermName
            // 
            resources.ApplyResources(this.colTermName, "colTermName");
            this.colTermName.Name = "colTermName";
            this.colTermName.ReadOnly = true;
            // 
            // colActiveId
            // 
            resources.ApplyResources(this.colActiveId, "colActiveId");
            this.colActiveId.Name = "colActiveId";
            this.colActiveId.ReadOnly = true;
            // 
            // colIPaddressType
            // 
            resources.ApplyResources(this.colIPaddressType, "colIPaddressType");
            this.colIPaddressType.Name = "colIPaddressType";
            this.colIPaddressType.ReadOnly = true;
            // 
            // colIPaddress
            // 
            resources.ApplyResources(this.colIPaddress, "colIPaddress");
            this.colIPaddress.Name = "colIPaddress";
            this.colIPaddress.ReadOnly = true;
            // 
            // colSubnetMask
            // 
            resources.ApplyResources(this.colSubnetMask, "colSubnetMask");
            this.colSubnetMask.Name = "colSubnetMask";
            this.colSubnetMask.ReadOnly = true;
            // 
            // EnableFlag
            // 
            resources.ApplyResources(this.EnableFlag, "EnableFlag");
            this.EnableFlag.Name = "EnableFlag";
            this.EnableFlag.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EnableFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colLocalNetwork1
            // 
            resources.ApplyResources(this.colLocalNetwork1, "colLocalNetwork1");
            this.colLocalNetwork1.Name = "colLocalNetwork1";
            this.colLocalNetwork1.ReadOnly = true;
            // 
            // colLocalSubnetMask1
            // 
            resources.ApplyResources(this.colLocalSubnetMask1, "colLocalSubnetMask1");
            this.colLocalSubnetMask1.Name = "colLocalSubnetMask1";
            this.colLocalSubnetMask1.ReadOnly = true;
            // 
            // colLocalNetwork2
            // 
            resources.ApplyResources(this.colLocalNetwork2, "colLocalNetwork2");
            this.colLocalNetwork2.Name = "colLocalNetwork2";
            this.colLocalNetwork2.ReadOnly = true;
            // 
            // colSubnetMask2
            // 
            resources.ApplyResources(this.colSubnetMask2, "colSubnetMask2");
            this.colSubnetMask2.Name = "colSubnetMask2";
            this.colSubnetMask2.ReadOnly = true;
            // 
            // lblTitleDHCPStartAddress
            // 
            resources.ApplyResources(this.lblTitleDHCPStartAddress, "lblTitleDHCPStartAddress");
            this.lblTitleDHCPStartAddress.Name = "lblTitleDHCPStartAddress";
            // 
            // lblDHCPStartAddress
            // 
            resources.ApplyResources(this.lblDHCPStartAddress, "lblDHCPStartAddress");
            this.lblDHCPStartAddress.Name = "lblDHCPStartAddress";
            this.lblDHCPStartAddress.UseMnemonic = false;
            // 
            // btnAllCheck
            // 
            resources.ApplyResources(this.btnAllCheck, "btnAllCheck");
            this.btnAllCheck.Name = "btnAllCheck";
            this.btnAllCheck.UseVisualStyleBackColor = true;
            this.btnAllCheck.Click += new System.EventHandler(this.btnAllCheck_Click);
            // 
            // btnAllCancel
            // 
            resources.ApplyResources(this.btnAllCancel, "btnAllCancel");
            this.btnAllCancel.Name = "btnAllCancel";
            this.btnAllCancel.UseVisualStyleBackColor = true;
            this.btnAllCancel.Click += new System.EventHandler(this.btnAllCancel_Click);
            // 
            // uctlSubDomainInformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnAllCancel);
            this.Controls.Add(this.btnAllCheck);
            this.Controls.Add(this.lblDHCPStartAddress);
            this.Controls.Add(this.lblTitleDHCPStartAddress);
            this.Controls.Add(this.dgvVpnTermInfo);
            this.Controls.Add(this.btnResetRoute);
            this.Controls.Add(this.lblDHCPCount);
            this.Controls.Add(this.lblTitleDHCPCount);
            this.Controls.Add(this.lblSubnetMask);
            this.Controls.Add(this.lblTitleSubnetMask);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.lblTitleIPAddress);
            this.Controls.Add(this.lblAccessPointName);
            this.Controls.Add(this.lblTitleAccessPointName);
            this.Name = "uctlSubDomainInformation";
            ((System.ComponentModel.ISupportInitialize)(this.dgvVpnTermInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.Label lblTitleIPAddress;
        private System.Windows.Forms.Label lblAccessPointName;
        private System.Windows.Forms.Label lblTitleAccessPointName;
        private System.Windows.Forms.Label lblSubnetMask;
        private System.Windows.Forms.Label lblTitleSubnetMask;
        private System.Windows.Forms.Label lblDHCPCount;
        private System.Windows.Forms.Label lblTitleDHCPCount;
        private System.Windows.Forms.Button btnResetRoute;
        private System.Windows.Forms.DataGridView dgvVpnTermInfo;
        private System.Windows.Forms.Label lblTitleDHCPStartAddress;
        private System.Windows.Forms.Label lblDHCPStartAddress;
        private System.Windows.Forms.Button btnAllCheck;
        private System.Windows.Forms.Button btnAllCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTermName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActiveId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIPaddressType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIPaddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubnetMask;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnableFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLocalNetwork1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLocalSubnetMask1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLocalNetwork2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubnetMask2;
    }
}
