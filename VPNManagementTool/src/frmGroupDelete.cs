/*
 * Runs the confirmation dialog for deleting a group. It shows the group's name read-only, then on
 * OK checks that the group has a number. It then calls DeleteGroup for the current user's domain
 * through runWithWaitForm. The dialog closes with OK only on response code E0000000; otherwise it
 * shows an error and stays open.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// グループ削除（確認）画面
    /// </summary>
    public partial class frmGroupDelete : BaseForm
    {
        #region field
        /// <summary>
        /// Holds the group to delete; it is set once by the constructor and read on Load and on OK.
        /// </summary>
        private clsGroupInfo m_groupInfo;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="groupInfo">削除対象のグループ</param>
        public frmGroupDelete(clsGroupInfo groupInfo)
        {
            InitializeComponent();

            m_groupInfo = groupInfo;
        }

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmGroupDelete_Load(object sender, EventArgs e)
        {
            this.txtGroupName.Text = m_groupInfo.GroupName;
        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A group without a number cannot be named to the server.
            if (String.IsNullOrEmpty(m_groupInfo.GroupNo))
            {
                // The message box is owned by this dialog, so it stays in front of it.
                MessageBox.Show(this, ErrorResource.Message_NewGroup_DeleteTargetError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DeleteGroupResponse response = null;
            Exception exception = runWithWaitForm(delegate
            {
                // The domain comes from UserContext, not from the group object.
                response = LibraryContext.Library.DeleteGroup(UserContext.DomainName, m_groupInfo);
            });

            // A missing response is treated the same as an error code.
            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_NewGroup_DeleteError, "DeleteGroup");
                return;
            }

            // OK is returned only after the server has confirmed the deletion.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
