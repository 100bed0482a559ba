using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MimeTra;
using VPNManagementTool.Context;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン個別設定画面
    /// </summary>
    /// <remarks>
    /// Shows the key/value list of domain_config/get and saves the edited values with
    /// domain_config/regist. frmMain refreshes when this closes with OK.
    /// </remarks>
    public partial class frmDomainConfigSetting : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainConfigSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// サーバ応答エラー表示
        /// </summary>
        private void showResponseError(string apiUrl, string responseCode, Exception error)
        {
            if (error == null)
            {
                string message = ResponseMessageDA.GetMessage(apiUrl, responseCode);
                MessageBox.Show(message, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                HandleLog4Net.WriteError(string.Format("[ERROR]DomainConfigSetting message:{0}", message.Replace("\r\n", " ")));
            }
            else
            {
                MessageBox.Show(Properties.ErrorResource.Message_SetDomain_SetError, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError("[ERROR]DomainConfigSetting", error);
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDomainConfigSetting_Load(object sender, EventArgs e)
        {
            // OK stays off until the list has been read, so a failed read cannot overwrite the
            // settings with an empty list.
            btnOK.Enabled = false;
            try
            {
                GetDomainConfigResponse response = LibraryContext.Library.GetDomainConfig(UserContext.DomainName);
                if (response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
                {
                    showResponseError(response.ApiURL, response.Response.ResponseCode, null);
                    return;
                }

                if (response.DomainConfigInfoList != null)
                {
                    foreach (clsDomainConfigInfo info in response.DomainConfigInfoList)
                    {
                        dgvDomainConfig.Rows.Add(info.Key, info.Value);
                    }
                }
                btnOK.Enabled = true;
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]DomainConfigSetting_Load", ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited.
            dgvDomainConfig.EndEdit();

            List<clsDomainConfigInfo> configList = new List<clsDomainConfigInfo>();
            foreach (DataGridViewRow row in dgvDomainConfig.Rows)
            {
                clsDomainConfigInfo info = new clsDomainConfigInfo();
                info.Key = (string)row.Cells[colKey.Index].Value;
                info.Value = (row.Cells[colValue.Index].Value == null) ? string.Empty : row.Cells[colValue.Index].Value.ToString();
                configList.Add(info);
            }

            SetDomainConfigResponse response = null;
            Exception error = null;
            using (WaitForm waitForm = new WaitForm(WaitForm.Fadein.Slow, WaitForm.Frame.Window))
            {
                waitForm.ShowWaitForm(this, Properties.Resources.ProcMsg_Begin, delegate
                {
                    try
                    {
                        response = LibraryContext.Library.SetDomainOption(UserContext.DomainName, configList);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
            }

            if (error != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL, response == null ? null : response.Response.ResponseCode, error);
                // The dialog stays open with the edits.
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
