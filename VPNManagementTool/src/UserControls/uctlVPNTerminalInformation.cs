/*
 * Shows one VPN terminal's details as read-only labels. A caller first passes a
 * terminal-information object and, optionally, a terminal-state object through write-only
 * properties, then calls Setting. Setting clears the labels with initializeForm and fills them
 * from those two objects. Where both objects carry an IP address or subnet mask, the live state
 * value is shown in preference to the configured one. Traffic counters are formatted with
 * thousands separators and a unit from the resources.
 */
using VPNManagementTool.Convert;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.EnumDatas.TypesHelper;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementTool.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VPNManagementTool.UserControls
{
    #region << BaseUserControl: uctlVPNTerminalInformation >>    
    /// <summary>
    /// VPN端末情報一覧ユーザコントロールクラス
    /// </summary>
    public class uctlVPNTerminalInformation : BaseUserControl
    {
        #region << 変数宣言 >>
        /// <summary>
        /// VPN端末情報
        /// </summary>
        private clsVpnTermInfo vpnTermInfo = null;

        /// <summary>
        /// VPN端末状態情報
        /// </summary>
        private clsVpnTermStateInfo vpnTermStateInfo = null;
        #endregion << 変数宣言 >>

        #region << コンストラクタ >>
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public uctlVPNTerminalInformation()
            : base()
        {
            // Creates every label that Setting writes to, so it has to run before Setting is
            // called.
            InitializeComponent();
        }
        #endregion << コンストラクタ >>

        #region << プロパティ >>

        /// <summary>
        /// VPN端末情報
        /// </summary>
        public clsVpnTermInfo VpnTermInfo
        {
            // Write-only; the reference is kept and read later by Setting, which dereferences it
            // with no null check, so it must be assigned before Setting runs.
            set { this.vpnTermInfo = value; }
        }

        /// <summary>
        /// VPN端末状態情報
        /// </summary>
        public clsVpnTermStateInfo VpnTermStateInfo
        {
            // Write-only and optional: when left null, Setting shows configured addresses only and
            // leaves the status, time and traffic labels blank.
            set { this.vpnTermStateInfo = value; }
        }
        #endregion << プロパティ >>

        #region << 関数 >>

        /// <summary>
        /// 初期化
        /// </summary>
        public void Setting()
        {
            // 画面の初期化
            this.initializeForm();

            // The labels were just blanked by initializeForm, so any label that a branch below
            // skips stays empty rather than showing a previous terminal's data.
            this.lblTerminalName.Text = this.vpnTermInfo.TermName;
            this.lblActiveID.Text = this.vpnTermInfo.ActiveId;
            // The assignment-type label is filled only for a non-empty type string; otherwise it
            // keeps the empty text from initializeForm.
            if (!string.IsNullOrEmpty(this.vpnTermInfo.IpAddressTypeString))
            {
                // The type string is turned into an AssignmentIPAddress value by its helper, and
                // that value's display text comes from GetValue.
                AssignmentIPAddress type = (AssignmentIPAddress)AssignmentIPAddressHelper.GetEnum(this.vpnTermInfo.IpAddressTypeString);
                this.lblIPAddressAssignment.Text = type.GetValue();
            }
            // VPN端末状態情報が存在する場合
            if (this.vpnTermStateInfo != null)
            {
                // IPアドレス
                // 状態情報.IPアドレスが存在するかチェック
                if (this.vpnTermStateInfo.IpAddress != null && this.vpnTermStateInfo.IpAddress.Length > 0)
                {
                    // The live address from the state object takes priority over the configured
                    // one when it is non-null and non-empty.
                    this.lblIPAddress.Text = this.vpnTermStateInfo.IpAddress;
                }
                else
                {
                    // This falls back to the configured address when the state object has no
                    // address.
                    this.lblIPAddress.Text = this.vpnTermInfo.IpAddress;
                }
                // IPアドレスが存在しない場合、サブネットマスクも非表示する
                if (this.lblIPAddress.Text.Trim().Length > 0)
                {
                    // サブネットマスク
                    // 状態情報.サブネットマスクが存在するかチェック
                    if (this.vpnTermStateInfo.SubnetMask != null && this.vpnTermStateInfo.SubnetMask.Length > 0)
                    {
                        // The subnet mask follows the same rule: the state value first, then the
                        // configured value.
                        this.lblSubNetMask.Text = this.vpnTermStateInfo.SubnetMask;
                    }
                    else
                    {
                        this.lblSubNetMask.Text = this.vpnTermInfo.SubnetMask;
                    }
                }
                else
                {
                    // No mask is shown without an address. For example, if the state IP is a
                    // single space, it passes the Length check and is shown, but its trimmed
                    // length is 0, so this branch clears the mask.
                    this.lblSubNetMask.Text = "";
                }
            }
            else
            {
                // With no state object, both values come straight from the configured information
                // and the mask is shown even when the address is empty.
                this.lblIPAddress.Text = this.vpnTermInfo.IpAddress;
                this.lblSubNetMask.Text = this.vpnTermInfo.SubnetMask;
            }
            
            // The first local network pair is always taken from the configured information,
            // whether or not state exists.
            this.lblNetworkAddress1.Text = this.vpnTermInfo.LanAddress;
            this.lblLocalSubNetMask1.Text = this.vpnTermInfo.LanSubnetMask;

            // The second local network pair is assigned unconditionally here; initializeForm does
            // not clear these two labels.
            this.lblNetworkAddress2.Text = this.vpnTermInfo.LanAddress2;
            this.lblLocalSubNetMask2.Text = this.vpnTermInfo.LanSubnetMask2;

            // Node ID and node password are blanked in initializeForm but never filled by Setting,
            // so they always stay empty.
            this.lblMacAddress.Text = this.vpnTermInfo.MAC;

            // VPN端末状態情報が存在する場合
            if (this.vpnTermStateInfo != null)
            {
                // VpnState is cast to int and passed as its decimal string to the helper. For
                // example, an underlying value of 2 becomes "2", and the returned value is cast
                // back to VPNStatus for its display text.
                VPNStatus status = (VPNStatus)VPNStatusHelper.GetEnum(((int)this.vpnTermStateInfo.VpnState).ToString());
                this.lblVPNStatus.Text = status.GetValue();
                
                // Status, source address, times and traffic appear only when a state object was
                // supplied.
                this.lblSourceIPaddress.Text = this.vpnTermStateInfo.GlobalIpAddress;
                // Both timestamps are passed through ConvertTime.ToLocalTime, and its string
                // result goes straight into the label.
                this.lblSessionStartTime.Text = ConvertTime.ToLocalTime(this.vpnTermStateInfo.SessionStartTime);
                this.lblLastAuthenticationTime.Text = ConvertTime.ToLocalTime(this.vpnTermStateInfo.LastAuthTime);
                // An empty or null counter skips the label and leaves it blank. A non-numeric or
                // out-of-range string makes long.Parse throw.
                if (!string.IsNullOrEmpty(this.vpnTermStateInfo.SendBytes))
                {
                    // "#,##0" groups digits using the current culture. For example, "1234567"
                    // becomes "1,234,567" followed by the sending unit, and "0" stays "0".
                    this.lblSendingDataSize.Text = long.Parse(this.vpnTermStateInfo.SendBytes).ToString("#,##0") + Resources.SendingDataUnit;
                }
                if (!string.IsNullOrEmpty(this.vpnTermStateInfo.RecvBytes))
                {
                    // This is the same parse and format as the sending size, with the receiving
                    // unit appended.
                    this.lblReceivingDataSize.Text = long.Parse(this.vpnTermStateInfo.RecvBytes).ToString("#,##0") + Resources.ReceivingDataUnit;
                }
            }
            
        }

        /// <summary>
        /// 画面の初期化
        /// </summary>
        private void initializeForm()
        {
            // Blanks the value labels so a repeated Setting call does not leave stale values where
            // Setting skips a field.
            this.lblTerminalName.Text = string.Empty;
            this.lblActiveID.Text = string.Empty;

            this.lblIPAddressAssignment.Text = string.Empty;
            this.lblIPAddress.Text = string.Empty;
            // Setting never writes these two labels, so this blank text is all they show.
            this.lblNodeID.Text = string.Empty;
            this.lblNodePassword.Text = string.Empty;
            this.lblNetworkAddress1.Text = string.Empty;
            this.lblLocalSubNetMask1.Text = string.Empty;
            this.lblMacAddress.Text = string.Empty;

            this.lblVPNStatus.Text = string.Empty;
            this.lblSourceIPaddress.Text = string.Empty;
            this.lblSessionStartTime.Text = string.Empty;
            this.lblLastAuthenticationTime.Text = string.Empty;
            // Clearing the traffic labels matters because Setting writes them only for non-empty
            // counters.
            this.lblSendingDataSize.Text = string.Empty;
            this.lblReceivingDataSize.Text = string.Empty;
        }
        #region オブジェクト終了関数

        /// <summary>
        /// コントロールが使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose (disposing true) and only when
            // the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child labels and the control handle, so it runs on both
            // the true and false paths.
            base.Dispose(disposing);
        }
        #endregion
        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コードエディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctlVPNTerminalInformation));
            this.lblTerminalName = new System.Windows.Forms.Label();
            this.lblTitleTerminalName = new System.Windows.Forms.Label();
            this.lblActiveID = new System.Windows.Forms.Label();
            this.lblTitleActiveID = new System.Windows.Forms.Label();
            this.lblLine1 = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.lblTitleIPAddress = new System.Windows.Forms.Label();
            this.lblIPAddressAssignment = new System.Windows.Forms.Label();
            this.lblTitleIPAddressAssignment = new System.Windows.Forms.Label();
            this.lblNodePassword = new System.Windows.Forms.Label();
            this.lblTitleNodePassword = new System.Windows.Forms.Label();
            this.lblNodeID = new System.Windows.Forms.Label();
            this.lblTitleNodeID = new System.Windows.Forms.Label();
            this.lblTitleLocalNetwork = new System.Windows.Forms.Label();
            this.lblLine3 = new System.Windows.Forms.Label();
            this.lblLocalSubNetMask1 = new System.Windows.Forms.Label();
            this.lblTitleLocalSubNetMask1 = new System.Windows.Forms.Label();
            this.lblNetworkAddress1 = new System.Windows.Forms.Label();
            this.lblTitleNetworkAddress1 = new System.Windows.Forms.Label();
            this.lblMacAddress = new System.Windows.Forms.Label();
            this.lblTitleMacAddress = new System.Windows.Forms.Label();
            this.lblLine4 = new System.Windows.Forms.Label();
            this.lblLine5 = new System.Windows.Forms.Label();
            this.lblSourceIPaddress = new System.Windows.Forms.Label();
            this.lblTitleSourceIPaddress = new System.Windows.Forms.Label();
            this.lblVPNStatus = new System.Windows.Forms.Label();
            this.lblTitleVPNStatus = new System.Windows.Forms.Label();
            this.lblLastAuthenticationTime = new System.Windows.Forms.Label();
            this.lblTitleLastAuthenticationTime = new System.Windows.Forms.Label();
            this.lblSessionStartTime = new System.Windows.Forms.Label();
            this.lblTitleSessionStartTime = new System.Windows.Forms.Label();
            this.lblReceivingDataSize = new System.Windows.Forms.Label();
            this.lblTitleReceivingDataSize = new System.Windows.Forms.Label();
            this.lblSendingDataSize = new System.Windows.Forms.Label();
            this.lblTitleSendingDataSize = new System.Windows.Forms.Label();
            this.lblTitleSubNetMask = new System.Windows.Forms.Label();
            this.lblSubNetMask = new System.Windows.Forms.Label();
            this.lblLocalSubNetMask2 = new System.Windows.Forms.Label();
            this.lblTitleLocalSubNetMask2 = new System.Windows.Forms.Label();
            this.lblNetworkAddress2 = new System.Windows.Forms.Label();
            this.lblTitleNetworkAddress2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTerminalName
            // 
            resources.ApplyResources(this.lblTerminalName, "lblTerminalName");
            this.lblTerminalName.Name = "lblTerminalName";
            this.lblTerminalName.UseMnemonic = false;
            // 
            // lblTitleTerminalName
            // 
            resources.ApplyResources(this.lblTitleTerminalName, "lblTitleTerminalName");
            this.lblTitleTerminalName.Name = "lblTitleTerminalName";
            // 
            // lblActiveID
            // 
            resources.ApplyResources(this.lblActiveID, "lblActiveID");
            this.lblActiveID.Name = "lblActiveID";
            this.lblActiveID.UseMnemonic = false;
            // 
            // lblTitleActiveID
            // 
            resources.ApplyResources(this.lblTitleActiveID, "lblTitleActiveID");
            this.lblTitleActiveID.Name = "lblTitleActiveID";
            // 
            // lblLine1
            // 
            resources.ApplyResources(this.lblLine1, "lblLine1");
            this.lblLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine1.Name = "lblLine1";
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
            // lblIPAddressAssignment
            // 
            resources.ApplyResources(this.lblIPAddressAssignment, "lblIPAddressAssignment");
            this.lblIPAddressAssignment.Name = "lblIPAddressAssignment";
            this.lblIPAddressAssignment.UseMnemonic = false;
            // 
            // lblTitleIPAddressAssignment
            // 
            resources.ApplyResources(this.lblTitleIPAddressAssignment, "lblTitleIPAddressAssignment");
            this.lblTitleIPAddressAssignment.Name = "lblTitleIPAddressAssignment";
            // 
            // lblNodePassword
            // 
            resources.ApplyResources(this.lblNodePassword, "lblNodePassword");
            this.lblNodePassword.Name = "lblNodePassword";
            this.lblNodePassword.UseMnemonic = false;
            // 
            // lblTitleNodePassword
            // 
            resources.ApplyResources(this.lblTitleNodePassword, "lblTitleNodePassword");
            this.lblTitleNodePassword.Name = "lblTitleNodePassword";
            // 
            // lblNodeID
            // 
            resources.ApplyResources(this.lblNodeID, "lblNodeID");
            this.lblNodeID.Name = "lblNodeID";
            this.lblNodeID.UseMnemonic = false;
            // 
            // lblTitleNodeID
            // 
            resources.ApplyResources(this.lblTitleNodeID, "lblTitleNodeID");
            this.lblTitleNodeID.Name = "lblTitleNodeID";
            // 
            // lblTitleLocalNetwork
            // 
            resources.ApplyResources(this.lblTitleLocalNetwork, "lblTitleLocalNetwork");
            this.lblTitleLocalNetwork.Name = "lblTitleLocalNetwork";
            // 
            // lblLine3
            // 
            resources.ApplyResources(this.lblLine3, "lblLine3");
            this.lblLine3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine3.Name = "lblLine3";
            // 
            // lblLocalSubNetMask1
            // 
            resources.ApplyResources(this.lblLocalSubNetMask1, "lblLocalSubNetMask1");
            this.lblLocalSubNetMask1.Name = "lblLocalSubNetMask1";
            this.lblLocalSubNetMask1.UseMnemonic = false;
            // 
            // lblTitleLocalSubNetMask1
            // 
            resources.ApplyResources(this.lblTitleLocalSubNetMask1, "lblTitleLocalSubNetMask1");
            this.lblTitleLocalSubNetMask1.Name = "lblTitleLocalSubNetMask1";
            // 
            // lblNetworkAddress1
            // 
            resources.ApplyResources(this.lblNetworkAddress1, "lblNetworkAddress1");
            this.lblNetworkAddress1.Name = "lblNetworkAddress1";
            this.lblNetworkAddress1.UseMnemonic = false;
            // 
            // lblTitleNetworkAddress1
            // 
            resources.ApplyResources(this.lblTitleNetworkAddress1, "lblTitleNetworkAddress1");
            this.lblTitleNetworkAddress1.Name = "lblTitleNetworkAddress1";
            // 
            // lblMacAddress
            // 
            resources.ApplyResources(this.lblMacAddress, "lblMacAddress");
            this.lblMacAddress.Name = "lblMacAddress";
            this.lblMacAddress.UseMnemonic = false;
            // 
            // lblTitleMacAddress
            // 
            resources.ApplyResources(this.lblTitleMacAddress, "lblTitleMacAddress");
            this.lblTitleMacAddress.Name = "lblTitleMacAddress";
            // 
            // lblLine4
            // 
            resources.ApplyResources(this.lblLine4, "lblLine4");
            this.lblLine4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine4.Name = "lblLine4";
            // 
            // lblLine5
            // 
            resources.ApplyResources(this.lblLine5, "lblLine5");
            this.lblLine5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine5.Name = "lblLine5";
            // 
            // lblSourceIPaddress
            // 
            resources.ApplyResources(this.lblSourceIPaddress, "lblSourceIPaddress");
            this.lblSourceIPaddress.Name = "lblSourceIPaddress";
            this.lblSourceIPaddress.UseMnemonic = false;
            // 
            // lblTitleSourceIPaddress
            // 
            resources.ApplyResources(this.lblTitleSourceIPaddress, "lblTitleSourceIPaddress");
            this.lblTitleSourceIPaddress.Name = "lblTitleSourceIPaddress";
            // 
            // lblVPNStatus
            // 
            resources.ApplyResources(this.lblVPNStatus, "lblVPNStatus");
            this.lblVPNStatus.Name = "lblVPNStatus";
            this.lblVPNStatus.UseMnemonic = false;
            // 
            // lblTitleVPNStatus
            // 
            resources.ApplyResources(this.lblTitleVPNStatus, "lblTitleVPNStatus");
            this.lblTitleVPNStatus.Name = "lblTitleVPNStatus";
            // 
            // lblLastAuthenticationTime
            // 
            resources.ApplyResources(this.lblLastAuthenticationTime, "lblLastAuthenticationTime");
            this.lblLastAuthenticationTime.Name = "lblLastAuthenticationTime";
            this.lblLastAuthenticationTime.UseMnemonic = false;
            // 
            // lblTitleLastAuthenticationTime
            // 
            resources.ApplyResources(this.lblTitleLastAuthenticationTime, "lblTitleLastAuthenticationTime");
            this.lblTitleLastAuthenticationTime.Name = "lblTitleLastAuthenticationTime";
            // 
            // lblSessionStartTime
            // 
            resources.ApplyResources(this.lblSessionStartTime, "lblSessionStartTime");
            this.lblSessionStartTime.Name = "lblSessionStartTime";
            this.lblSessionStartTime.UseMnemonic = false;
            // 
            // lblTitleSessionStartTime
            // 
            resources.ApplyResources(this.lblTitleSessionStartTime, "lblTitleSessionStartTime");
            this.lblTitleSessionStartTime.Name = "lblTitleSessionStartTime";
            // 
            // lblReceivingDataSize
            // 
            resources.ApplyResources(this.lblReceivingDataSize, "lblReceivingDataSize");
            this.lblReceivingDataSize.Name = "lblReceivingDataSize";
            this.lblReceivingDataSize.UseMnemonic = false;
            // 
            // lblTitleReceivingDataSize
            // 
            resources.ApplyResources(this.lblTitleReceivingDataSize, "lblTitleReceivingDataSize");
            this.lblTitleReceivingDataSize.Name = "lblTitleReceivingDataSize";
            // 
            // lblSendingDataSize
            // 
            resources.ApplyResources(this.lblSendingDataSize, "lblSendingDataSize");
            this.lblSendingDataSize.Name = "lblSendingDataSize";
            this.lblSendingDataSize.UseMnemonic = false;
            // 
            // lblTitleSendingDataSize
            // 
            resources.ApplyResources(this.lblTitleSendingDataSize, "lblTitleSendingDataSize");
            this.lblTitleSendingDataSize.Name = "lblTitleSendingDataSize";
            // 
            // lblTitleSubNetMask
            // 
            resources.ApplyResources(this.lblTitleSubNetMask, "lblTitleSubNetMask");
            this.lblTitleSubNetMask.Name = "lblTitleSubNetMask";
            // 
            // lblSubNetMask
            // 
            resources.ApplyResources(this.lblSubNetMask, "lblSubNetMask");
            this.lblSubNetMask.Name = "lblSubNetMask";
            this.lblSubNetMask.UseMnemonic = false;
            // 
            // lblLocalSubNetMask2
            // 
            resources.ApplyResources(this.lblLocalSubNetMask2, "lblLocalSubNetMask2");
            this.lblLocalSubNetMask2.Name = "lblLocalSubNetMask2";
            this.lblLocalSubNetMask2.UseMnemonic = false;
            // 
            // lblTitleLocalSubNetMask2
            // 
            resources.ApplyResources(this.lblTitleLocalSubNetMask2, "lblTitleLocalSubNetMask2");
            this.lblTitleLocalSubNetMask2.Name = "lblTitleLocalSubNetMask2";
            // 
            // lblNetworkAddress2
            // 
            resources.ApplyResources(this.lblNetworkAddress2, "lblNetworkAddress2");
            this.lblNetworkAddress2.Name = "lblNetworkAddress2";
            this.lblNetworkAddress2.UseMnemonic = false;
            // 
            // lblTitleNetworkAddress2
            // 
            resources.ApplyResources(this.lblTitleNetworkAddress2, "lblTitleNetworkAddress2");
            this.lblTitleNetworkAddress2.Name = "lblTitleNetworkAddress2";
            // 
            // uctlVPNTerminalInformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblLocalSubNetMask2);
            this.Controls.Add(this.lblTitleLocalSubNetMask2);
            this.Controls.Add(this.lblNetworkAddress2);
            this.Controls.Add(this.lblTitleNetworkAddress2);
            this.Controls.Add(this.lblSubNetMask);
            this.Controls.Add(this.lblTitleSubNetMask);
            this.Controls.Add(this.lblReceivingDataSize);
            this.Controls.Add(this.lblTitleReceivingDataSize);
            this.Controls.Add(this.lblSendingDataSize);
            this.Controls.Add(this.lblTitleSendingDataSize);
            this.Controls.Add(this.lblLastAuthenticationTime);
            this.Controls.Add(this.lblTitleLastAuthenticationTime);
            this.Controls.Add(this.lblSessionStartTime);
            this.Controls.Add(this.lblTitleSessionStartTime);
            this.Controls.Add(this.lblSourceIPaddress);
            this.Controls.Add(this.lblTitleSourceIPaddress);
            this.Controls.Add(this.lblVPNStatus);
            this.Controls.Add(this.lblTitleVPNStatus);
            this.Controls.Add(this.lblLine5);
            this.Controls.Add(this.lblLine4);
            this.Controls.Add(this.lblMacAddress);
            this.Controls.Add(this.lblTitleMacAddress);
            this.Controls.Add(this.lblLocalSubNetMask1);
            this.Controls.Add(this.lblTitleLocalSubNetMask1);
            this.Controls.Add(this.lblNetworkAddress1);
            this.Controls.Add(this.lblTitleNetworkAddress1);
            this.Controls.Add(this.lblLine3);
            this.Controls.Add(this.lblTitleLocalNetwork);
            this.Controls.Add(this.lblNodePassword);
            this.Controls.Add(this.lblTitleNodePassword);
            this.Controls.Add(this.lblNodeID);
            this.Controls.Add(this.lblTitleNodeID);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.lblTitleIPAddress);
            this.Controls.Add(this.lblIPAddressAssignment);
            this.Controls.Add(this.lblTitleIPAddressAssignment);
            this.Controls.Add(this.lblLine1);
            this.Controls.Add(this.lblActiveID);
            this.Controls.Add(this.lblTitleActiveID);
            this.Controls.Add(this.lblTerminalName);
            this.Controls.Add(this.lblTitleTerminalName);
            this.Name = "uctlVPNTerminalInformation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Container for designer components, released in Dispose when present.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 端末名（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTerminalName;

        /// <summary>
        /// 端末名タイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleTerminalName;

        /// <summary>
        /// アクティブキー（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblActiveID;

        /// <summary>
        /// アクティブキータイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleActiveID;

        /// <summary>
        /// 横線（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLine1;

        /// <summary>
        /// IPアドレス（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblIPAddress;

        /// <summary>
        /// IPアドレスタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleIPAddress;

        /// <summary>
        /// IPアドレス取得方法（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblIPAddressAssignment;

        /// <summary>
        /// IPアドレス取得方法タイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleIPAddressAssignment;

        /// <summary>
        /// ノードパスワード（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblNodePassword;

        /// <summary>
        /// ノードパスワードタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleNodePassword;

        /// <summary>
        /// ノードID（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblNodeID;

        /// <summary>
        /// ノードIDタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleNodeID;

        /// <summary>
        /// ローカルネットワークタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleLocalNetwork;

        /// <summary>
        /// 横線（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLine3;

        /// <summary>
        /// ローカルサブネットマスク（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLocalSubNetMask1;

        /// <summary>
        /// ローカルサブネットマスクタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleLocalSubNetMask1;

        /// <summary>
        /// LANネットワークアドレス（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblNetworkAddress1;

        /// <summary>
        /// LANネットワークアドレスタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleNetworkAddress1;

        /// <summary>
        /// MACアドレス（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblMacAddress;

        /// <summary>
        /// MACアドレスタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleMacAddress;

        /// <summary>
        /// 横線（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLine4;

        /// <summary>
        /// 横線（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLine5;

        /// <summary>
        /// 接続元IPアドレスタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleSourceIPaddress;

        /// <summary>
        /// VPN状態（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblVPNStatus;

        /// <summary>
        /// VPN状態タイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleVPNStatus;

        /// <summary>
        /// 最終認証日時（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblLastAuthenticationTime;

        /// <summary>
        /// 最終認証日時タイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleLastAuthenticationTime;

        /// <summary>
        /// 接続開始日時（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblSessionStartTime;

        /// <summary>
        /// 接続開始日時タイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleSessionStartTime;

        /// <summary>
        /// 受信データサイズ（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblReceivingDataSize;

        /// <summary>
        /// 受信データサイズタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleReceivingDataSize;

        /// <summary>
        /// 送信データサイズ（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblSendingDataSize;

        /// <summary>
        /// 送信データサイズタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleSendingDataSize;

        /// <summary>
        /// 接続元IPアドレス（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblSourceIPaddress;

        /// <summary>
        /// サブネットマスクタイトル（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblTitleSubNetMask;

        /// <summary>
        /// サブネットマスク（厳密に排他制御はしていない）
        /// </summary>
        private System.Windows.Forms.Label lblSubNetMask;
        /// <summary>
        /// Labels for the second local network address and mask, filled from LanAddress2 and
        /// LanSubnetMask2 in Setting.
        /// </summary>
        private System.Windows.Forms.Label lblLocalSubNetMask2;
        private System.Windows.Forms.Label lblTitleLocalSubNetMask2;
        private System.Windows.Forms.Label lblNetworkAddress2;
        private System.Windows.Forms.Label lblTitleNetworkAddress2;
        #endregion
        #endregion << 関数 >>
    }
    #endregion << BaseUserControl: uctlVPNTerminalInformation >>

}
