using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPNManagementTool.Context;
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
                    showResponseError(response.ApiURL, response.Response.ResponseCode, null,
                                      Properties.ErrorResource.Message_SetDomain_SetError, "DomainConfigSetting");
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
            Exception error = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetDomainOption(UserContext.DomainName, configList);
            });

            if (error != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  error, Properties.ErrorResource.Message_SetDomain_SetError, "DomainConfigSetting");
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
