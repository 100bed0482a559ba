namespace VPNManagementTool
{
    partial class frmLogInformation
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogInformation));
            this.dtpLogDate = new System.Windows.Forms.DateTimePicker();
            this.lblLogDate = new System.Windows.Forms.Label();
            this.cmbLogKind = new System.Windows.Forms.ComboBox();
            this.lblLogOperation = new System.Windows.Forms.Label();
            this.cmbLogOperation = new System.Windows.Forms.ComboBox();
            this.dgvLogManage = new System.Windows.Forms.DataGridView();
            this.LogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Operation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OperationUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AccessPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VPNTerminal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblLogKind = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlManage = new System.Windows.Forms.Panel();
            this.cmbOpeUserName = new System.Windows.Forms.ComboBox();
            this.lblOpeUserName = new System.Windows.Forms.Label();
            this.pnlVpnConn = new System.Windows.Forms.Panel();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblUserType = new System.Windows.Forms.Label();
            this.cmbVPNUserType = new System.Windows.Forms.ComboBox();
            this.cmbVPNUserName = new System.Windows.Forms.ComboBox();
            this.dgvLogVpnConn = new System.Windows.Forms.DataGridView();
            this.vpnLogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnOperation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnAccessPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnInterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnSendDataSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vpnRecvDataSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdlgCSVSave = new System.Windows.Forms.SaveFileDialog();
            this.dtpLogDateTo = new System.Windows.Forms.DateTimePicker();
            this.lblLogDatePeriod = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLogManage)).BeginInit();
            this.pnlManage.SuspendLayout();
            this.pnlVpnConn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLogVpnConn)).BeginInit();
            this.SuspendLayout();
            // 
            // dtpLogDate
            // 
            this.dtpLogDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpLogDate, "dtpLogDate");
            this.dtpLogDate.Name = "dtpLogDate";
            this.dtpLogDate.Value = new System.DateTime(2014, 9, 1, 0, 0, 0, 0);
            this.dtpLogDate.ValueChanged += new System.EventHandler(this.dtpLogDate_ValueChanged);
            // 
            // lblLogDate
            // 
            resources.ApplyResources(this.lblLogDate, "lblLogDate");
            this.lblLogDate.Name = "lblLogDate";
            // 
            // cmbLogKind
            // 
            this.cmbLogKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogKind.FormattingEnabled = true;
            this.cmbLogKind.Items.AddRange(new object[] {
            resources.GetString("cmbLogKind.Items"),
            resources.GetString("cmbLogKind.Items1")});
            resources.ApplyResources(this.cmbLogKind, "cmbLogKind");
            this.cmbLogKind.Name = "cmbLogKind";
            this.cmbLogKind.SelectedIndexChanged += new System.EventHandler(this.cmbLogKind_SelectedIndexChanged);
            // 
            // lblLogOperation
            // 
            resources.ApplyResources(this.lblLogOperation, "lblLogOperation");
            this.lblLogOperation.Name = "lblLogOperation";
            // 
            // cmbLogOperation
            // 
            this.cmbLogOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogOperation.FormattingEnabled = true;
            this.cmbLogOperation.Items.AddRange(new object[] {
            resources.GetString("cmbLogOperation.Items"),
            resources.GetString("cmbLogOperation.Items1"),
            resources.GetString("cmbLogOperation.Items2"),
            resources.GetString("cmbLogOperation.Items3"),
            resources.GetString("cmbLogOperation.Items4"),
            resources.GetString("cmbLogOperation.Items5"),
            resources.GetString("cmbLogOperation.Items6")});
            resources.ApplyResources(this.cmbLogOperation, "cmbLogOperation");
            this.cmbLogOperation.Name = "cmbLogOperation";
            this.cmbLogOperation.SelectedIndexChanged += new System.EventHandler(this.cmbLogOperation_SelectedIndexChanged);
            // 
            // dgvLogManage
            // 
            this.dgvLogManage.AllowUserToAddRows = false;
            this.dgvLogManage.AllowUserToDeleteRows = false;
            this.dgvLogManage.AllowUserToResizeRows = false;
            this.dgvLogManage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLogManage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogTime,
            this.Operation,
            this.OperationUser,
            this.AccessPoint,
            this.User,
            this.VPNTerminal});
            resources.ApplyResources(this.dgvLogManage, "dgvLogManage");
            this.dgvLogManage.Name = "dgvLogManage";
            this.dgvLogManage.ReadOnly = true;
            this.dgvLogManage.RowHeadersVisible = false;
            this.dgvLogManage.RowTemplate.Height = 21;
            this.dgvLogManage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // LogTime
            // 
            resources.ApplyResources(this.LogTime, "LogTime");
            this.LogTime.Name = "LogTime";
            this.LogTime.ReadOnly = true;
            // 
            // Operation
            // 
            resources.ApplyResources(this.Operation, "Operation");
            this.Operation.Name = "Operation";
            this.Operation.ReadOnly = true;
            // 
            // OperationUser
            // 
            resources.ApplyResources(this.OperationUser, "OperationUser");
            this.OperationUser.Name = "OperationUser";
            this.OperationUser.ReadOnly = true;
            // 
            // AccessPoint
            // 
            resources.ApplyResources(this.AccessPoint, "AccessPoint");
            this.AccessPoint.Name = "AccessPoint";
            this.AccessPoint.ReadOnly = true;
            // 
            // User
            // 
            resources.ApplyResources(this.User, "User");
            this.User.Name = "User";
            this.User.ReadOnly = true;
            // 
            // VPNTerminal
            // 
            resources.ApplyResources(this.VPNTerminal, "VPNTerminal");
            this.VPNTerminal.Name = "VPNTerminal";
            this.VPNTerminal.ReadOnly = true;
            // 
            // lblLogKind
            // 
            resources.ApplyResources(this.lblLogKind, "lblLogKind");
            this.lblLogKind.Name = "lblLogKind";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlManage
            // 
            this.pnlManage.Controls.Add(this.cmbOpeUserName);
            this.pnlManage.Controls.Add(this.lblOpeUserName);
            resources.ApplyResources(this.pnlManage, "pnlManage");
            this.pnlManage.Name = "pnlManage";
            // 
            // cmbOpeUserName
            // 
            this.cmbOpeUserName.DropDownHeight = 230;
            this.cmbOpeUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOpeUserName.FormattingEnabled = true;
            resources.ApplyResources(this.cmbOpeUserName, "cmbOpeUserName");
            this.cmbOpeUserName.Items.AddRange(new object[] {
            resources.GetString("cmbOpeUserName.Items"),
            resources.GetString("cmbOpeUserName.Items1"),
            resources.GetString("cmbOpeUserName.Items2")});
            this.cmbOpeUserName.Name = "cmbOpeUserName";
            this.cmbOpeUserName.SelectedIndexChanged += new System.EventHandler(this.cmbOpeUserName_SelectedIndexChanged);
            // 
            // lblOpeUserName
            // 
            resources.ApplyResources(this.lblOpeUserName, "lblOpeUserName");
            this.lblOpeUserName.Name = "lblOpeUserName";
            // 
            // pnlVpnConn
            // 
            this.pnlVpnConn.Controls.Add(this.lblUserName);
            this.pnlVpnConn.Controls.Add(this.lblUserType);
            this.pnlVpnConn.Controls.Add(this.cmbVPNUserType);
            this.pnlVpnConn.Controls.Add(this.cmbVPNUserName);
            resources.ApplyResources(this.pnlVpnConn, "pnlVpnConn");
            this.pnlVpnConn.Name = "pnlVpnConn";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // lblUserType
            // 
            resources.ApplyResources(this.lblUserType, "lblUserType");
            this.lblUserType.Name = "lblUserType";
            // 
            // cmbVPNUserType
            // 
            this.cmbVPNUserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVPNUserType.FormattingEnabled = true;
            this.cmbVPNUserType.Items.AddRange(new object[] {
            resources.GetString("cmbVPNUserType.Items"),
            resources.GetString("cmbVPNUserType.Items1"),
            resources.GetString("cmbVPNUserType.Items2")});
            resources.ApplyResources(this.cmbVPNUserType, "cmbVPNUserType");
            this.cmbVPNUserType.Name = "cmbVPNUserType";
            this.cmbVPNUserType.SelectedIndexChanged += new System.EventHandler(this.cmbVPNUserType_SelectedIndexChanged);
            // 
            // cmbVPNUserName
            // 
            this.cmbVPNUserName.DropDownHeight = 230;
            this.cmbVPNUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVPNUserName.DropDownWidth = 200;
            this.cmbVPNUserName.FormattingEnabled = true;
            resources.ApplyResources(this.cmbVPNUserName, "cmbVPNUserName");
            this.cmbVPNUserName.Items.AddRange(new object[] {
            resources.GetString("cmbVPNUserName.Items"),
            resources.GetString("cmbVPNUserName.Items1"),
            resources.GetString("cmbVPNUserName.Items2")});
            this.cmbVPNUserName.Name = "cmbVPNUserName";
            this.cmbVPNUserName.SelectedIndexChanged += new System.EventHandler(this.cmbVPNUserName_SelectedIndexChanged);
            // 
            // dgvLogVpnConn
            // 
            this.dgvLogVpnConn.AllowUserToAddRows = false;
            this.dgvLogVpnConn.AllowUserToDeleteRows = false;
            this.dgvLogVpnConn.AllowUserToResizeRows = false;
            this.dgvLogVpnConn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLogVpnConn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.vpnLogTime,
            this.vpnOperation,
            this.vpnAccessPoint,
            this.vpnUser,
            this.vpnInterval,
            this.vpnSendDataSize,
            this.vpnRecvDataSize});
            resources.ApplyResources(this.dgvLogVpnConn, "dgvLogVpnConn");
            this.dgvLogVpnConn.Name = "dgvLogVpnConn";
            this.dgvLogVpnConn.ReadOnly = true;
            this.dgvLogVpnConn.RowHeadersVisible = false;
            this.dgvLogVpnConn.RowTemplate.Height = 21;
            this.dgvLogVpnConn.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // vpnLogTime
            // 
            resources.ApplyResources(this.vpnLogTime, "vpnLogTime");
            this.vpnLogTime.Name = "vpnLogTime";
            this.vpnLogTime.ReadOnly = true;
            // 
            // vpnOperation
            // 
            resources.ApplyResources(this.vpnOperation, "vpnOperation");
            this.vpnOperation.Name = "vpnOperation";
            this.vpnOperation.ReadOnly = true;
            // 
            // vpnAccessPoint
            // 
            resources.ApplyResources(this.vpnAccessPoint, "vpnAccessPoint");
            this.vpnAccessPoint.Name = "vpnAccessPoint";
            this.vpnAccessPoint.ReadOnly = true;
            // 
            // vpnUser
            // 
            resources.ApplyResources(this.vpnUser, "vpnUser");
            this.vpnUser.Name = "vpnUser";
            this.vpnUser.ReadOnly = true;
            // 
            // vpnInterval
            // 
            resources.ApplyResources(this.vpnInterval, "vpnInterval");
            this.vpnInterval.Name = "vpnInterval";
            this.vpnInterval.ReadOnly = true;
            // 
            // vpnSendDataSize
            // 
            resources.ApplyResources(this.vpnSendDataSize, "vpnSendDataSize");
            this.vpnSendDataSize.Name = "vpnSendDataSize";
            this.vpnSendDataSize.ReadOnly = true;
            // 
            // vpnRecvDataSize
            // 
            resources.ApplyResources(this.vpnRecvDataSize, "vpnRecvDataSize");
            this.vpnRecvDataSize.Name = "vpnRecvDataSize";
            this.vpnRecvDataSize.ReadOnly = true;
            // 
            // fdlgCSVSave
            // 
            this.fdlgCSVSave.DefaultExt = "csv";
            resources.ApplyResources(this.fdlgCSVSave, "fdlgCSVSave");
            this.fdlgCSVSave.OverwritePrompt = false;
            // 
            // dtpLogDateTo
            // 
            this.dtpLogDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpLogDateTo, "dtpLogDateTo");
            this.dtpLogDateTo.Name = "dtpLogDateTo";
            // 
            // lblLogDatePeriod
            // 
            resources.ApplyResources(this.lblLogDatePeriod, "lblLogDatePeriod");
            this.lblLogDatePeriod.Name = "lblLogDatePeriod";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmLogInformation
            // 
            this.AcceptButton = this.btnSearch;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.pnlVpnConn);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dtpLogDateTo);
            this.Controls.Add(this.dtpLogDate);
            this.Controls.Add(this.lblLogDatePeriod);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblLogKind);
            this.Controls.Add(this.cmbLogOperation);
            this.Controls.Add(this.lblLogOperation);
            this.Controls.Add(this.cmbLogKind);
            this.Controls.Add(this.lblLogDate);
            this.Controls.Add(this.pnlManage);
            this.Controls.Add(this.dgvLogVpnConn);
            this.Controls.Add(this.dgvLogManage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLogInformation_FormClosed);
            this.Load += new System.EventHandler(this.frmLogInformation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLogManage)).EndInit();
            this.pnlManage.ResumeLayout(false);
            this.pnlManage.PerformLayout();
            this.pnlVpnConn.ResumeLayout(false);
            this.pnlVpnConn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLogVpnConn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpLogDate;
        private System.Windows.Forms.Label lblLogDate;
        private System.Windows.Forms.ComboBox cmbLogKind;
        private System.Windows.Forms.Label lblLogOperation;
        private System.Windows.Forms.ComboBox cmbLogOperation;
        private System.Windows.Forms.DataGridView dgvLogManage;
        private System.Windows.Forms.Label lblLogKind;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Operation;
        private System.Windows.Forms.DataGridViewTextBoxColumn OperationUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn AccessPoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn User;
        private System.Windows.Forms.DataGridViewTextBoxColumn VPNTerminal;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlManage;
        private System.Windows.Forms.ComboBox cmbOpeUserName;
        private System.Windows.Forms.Label lblOpeUserName;
        private System.Windows.Forms.Panel pnlVpnConn;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblUserType;
        private System.Windows.Forms.ComboBox cmbVPNUserType;
        private System.Windows.Forms.ComboBox cmbVPNUserName;
        private System.Windows.Forms.DataGridView dgvLogVpnConn;
        private System.Windows.Forms.SaveFileDialog fdlgCSVSave;
        private System.Windows.Forms.DateTimePicker dtpLogDateTo;
        private System.Windows.Forms.Label lblLogDatePeriod;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnLogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnOperation;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnAccessPoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnInterval;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnSendDataSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn vpnRecvDataSize;
    }
}
