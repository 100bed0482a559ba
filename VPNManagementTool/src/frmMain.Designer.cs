namespace VPNManagementTool
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tvMenu = new System.Windows.Forms.TreeView();
            this.msMenu = new System.Windows.Forms.MenuStrip();
            this.miDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.miModifyDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.miDomainOptionSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.miLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectVPN = new System.Windows.Forms.ToolStripMenuItem();
            this.miDisconnectVPN = new System.Windows.Forms.ToolStripMenuItem();
            this.miAccessPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewAccessPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteAccessPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.miModifyAccessPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.miModifyAreaSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.miModifyArea = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miCreateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.miUpdateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miAllocGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.miUser = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewUser = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteUser = new System.Windows.Forms.ToolStripMenuItem();
            this.miModifyUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miChangeUserPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.miUserAccessSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miLogInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.miTool = new System.Windows.Forms.ToolStripMenuItem();
            this.miProxySettings = new System.Windows.Forms.ToolStripMenuItem();
            this.miOptionSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.tsButton = new System.Windows.Forms.ToolStrip();
            this.btnLogout = new System.Windows.Forms.ToolStripButton();
            this.btnConnectVPN = new System.Windows.Forms.ToolStripButton();
            this.btnDisconnectVPN = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnProxySettings = new System.Windows.Forms.ToolStripButton();
            this.btnOptionSettings = new System.Windows.Forms.ToolStripButton();
            this.ssInformaion = new System.Windows.Forms.StatusStrip();
            this.lblVPNConnect = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblConnectSubDomain = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAccessStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.imgTreeList = new System.Windows.Forms.ImageList(this.components);
            this.niAppIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.ctmsLocalNetwork = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSetLocalNetwork = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.SuspendLayout();
            this.msMenu.SuspendLayout();
            this.tsButton.SuspendLayout();
            this.ssInformaion.SuspendLayout();
            this.ctmsLocalNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            resources.ApplyResources(this.scMain, "scMain");
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.tvMenu);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.BackColor = System.Drawing.SystemColors.Window;
            // 
            // tvMenu
            // 
            resources.ApplyResources(this.tvMenu, "tvMenu");
            this.tvMenu.HideSelection = false;
            this.tvMenu.ItemHeight = 20;
            this.tvMenu.Name = "tvMenu";
            this.tvMenu.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterCollapse);
            this.tvMenu.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterExpand);
            this.tvMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvMenu_NodeMouseClick);
            this.tvMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvMenu_KeyDown);
            // 
            // msMenu
            // 
            this.msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDomain,
            this.miConnection,
            this.miAccessPoints,
            this.miUser,
            this.miView,
            this.miTool,
            this.miHelp});
            resources.ApplyResources(this.msMenu, "msMenu");
            this.msMenu.Name = "msMenu";
            // 
            // miDomain
            // 
            this.miDomain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModifyDomain,
            this.miDomainOptionSetting,
            this.miLogout});
            this.miDomain.Name = "miDomain";
            resources.ApplyResources(this.miDomain, "miDomain");
            // 
            // miModifyDomain
            // 
            this.miModifyDomain.Name = "miModifyDomain";
            resources.ApplyResources(this.miModifyDomain, "miModifyDomain");
            this.miModifyDomain.Click += new System.EventHandler(this.miModifyDomain_Click);
            // 
            // miDomainOptionSetting
            // 
            this.miDomainOptionSetting.Name = "miDomainOptionSetting";
            resources.ApplyResources(this.miDomainOptionSetting, "miDomainOptionSetting");
            this.miDomainOptionSetting.Click += new System.EventHandler(this.miDomainConfigSettings_Click);
            // 
            // miLogout
            // 
            this.miLogout.Image = global::VPNManagementTool.Properties.Resources.Logout;
            this.miLogout.Name = "miLogout";
            resources.ApplyResources(this.miLogout, "miLogout");
            this.miLogout.Click += new System.EventHandler(this.miLogout_Click);
            // 
            // miConnection
            // 
            this.miConnection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConnectVPN,
            this.miDisconnectVPN});
            this.miConnection.Name = "miConnection";
            resources.ApplyResources(this.miConnection, "miConnection");
            // 
            // miConnectVPN
            // 
            this.miConnectVPN.Image = global::VPNManagementTool.Properties.Resources.VpnConnect32x32;
            this.miConnectVPN.Name = "miConnectVPN";
            resources.ApplyResources(this.miConnectVPN, "miConnectVPN");
            this.miConnectVPN.Click += new System.EventHandler(this.miConnectVPN_Click);
            // 
            // miDisconnectVPN
            // 
            this.miDisconnectVPN.Image = global::VPNManagementTool.Properties.Resources.VpnDisconnect32x32;
            this.miDisconnectVPN.Name = "miDisconnectVPN";
            resources.ApplyResources(this.miDisconnectVPN, "miDisconnectVPN");
            this.miDisconnectVPN.Click += new System.EventHandler(this.miDisconnectVPN_Click);
            // 
            // miAccessPoints
            // 
            this.miAccessPoints.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewAccessPoint,
            this.miDeleteAccessPoint,
            this.miModifyAccessPoint,
            this.miModifyAreaSeparator,
            this.miModifyArea,
            this.toolStripSeparator2,
            this.miCreateGroup,
            this.miDeleteGroup,
            this.miUpdateGroup,
            this.toolStripSeparator3,
            this.miAllocGroup});
            this.miAccessPoints.Name = "miAccessPoints";
            resources.ApplyResources(this.miAccessPoints, "miAccessPoints");
            // 
            // miNewAccessPoint
            // 
            this.miNewAccessPoint.Image = global::VPNManagementTool.Properties.Resources.ClosedFolderAdd32x32;
            this.miNewAccessPoint.Name = "miNewAccessPoint";
            resources.ApplyResources(this.miNewAccessPoint, "miNewAccessPoint");
            this.miNewAccessPoint.Click += new System.EventHandler(this.miNewAccessPoint_Click);
            // 
            // miDeleteAccessPoint
            // 
            this.miDeleteAccessPoint.Image = global::VPNManagementTool.Properties.Resources.ClosedFolderDel32x32;
            this.miDeleteAccessPoint.Name = "miDeleteAccessPoint";
            resources.ApplyResources(this.miDeleteAccessPoint, "miDeleteAccessPoint");
            this.miDeleteAccessPoint.Click += new System.EventHandler(this.miDeleteAccessPoint_Click);
            // 
            // miModifyAccessPoint
            // 
            this.miModifyAccessPoint.Image = global::VPNManagementTool.Properties.Resources.ClosedFolderMod32x32;
            this.miModifyAccessPoint.Name = "miModifyAccessPoint";
            resources.ApplyResources(this.miModifyAccessPoint, "miModifyAccessPoint");
            this.miModifyAccessPoint.Click += new System.EventHandler(this.miModifyAccessPoint_Click);
            // 
            // miModifyAreaSeparator
            // 
            this.miModifyAreaSeparator.Name = "miModifyAreaSeparator";
            resources.ApplyResources(this.miModifyAreaSeparator, "miModifyAreaSeparator");
            // 
            // miModifyArea
            // 
            this.miModifyArea.Name = "miModifyArea";
            resources.ApplyResources(this.miModifyArea, "miModifyArea");
            this.miModifyArea.Click += new System.EventHandler(this.miModifyArea_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // miCreateGroup
            // 
            this.miCreateGroup.Name = "miCreateGroup";
            resources.ApplyResources(this.miCreateGroup, "miCreateGroup");
            this.miCreateGroup.Click += new System.EventHandler(this.miCreateGroup_Click);
            // 
            // miDeleteGroup
            // 
            this.miDeleteGroup.Name = "miDeleteGroup";
            resources.ApplyResources(this.miDeleteGroup, "miDeleteGroup");
            this.miDeleteGroup.Click += new System.EventHandler(this.miDeleteGroup_Click);
            // 
            // miUpdateGroup
            // 
            this.miUpdateGroup.Name = "miUpdateGroup";
            resources.ApplyResources(this.miUpdateGroup, "miUpdateGroup");
            this.miUpdateGroup.Click += new System.EventHandler(this.miUpdateGroup_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // miAllocGroup
            // 
            this.miAllocGroup.Name = "miAllocGroup";
            resources.ApplyResources(this.miAllocGroup, "miAllocGroup");
            this.miAllocGroup.Click += new System.EventHandler(this.miAllocGroup_Click);
            // 
            // miUser
            // 
            this.miUser.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewUser,
            this.miDeleteUser,
            this.miModifyUser,
            this.toolStripSeparator1,
            this.miChangeUserPassword,
            this.miUserAccessSetting});
            this.miUser.Name = "miUser";
            resources.ApplyResources(this.miUser, "miUser");
            // 
            // miNewUser
            // 
            this.miNewUser.Image = global::VPNManagementTool.Properties.Resources.IconUserAdd32x32;
            this.miNewUser.Name = "miNewUser";
            resources.ApplyResources(this.miNewUser, "miNewUser");
            this.miNewUser.Click += new System.EventHandler(this.miNewUser_Click);
            // 
            // miDeleteUser
            // 
            this.miDeleteUser.Image = global::VPNManagementTool.Properties.Resources.IconUserDel32x32;
            this.miDeleteUser.Name = "miDeleteUser";
            resources.ApplyResources(this.miDeleteUser, "miDeleteUser");
            this.miDeleteUser.Click += new System.EventHandler(this.miDeleteUser_Click);
            // 
            // miModifyUser
            // 
            this.miModifyUser.Image = global::VPNManagementTool.Properties.Resources.IconUserMod32x32;
            this.miModifyUser.Name = "miModifyUser";
            resources.ApplyResources(this.miModifyUser, "miModifyUser");
            this.miModifyUser.Click += new System.EventHandler(this.miModifyUser_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // miChangeUserPassword
            // 
            this.miChangeUserPassword.Name = "miChangeUserPassword";
            resources.ApplyResources(this.miChangeUserPassword, "miChangeUserPassword");
            this.miChangeUserPassword.Click += new System.EventHandler(this.miChangeUserPassword_Click);
            // 
            // miUserAccessSetting
            // 
            this.miUserAccessSetting.Name = "miUserAccessSetting";
            resources.ApplyResources(this.miUserAccessSetting, "miUserAccessSetting");
            this.miUserAccessSetting.Click += new System.EventHandler(this.miUserAccessSetting_Click);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miShowDomain,
            this.miRefresh,
            this.miLogInfo});
            this.miView.Name = "miView";
            resources.ApplyResources(this.miView, "miView");
            // 
            // miShowDomain
            // 
            this.miShowDomain.Image = global::VPNManagementTool.Properties.Resources.Domain;
            this.miShowDomain.Name = "miShowDomain";
            resources.ApplyResources(this.miShowDomain, "miShowDomain");
            this.miShowDomain.Click += new System.EventHandler(this.miDomainInformation_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Image = global::VPNManagementTool.Properties.Resources.IconUpdate16x16;
            this.miRefresh.Name = "miRefresh";
            resources.ApplyResources(this.miRefresh, "miRefresh");
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miLogInfo
            // 
            this.miLogInfo.Name = "miLogInfo";
            resources.ApplyResources(this.miLogInfo, "miLogInfo");
            this.miLogInfo.Click += new System.EventHandler(this.miLogInfo_Click);
            // 
            // miTool
            // 
            this.miTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProxySettings,
            this.miOptionSettings});
            this.miTool.Name = "miTool";
            resources.ApplyResources(this.miTool, "miTool");
            // 
            // miProxySettings
            // 
            this.miProxySettings.Image = global::VPNManagementTool.Properties.Resources.IconLocalMenuSystemSetting_32x32;
            this.miProxySettings.Name = "miProxySettings";
            resources.ApplyResources(this.miProxySettings, "miProxySettings");
            this.miProxySettings.Click += new System.EventHandler(this.miProxySetting_Click);
            // 
            // miOptionSettings
            // 
            this.miOptionSettings.Image = global::VPNManagementTool.Properties.Resources.IconLogSetting32x32;
            this.miOptionSettings.Name = "miOptionSettings";
            resources.ApplyResources(this.miOptionSettings, "miOptionSettings");
            this.miOptionSettings.Click += new System.EventHandler(this.miOptionSetting_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miVersion});
            this.miHelp.Name = "miHelp";
            resources.ApplyResources(this.miHelp, "miHelp");
            // 
            // miVersion
            // 
            this.miVersion.Image = global::VPNManagementTool.Properties.Resources.IconSystemInfomation32x32;
            this.miVersion.Name = "miVersion";
            resources.ApplyResources(this.miVersion, "miVersion");
            this.miVersion.Click += new System.EventHandler(this.miVersion_Click);
            // 
            // tsButton
            // 
            this.tsButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnLogout,
            this.btnConnectVPN,
            this.btnDisconnectVPN,
            this.btnRefresh,
            this.btnProxySettings,
            this.btnOptionSettings});
            resources.ApplyResources(this.tsButton, "tsButton");
            this.tsButton.Name = "tsButton";
            // 
            // btnLogout
            // 
            this.btnLogout.Image = global::VPNManagementTool.Properties.Resources.Logout;
            resources.ApplyResources(this.btnLogout, "btnLogout");
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // btnConnectVPN
            // 
            this.btnConnectVPN.Image = global::VPNManagementTool.Properties.Resources.VpnConnect32x32;
            resources.ApplyResources(this.btnConnectVPN, "btnConnectVPN");
            this.btnConnectVPN.Name = "btnConnectVPN";
            this.btnConnectVPN.Click += new System.EventHandler(this.btnConnectVPN_Click);
            // 
            // btnDisconnectVPN
            // 
            this.btnDisconnectVPN.Image = global::VPNManagementTool.Properties.Resources.VpnDisconnect32x32;
            resources.ApplyResources(this.btnDisconnectVPN, "btnDisconnectVPN");
            this.btnDisconnectVPN.Name = "btnDisconnectVPN";
            this.btnDisconnectVPN.Click += new System.EventHandler(this.btnDisconnectVPN_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::VPNManagementTool.Properties.Resources.IconUpdate16x16;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnProxySettings
            // 
            this.btnProxySettings.Image = global::VPNManagementTool.Properties.Resources.IconLocalMenuSystemSetting_32x32;
            resources.ApplyResources(this.btnProxySettings, "btnProxySettings");
            this.btnProxySettings.Name = "btnProxySettings";
            this.btnProxySettings.Click += new System.EventHandler(this.btnProxySetting_Click);
            // 
            // btnOptionSettings
            // 
            this.btnOptionSettings.Image = global::VPNManagementTool.Properties.Resources.IconLogSetting32x32;
            resources.ApplyResources(this.btnOptionSettings, "btnOptionSettings");
            this.btnOptionSettings.Name = "btnOptionSettings";
            this.btnOptionSettings.Click += new System.EventHandler(this.btnOptionSettings_Click);
            // 
            // ssInformaion
            // 
            this.ssInformaion.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblVPNConnect,
            this.lblConnectSubDomain,
            this.lblMessage,
            this.lblAccessStatus});
            resources.ApplyResources(this.ssInformaion, "ssInformaion");
            this.ssInformaion.Name = "ssInformaion";
            // 
            // lblVPNConnect
            // 
            this.lblVPNConnect.Name = "lblVPNConnect";
            resources.ApplyResources(this.lblVPNConnect, "lblVPNConnect");
            // 
            // lblConnectSubDomain
            // 
            this.lblConnectSubDomain.Name = "lblConnectSubDomain";
            resources.ApplyResources(this.lblConnectSubDomain, "lblConnectSubDomain");
            // 
            // lblMessage
            // 
            this.lblMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblMessage.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.lblMessage.Name = "lblMessage";
            resources.ApplyResources(this.lblMessage, "lblMessage");
            // 
            // lblAccessStatus
            // 
            this.lblAccessStatus.Name = "lblAccessStatus";
            resources.ApplyResources(this.lblAccessStatus, "lblAccessStatus");
            // 
            // imgTreeList
            // 
            this.imgTreeList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgTreeList.ImageSize = new System.Drawing.Size(16, 16);
            this.imgTreeList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTreeList.Images.Add("ClosedFolder32x32.png", global::VPNManagementTool.Properties.Resources.ClosedFolder32x32);
            this.imgTreeList.Images.Add("ClosedFolderOn32x32.png", global::VPNManagementTool.Properties.Resources.ClosedFolderOn32x32);
            this.imgTreeList.Images.Add("ClosedFolders32x32.png", global::VPNManagementTool.Properties.Resources.ClosedFolders32x32);
            this.imgTreeList.Images.Add("Domain.png", global::VPNManagementTool.Properties.Resources.Domain);
            this.imgTreeList.Images.Add("IconFolder32x32.png", global::VPNManagementTool.Properties.Resources.IconFolder32x32);
            this.imgTreeList.Images.Add("IconFolderOn32x32.png", global::VPNManagementTool.Properties.Resources.IconFolderOn32x32);
            this.imgTreeList.Images.Add("IconUser32x32.png", global::VPNManagementTool.Properties.Resources.IconUser32x32);
            this.imgTreeList.Images.Add("IconUserList32x32.png", global::VPNManagementTool.Properties.Resources.IconUserList32x32);
            this.imgTreeList.Images.Add("Monitouch.png", global::VPNManagementTool.Properties.Resources.Monitouch);
            this.imgTreeList.Images.Add("MonitouchOn.png", global::VPNManagementTool.Properties.Resources.MonitouchOn);
            this.imgTreeList.Images.Add("IconGroupFolderClose32x32.png", global::VPNManagementTool.Properties.Resources.IconGroupFolderClose32x32);
            this.imgTreeList.Images.Add("IconUserVPN32x32.png", global::VPNManagementTool.Properties.Resources.IconUserVPN32x32);
            this.imgTreeList.Images.Add("IconGroupFolderOpen32x32.png", global::VPNManagementTool.Properties.Resources.IconGroupFolderOpen32x32);
            // 
            // niAppIcon
            // 
            resources.ApplyResources(this.niAppIcon, "niAppIcon");
            this.niAppIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.niAppIcon_DoubleClick);
            // 
            // ctmsLocalNetwork
            // 
            this.ctmsLocalNetwork.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSetLocalNetwork});
            this.ctmsLocalNetwork.Name = "ctmsLocalNetwork";
            resources.ApplyResources(this.ctmsLocalNetwork, "ctmsLocalNetwork");
            // 
            // miSetLocalNetwork
            // 
            this.miSetLocalNetwork.Name = "miSetLocalNetwork";
            resources.ApplyResources(this.miSetLocalNetwork, "miSetLocalNetwork");
            this.miSetLocalNetwork.Click += new System.EventHandler(this.miSetLocalNetwork_Click);
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.ssInformaion);
            this.Controls.Add(this.tsButton);
            this.Controls.Add(this.msMenu);
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.Controls.SetChildIndex(this.msMenu, 0);
            this.Controls.SetChildIndex(this.tsButton, 0);
            this.Controls.SetChildIndex(this.ssInformaion, 0);
            this.Controls.SetChildIndex(this.scMain, 0);
            this.scMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.msMenu.ResumeLayout(false);
            this.msMenu.PerformLayout();
            this.tsButton.ResumeLayout(false);
            this.tsButton.PerformLayout();
            this.ssInformaion.ResumeLayout(false);
            this.ssInformaion.PerformLayout();
            this.ctmsLocalNetwork.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.TreeView tvMenu;
        private System.Windows.Forms.MenuStrip msMenu;
        private System.Windows.Forms.ToolStripMenuItem miDomain;
        private System.Windows.Forms.ToolStripMenuItem miLogout;
        private System.Windows.Forms.ToolStripMenuItem miConnection;
        private System.Windows.Forms.ToolStripMenuItem miConnectVPN;
        private System.Windows.Forms.ToolStripMenuItem miDisconnectVPN;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miShowDomain;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripMenuItem miTool;
        private System.Windows.Forms.ToolStripMenuItem miProxySettings;
        private System.Windows.Forms.ToolStripMenuItem miOptionSettings;
        private System.Windows.Forms.ToolStripMenuItem miUser;
        private System.Windows.Forms.ToolStripMenuItem miNewUser;
        private System.Windows.Forms.ToolStripMenuItem miDeleteUser;
        private System.Windows.Forms.ToolStripMenuItem miModifyUser;
        private System.Windows.Forms.ToolStripMenuItem miAccessPoints;
        private System.Windows.Forms.ToolStripMenuItem miNewAccessPoint;
        private System.Windows.Forms.ToolStripMenuItem miDeleteAccessPoint;
        private System.Windows.Forms.ToolStripMenuItem miModifyAccessPoint;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miVersion;
        private System.Windows.Forms.ToolStrip tsButton;
        private System.Windows.Forms.ToolStripButton btnLogout;
        private System.Windows.Forms.ToolStripButton btnConnectVPN;
        private System.Windows.Forms.ToolStripButton btnDisconnectVPN;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripButton btnProxySettings;
        private System.Windows.Forms.StatusStrip ssInformaion;
        private System.Windows.Forms.ToolStripStatusLabel lblVPNConnect;
        private System.Windows.Forms.ToolStripStatusLabel lblMessage;
        private System.Windows.Forms.ToolStripStatusLabel lblConnectSubDomain;
        private System.Windows.Forms.ToolStripButton btnOptionSettings;
        private System.Windows.Forms.ImageList imgTreeList;
        private System.Windows.Forms.NotifyIcon niAppIcon;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miChangeUserPassword;
        private System.Windows.Forms.ContextMenuStrip ctmsLocalNetwork;
        private System.Windows.Forms.ToolStripMenuItem miSetLocalNetwork;
        private System.Windows.Forms.ToolStripMenuItem miModifyDomain;
        private System.Windows.Forms.ToolStripMenuItem miLogInfo;
        private System.Windows.Forms.ToolStripMenuItem miModifyArea;
        private System.Windows.Forms.ToolStripSeparator miModifyAreaSeparator;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miCreateGroup;
        private System.Windows.Forms.ToolStripMenuItem miDeleteGroup;
        private System.Windows.Forms.ToolStripMenuItem miUpdateGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miAllocGroup;
        private System.Windows.Forms.ToolStripMenuItem miUserAccessSetting;
        private System.Windows.Forms.ToolStripStatusLabel lblAccessStatus;
        private System.Windows.Forms.ToolStripMenuItem miDomainOptionSetting;
    }
}
