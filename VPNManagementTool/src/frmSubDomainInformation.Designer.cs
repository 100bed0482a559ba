namespace VPNManagementTool
{
    partial class frmSubDomainInformation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSubDomainInformation));
            this.lblAccessPointName = new System.Windows.Forms.Label();
            this.txtAccessPointName = new System.Windows.Forms.TextBox();
            this.lblVirtHubIpAddress = new System.Windows.Forms.Label();
            this.txtVirtHubIpAddress = new System.Windows.Forms.TextBox();
            this.lblSubnetMask = new System.Windows.Forms.Label();
            this.txtSubnetMask = new System.Windows.Forms.TextBox();
            this.lblDhcpStartIpAddress = new System.Windows.Forms.Label();
            this.txtDhcpStartIpAddress = new System.Windows.Forms.TextBox();
            this.lblDhcpCount = new System.Windows.Forms.Label();
            this.txtDhcpCount = new System.Windows.Forms.TextBox();
            this.lblTerminalCount = new System.Windows.Forms.Label();
            this.txtTerminalCount = new System.Windows.Forms.TextBox();
            this.lblTitleAvailableCount = new System.Windows.Forms.Label();
            this.lblAvailableCount = new System.Windows.Forms.Label();
            this.btnAddVpnTerm = new System.Windows.Forms.Button();
            this.btnDeleteVpnTerm = new System.Windows.Forms.Button();
            this.dgvVpnTerm = new System.Windows.Forms.DataGridView();
            this.colTermName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActiveId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIpAddressType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubnetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanSubnetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanAddress2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLanSubnetMask2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVpnTerm)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAccessPointName
            // 
            resources.ApplyResources(this.lblAccessPointName, "lblAccessPointName");
            this.lblAccessPointName.Name = "lblAccessPointName";
            // 
            // txtAccessPointName
            // 
            resources.ApplyResources(this.txtAccessPointName, "txtAccessPointName");
            this.txtAccessPointName.Name = "txtAccessPointName";
            // 
            // lblVirtHubIpAddress
            // 
            resources.ApplyResources(this.lblVirtHubIpAddress, "lblVirtHubIpAddress");
            this.lblVirtHubIpAddress.Name = "lblVirtHubIpAddress";
            // 
            // txtVirtHubIpAddress
            // 
            resources.ApplyResources(this.txtVirtHubIpAddress, "txtVirtHubIpAddress");
            this.txtVirtHubIpAddress.Name = "txtVirtHubIpAddress";
            // 
            // lblSubnetMask
            // 
            resources.ApplyResources(this.lblSubnetMask, "lblSubnetMask");
            this.lblSubnetMask.Name = "lblSubnetMask";
            // 
            // txtSubnetMask
            // 
            resources.ApplyResources(this.txtSubnetMask, "txtSubnetMask");
            this.txtSubnetMask.Name = "txtSubnetMask";
            // 
            // lblDhcpStartIpAddress
            // 
            resources.ApplyResources(this.lblDhcpStartIpAddress, "lblDhcpStartIpAddress");
            this.lblDhcpStartIpAddress.Name = "lblDhcpStartIpAddress";
            // 
            // txtDhcpStartIpAddress
            // 
            resources.ApplyResources(this.txtDhcpStartIpAddress, "txtDhcpStartIpAddress");
            this.txtDhcpStartIpAddress.Name = "txtDhcpStartIpAddress";
            // 
            // lblDhcpCount
            // 
            resources.ApplyResources(this.lblDhcpCount, "lblDhcpCount");
            this.lblDhcpCount.Name = "lblDhcpCount";
            // 
            // txtDhcpCount
            // 
            resources.ApplyResources(this.txtDhcpCount, "txtDhcpCount");
            this.txtDhcpCount.Name = "txtDhcpCount";
            // 
            // lblTerminalCount
            // 
            resources.ApplyResources(this.lblTerminalCount, "lblTerminalCount");
            this.lblTerminalCount.Name = "lblTerminalCount";
            // 
            // txtTerminalCount
            // 
            resources.ApplyResources(this.txtTerminalCount, "txtTerminalCount");
            this.txtTerminalCount.Name = "txtTerminalCount";
            this.txtTerminalCount.TextChanged += new System.EventHandler(this.txtTerminalCount_TextChanged);
            // 
            // lblTitleAvailableCount
            // 
            resources.ApplyResources(this.lblTitleAvailableCount, "lblTitleAvailableCount");
            this.lblTitleAvailableCount.Name = "lblTitleAvailableCount";
            // 
            // lblAvailableCount
            // 
            resources.ApplyResources(this.lblAvailableCount, "lblAvailableCount");
            this.lblAvailableCount.Name = "lblAvailableCount";
            // 
            // btnAddVpnTerm
            // 
            resources.ApplyResources(this.btnAddVpnTerm, "btnAddVpnTerm");
            this.btnAddVpnTerm.Name = "btnAddVpnTerm";
            this.btnAddVpnTerm.UseVisualStyleBackColor = true;
            this.btnAddVpnTerm.Click += new System.EventHandler(this.btnAddVpnTerm_Click);
            // 
            // btnDeleteVpnTerm
            // 
            resources.ApplyResources(this.btnDeleteVpnTerm, "btnDeleteVpnTerm");
            this.btnDeleteVpnTerm.Name = "btnDeleteVpnTerm";
            this.btnDeleteVpnTerm.UseVisualStyleBackColor = true;
            this.btnDeleteVpnTerm.Click += new System.EventHandler(this.btnDeleteVpnTerm_Click);
            // 
            // dgvVpnTerm
            // 
            this.dgvVpnTerm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTermName,
            this.colActiveId,
            this.colIpAddressType,
            this.colIpAddress,
            this.colSubnetMask,
            this.colLanAddress,
            this.colLanSubnetMask,
            this.colLanAddress2,
            this.colLanSubnetMask2});
            resources.ApplyResources(this.dgvVpnTerm, "dgvVpnTerm");
            this.dgvVpnTerm.Name = "dgvVpnTerm";
            this.dgvVpnTerm.AllowUserToAddRows = false;
            this.dgvVpnTerm.AllowUserToDeleteRows = false;
            this.dgvVpnTerm.AllowUserToResizeRows = false;
            this.dgvVpnTerm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVpnTerm.RowHeadersVisible = false;
            this.dgvVpnTerm.RowTemplate.Height = 21;
            // 
            // colTermName
            // 
            resources.ApplyResources(this.colTermName, "colTermName");
            this.colTermName.Name = "colTermName";
            // 
            // colActiveId
            // 
            resources.ApplyResources(this.colActiveId, "colActiveId");
            this.colActiveId.Name = "colActiveId";
            this.colActiveId.ReadOnly = true;
            // 
            // colIpAddressType
            // 
            resources.ApplyResources(this.colIpAddressType, "colIpAddressType");
            this.colIpAddressType.Name = "colIpAddressType";
            // 
            // colIpAddress
            // 
            resources.ApplyResources(this.colIpAddress, "colIpAddress");
            this.colIpAddress.Name = "colIpAddress";
            // 
            // colSubnetMask
            // 
            resources.ApplyResources(this.colSubnetMask, "colSubnetMask");
            this.colSubnetMask.Name = "colSubnetMask";
            // 
            // colLanAddress
            // 
            resources.ApplyResources(this.colLanAddress, "colLanAddress");
            this.colLanAddress.Name = "colLanAddress";
            // 
            // colLanSubnetMask
            // 
            resources.ApplyResources(this.colLanSubnetMask, "colLanSubnetMask");
            this.colLanSubnetMask.Name = "colLanSubnetMask";
            // 
            // colLanAddress2
            // 
            resources.ApplyResources(this.colLanAddress2, "colLanAddress2");
            this.colLanAddress2.Name = "colLanAddress2";
            // 
            // colLanSubnetMask2
            // 
            resources.ApplyResources(this.colLanSubnetMask2, "colLanSubnetMask2");
            this.colLanSubnetMask2.Name = "colLanSubnetMask2";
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
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSubDomainInformation
            // 
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAccessPointName);
            this.Controls.Add(this.txtAccessPointName);
            this.Controls.Add(this.lblVirtHubIpAddress);
            this.Controls.Add(this.txtVirtHubIpAddress);
            this.Controls.Add(this.lblSubnetMask);
            this.Controls.Add(this.txtSubnetMask);
            this.Controls.Add(this.lblDhcpStartIpAddress);
            this.Controls.Add(this.txtDhcpStartIpAddress);
            this.Controls.Add(this.lblDhcpCount);
            this.Controls.Add(this.txtDhcpCount);
            this.Controls.Add(this.lblTerminalCount);
            this.Controls.Add(this.txtTerminalCount);
            this.Controls.Add(this.lblTitleAvailableCount);
            this.Controls.Add(this.lblAvailableCount);
            this.Controls.Add(this.btnAddVpnTerm);
            this.Controls.Add(this.btnDeleteVpnTerm);
            this.Controls.Add(this.dgvVpnTerm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSubDomainInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmSubDomainInformation_Load);
            this.Controls.SetChildIndex(this.lblAccessPointName, 0);
            this.Controls.SetChildIndex(this.txtAccessPointName, 0);
            this.Controls.SetChildIndex(this.lblVirtHubIpAddress, 0);
            this.Controls.SetChildIndex(this.txtVirtHubIpAddress, 0);
            this.Controls.SetChildIndex(this.lblSubnetMask, 0);
            this.Controls.SetChildIndex(this.txtSubnetMask, 0);
            this.Controls.SetChildIndex(this.lblDhcpStartIpAddress, 0);
            this.Controls.SetChildIndex(this.txtDhcpStartIpAddress, 0);
            this.Controls.SetChildIndex(this.lblDhcpCount, 0);
            this.Controls.SetChildIndex(this.txtDhcpCount, 0);
            this.Controls.SetChildIndex(this.lblTerminalCount, 0);
            this.Controls.SetChildIndex(this.txtTerminalCount, 0);
            this.Controls.SetChildIndex(this.lblTitleAvailableCount, 0);
            this.Controls.SetChildIndex(this.lblAvailableCount, 0);
            this.Controls.SetChildIndex(this.btnAddVpnTerm, 0);
            this.Controls.SetChildIndex(this.btnDeleteVpnTerm, 0);
            this.Controls.SetChildIndex(this.dgvVpnTerm, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVpnTerm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAccessPointName;
        private System.Windows.Forms.TextBox txtAccessPointName;
        private System.Windows.Forms.Label lblVirtHubIpAddress;
        private System.Windows.Forms.TextBox txtVirtHubIpAddress;
        private System.Windows.Forms.Label lblSubnetMask;
        private System.Windows.Forms.TextBox txtSubnetMask;
        private System.Windows.Forms.Label lblDhcpStartIpAddress;
        private System.Windows.Forms.TextBox txtDhcpStartIpAddress;
        private System.Windows.Forms.Label lblDhcpCount;
        private System.Windows.Forms.TextBox txtDhcpCount;
        private System.Windows.Forms.Label lblTerminalCount;
        private System.Windows.Forms.TextBox txtTerminalCount;
        private System.Windows.Forms.Label lblTitleAvailableCount;
        private System.Windows.Forms.Label lblAvailableCount;
        private System.Windows.Forms.Button btnAddVpnTerm;
        private System.Windows.Forms.Button btnDeleteVpnTerm;
        private System.Windows.Forms.DataGridView dgvVpnTerm;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTermName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActiveId;
        private System.Windows.Forms.DataGridViewComboBoxColumn colIpAddressType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIpAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubnetMask;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanSubnetMask;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanAddress2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLanSubnetMask2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
