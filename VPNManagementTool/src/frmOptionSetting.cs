/*
 * Edits four saved options: the authentication server, the terminal status update interval, and
 * the minimize and logout flags. The constructor fills the interval combo with key/text pairs
 * shown by their text. Load copies the stored values into the controls. OK writes them back, saves
 * them and reinitializes the library with the server. Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.TypesHelper;
using VPNManagementTool.Properties;

namespace VPNManagementTool
{
    /// <summary>
    /// オプション設定画面
    /// </summary>
    public partial class frmOptionSetting : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmOptionSetting()
        {
            InitializeComponent();

            // 端末ステータス更新間隔の選択肢
            this.cmbVpnTermStateUpdateInterval.DisplayMember = "Value";
            // Load picks the item by value equality, so GetItem must return a pair whose key and
            // text both match one added here.
            foreach (KeyValuePair<int, string> item in VpnTermStateUpdateIntervalHelper.GetListItems())
            {
                this.cmbVpnTermStateUpdateInterval.Items.Add(item);
            }
        }

        #region イベント

        /// <summary>
        /// ロード。保存されている設定値を表示します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmOptionSetting_Load(object sender, EventArgs e)
        {
            this.txtAuthenticationServer.Text = Settings.Default.OptionAuthenticationServer;
            // An interval that is not in the list shows as "none", the same fallback frmMain uses.
            this.cmbVpnTermStateUpdateInterval.SelectedItem = VpnTermStateUpdateIntervalHelper.GetItem(
                VpnTermStateUpdateIntervalHelper.GetEnum(Settings.Default.VpnTermStateUpdateIntervalMinute.ToString()));
            this.chkIsMinimized.Checked = Settings.Default.OptionIsMinimized;
            this.chkIsLogout.Checked = Settings.Default.OptionIsLogout;
        }

        /// <summary>
        /// OKボタン押下時の処理。設定値を保存します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Settings.Default.OptionAuthenticationServer = this.txtAuthenticationServer.Text.Trim();
            // With no item selected, the stored interval is kept.
            if (this.cmbVpnTermStateUpdateInterval.SelectedItem != null)
            {
                // The pair's Key is the value stored as the interval in minutes.
                Settings.Default.VpnTermStateUpdateIntervalMinute = ((KeyValuePair<int, string>)this.cmbVpnTermStateUpdateInterval.SelectedItem).Key;
            }
            Settings.Default.OptionIsMinimized = this.chkIsMinimized.Checked;
            Settings.Default.OptionIsLogout = this.chkIsLogout.Checked;
            // The values are persisted only by this Save. The Settings assignments above change
            // only the in-memory copy.
            Settings.Default.Save();

            // 認証サーバーの変更を次のAPI呼び出しから反映する(プロキシ設定はそのまま)
            LibraryContext.Library.InitLib(Settings.Default.OptionAuthenticationServer);

            // The caller can tell from OK that settings and the library were updated.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the settings untouched.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
