/*
 * Shows a modal dialog that edits the local network address and subnet mask stored for one VPN
 * terminal. The caller sets vpnTermInfo, and optionally isVPNConnect, before showing the form. The
 * Shown handler then fills the two address controls from that object and locks them while a
 * connection is active. On OK the handler validates the input and accepts either both fields or
 * neither. It writes the result to the in-memory local network data, then to the user settings,
 * and finally to the local network file, and closes with OK only when the file write succeeds.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using VPNManagementTool.Context;
using VPNManagementTool.LocalNetwork;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// LAN設定ダイアログ
    /// </summary>
    public class frmLocalNetworkSetting : Form
    {
        private IContainer components = null;
        private Label lblLocalNetwork;
        private Label lblSubnetMask;
        private Button btnCancel;
        private Button btnOK;
        private GroupBox grpLocalNetwork;
        private IPAddressControlLib.IPAddressControl ipcSubnetMask;
        private IPAddressControlLib.IPAddressControl ipcLocalNetwork;

        /// <summary>
        /// Supplies ActiveId and SubDomainInfo for saving, and LanAddress and LanSubnetMask for
        /// display. When it is null, Shown leaves both fields empty and OK does nothing.
        /// </summary>
        public clsVpnTermInfo vpnTermInfo { get; set; }

        /// <summary>
        /// 仮想回線利用中
        /// </summary>
        public bool isVPNConnect { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmLocalNetworkSetting()
        {
            // Stays false unless the caller sets it before the form is shown, so the inputs are
            // editable by default.
            isVPNConnect = false;
            InitializeComponent();
        }

        /// <summary>
        /// [キャンセル]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also sets btnCancel.DialogResult and CancelButton, so pressing Esc ends
            // with the same Cancel result.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without term info or a subdomain, OK returns silently and the dialog stays open with
            // no message.
            if (vpnTermInfo == null || vpnTermInfo.SubDomainInfo == null) { return; }

            clsVpnTerm vpnTerm = new clsVpnTerm();
            vpnTerm.activeId = vpnTermInfo.ActiveId;

            // -1 serves as the failure marker. A null, malformed or out-of-range SubDomainId is
            // logged and leaves it at -1, and the check below turns that into a user message.
            long subDomainId = -1;
            // サブドメインID
            try
            {
                subDomainId = long.Parse(vpnTermInfo.SubDomainInfo.SubDomainId);
            }
            catch (ArgumentNullException ex)
            {
                HandleLog4Net.WriteError("[ERROR]Save Local Network Ip Address", ex);
            }
            catch (FormatException ex)
            {
                HandleLog4Net.WriteError("[ERROR]Save Local Network Ip Address", ex);
            }
            catch (OverflowException ex)
            {
                HandleLog4Net.WriteError("[ERROR]Save Local Network Ip Address", ex);
            }

            // A SubDomainId that really parses to -1 is rejected here in the same way as a parse
            // failure.
            if (subDomainId == -1)
            {
                MessageBox.Show(
                    ErrorResource.Message_SaveLocalNetworkError,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // ネットワークアドレス
            IPAddress localNetworkIp = this.ipcLocalNetwork.IPAddress;

            // サブネットマスク
            IPAddress localSubnetMask = this.ipcSubnetMask.IPAddress;

            // ネットワークアドレス、サブネットマスク入力されていない場合
            if (localNetworkIp == null || localSubnetMask == null)
            {
                // This null check runs before the blank-based checks, so both addresses are
                // non-null when the validation and calculation helpers receive them.
                MessageBox.Show(
                    ErrorResource.Message_Empty_LocalNetworkAddress,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // サブネットマスクの妥当性判定
            // ネットワークアドレスとサブネットマスクのどちらもブランクの場合を除外
            if (!this.ipcSubnetMask.Blank && !clsLocalNetworkRoot.isValidSubnetMask(localSubnetMask))
            {
                // Each validity check is skipped when its own field is blank. A lone blank field
                // therefore falls through to the both-or-neither rule below instead of producing a
                // format error.
                MessageBox.Show(
                    ErrorResource.Message_Value_SubnetMask,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // ネットワークアドレスの妥当性判定
            // ネットワークアドレスとサブネットマスクのどちらもブランクの場合を除外
            if (!this.ipcLocalNetwork.Blank && !clsLocalNetworkRoot.isValidIpAddress(localNetworkIp))
            {
                MessageBox.Show(
                    ErrorResource.Message_Value_IPAddress,
                    Resources.SystemName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // ネットワークアドレス、サブネットマスクともに入力されていない場合、クリア。
            // ネットワークアドレス、サブネットマスクともに入力されている場合に、その値で登録する。
            if ((this.ipcSubnetMask.Blank && this.ipcLocalNetwork.Blank)
                || (!this.ipcSubnetMask.Blank && !this.ipcLocalNetwork.Blank))
            {
                // With both fields filled, the address saved is the one returned by
                // calcNetworkAddress, not the text as typed. With both fields blank, empty strings
                // are saved, which clears the stored setting for this terminal.
                if (!this.ipcSubnetMask.Blank && !this.ipcLocalNetwork.Blank)
                {
                    // サブネットマスクからネットワークアドレスを取り直す
                    IPAddress saveAddress = clsLocalNetworkRoot.calcNetworkAddress(localNetworkIp, localSubnetMask);
                    vpnTerm.localNetworkIpAddress = saveAddress.ToString();
                    vpnTerm.localNetworkSubnetMask = localSubnetMask.ToString();
                }
                else
                {
                    vpnTerm.localNetworkIpAddress = "";
                    vpnTerm.localNetworkSubnetMask = "";
                }

                // 入力された値をローカルネットワーク情報に保持する
                UserContext.LocalNetworkRoot.setLocalNetwork(Context.UserContext.DomainName, subDomainId, vpnTerm);

                // 個人設定ファイルとローカルネットワーク情報を更新する
                UserContext.UpdateLocalNetwork(
                    subDomainId.ToString(),
                    vpnTermInfo.ActiveId,
                    vpnTerm.localNetworkIpAddress,
                    vpnTerm.localNetworkSubnetMask);

                // ローカルネットワーク情報ファイル出力
                if (!clsLocalNetworkRoot.saveLocalNetwork())
                {
                    // ローカルネットワーク情報ファイル出力時のエラーメッセージ表示
                    MessageBox.Show(
                        ErrorResource.Message_SaveLocalNetworkError,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
                // Close runs on both outcomes. After a failed write, DialogResult is still unset,
                // so a modal caller does not receive OK. The in-memory data and user settings have
                // already been updated by that point.
                Close();
                return;
            }
            else
            {
                // ネットワークアドレスブランクの場合
                if (this.ipcLocalNetwork.Blank)
                {
                    MessageBox.Show(
                        ErrorResource.Message_Empty_LocalNetworkAddress,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else // サブネットマスクブランクの場合
                {
                    MessageBox.Show(
                        ErrorResource.Message_Empty_LocalNetworkSubnetMask,
                        Resources.SystemName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                return;
            }
        }

        /// <summary>
        /// ウィンドウ表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLocalNetworkSetting_Shown(object sender, EventArgs e)
        {
            // While the VPN is in use, OK and both inputs are disabled, so only Cancel can close
            // the dialog. The stored values are still loaded below for viewing.
            if (isVPNConnect)
            {
                btnOK.Enabled = false;
                ipcLocalNetwork.Enabled = false;
                ipcSubnetMask.Enabled = false;
            }

            // LAN情報を表示する
            if (vpnTermInfo != null)
            {
                // Both strings are parsed before either control is set. If LanAddress parses but
                // LanSubnetMask does not, neither field is filled and the exception is only
                // logged.
                try
                {
                    IPAddress ipAddress = IPAddress.Parse(vpnTermInfo.LanAddress);
                    IPAddress subnetMask = IPAddress.Parse(vpnTermInfo.LanSubnetMask);
                    if (ipAddress != null)
                    {
                        // ネットワークアドレス
                        ipcLocalNetwork.SetAddressBytes(ipAddress.GetAddressBytes());
                    }
                    if (subnetMask != null)
                    {
                        // サブネットマスク
                        ipcSubnetMask.SetAddressBytes(subnetMask.GetAddressBytes());
                    }
                }
                catch (ArgumentNullException ex)
                {
                    HandleLog4Net.WriteError("[ERROR]frmLocalNetworkSetting_Shown", ex);
                }
                catch (FormatException ex)
                {
                    HandleLog4Net.WriteError("[ERROR]frmLocalNetworkSetting_Shown", ex);
                }
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so in practice only the base disposal
            // does work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their text, sizes and positions from the form's resource
        /// file by control name. It also wires the Click and Shown handlers that drive the
        /// validation and loading above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLocalNetworkSetting));
            this.lblLocalNetwork = new Label();
            this.lblSubnetMask = new Label();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.grpLocalNetwork = new GroupBox();
            this.ipcSubnetMask = new IPAddressControlLib.IPAddressControl();
            this.ipcLocalNetwork = new IPAddressControlLib.IPAddressControl();
            this.grpLocalNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLocalNetwork
            // 
            resources.ApplyResources(this.lblLocalNetwork, "lblLocalNetwork");
            this.lblLocalNetwork.Name = "lblLocalNetwork";
            // 
            // lblSubnetMask
            // 
            resources.ApplyResources(this.lblSubnetMask, "lblSubnetMask");
            this.lblSubnetMask.Name = "lblSubnetMask";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // grpLocalNetwork
            // 
            this.grpLocalNetwork.Controls.Add(this.ipcSubnetMask);
            this.grpLocalNetwork.Controls.Add(this.ipcLocalNetwork);
            this.grpLocalNetwork.Controls.Add(this.lblSubnetMask);
            this.grpLocalNetwork.Controls.Add(this.btnOK);
            this.grpLocalNetwork.Controls.Add(this.btnCancel);
            this.grpLocalNetwork.Controls.Add(this.lblLocalNetwork);
            resources.ApplyResources(this.grpLocalNetwork, "grpLocalNetwork");
            this.grpLocalNetwork.Name = "grpLocalNetwork";
            this.grpLocalNetwork.TabStop = false;
            // 
            // ipcSubnetMask
            // 
            this.ipcSubnetMask.AllowInternalTab = false;
            this.ipcSubnetMask.AutoHeight = true;
            this.ipcSubnetMask.BackColor = SystemColors.Window;
            this.ipcSubnetMask.BorderStyle = BorderStyle.Fixed3D;
            this.ipcSubnetMask.Cursor = Cursors.IBeam;
            resources.ApplyResources(this.ipcSubnetMask, "ipcSubnetMask");
            this.ipcSubnetMask.Name = "ipcSubnetMask";
            this.ipcSubnetMask.ReadOnly = false;
            // 
            // ipcLocalNetwork
            // 
            this.ipcLocalNetwork.AllowInternalTab = false;
            this.ipcLocalNetwork.AutoHeight = true;
            this.ipcLocalNetwork.BackColor = SystemColors.Window;
            this.ipcLocalNetwork.BorderStyle = BorderStyle.Fixed3D;
            this.ipcLocalNetwork.Cursor = Cursors.IBeam;
            resources.ApplyResources(this.ipcLocalNetwork, "ipcLocalNetwork");
            this.ipcLocalNetwork.Name = "ipcLocalNetwork";
            this.ipcLocalNetwork.ReadOnly = false;
            // 
            // frmLocalNetworkSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpLocalNetwork);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLocalNetworkSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.frmLocalNetworkSetting_Shown);
            this.grpLocalNetwork.ResumeLayout(false);
            this.grpLocalNetwork.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
