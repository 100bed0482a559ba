/*
 * Confirmation dialog that shows one user's details in read-only boxes and, on OK, asks the
 * library to delete that user in the current domain. It closes with OK only when the API replies
 * with the success code. Callers must open it through the ShowDialog overload that takes the user,
 * because that overload stores the user that the OK handler reads.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// 利用者削除（確認）画面
    /// </summary>
    public partial class frmUserDelete : BaseForm
    {
        #region define
        /// <summary>
        /// VPN接続中の利用者も切断して削除する（API のフラグは "0"/"1"）
        /// </summary>
        private const string FORCE_DELETE = "1";
        #endregion

        #region field
        /// <summary>
        /// Set only by ShowDialog(owner, userInfo); btnOK_Click reads it, so opening the form any
        /// other way leaves it null.
        /// </summary>
        private clsUserInfo m_userInfo;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmUserDelete()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 削除対象の利用者を表示して確認する
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="userInfo">削除対象の利用者</param>
        /// <returns>OK:削除した</returns>
        public DialogResult ShowDialog(IWin32Window owner, clsUserInfo userInfo)
        {
            m_userInfo = userInfo;

            this.txtUserID.Text = userInfo.UserId;
            this.txtFullName.Text = userInfo.FullName;
            this.txtBelongsName.Text = userInfo.BelongsName;
            this.txtEmail.Text = userInfo.Email;

            return this.ShowDialog(owner);
        }

        #region イベントハンドラ

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only UserId is copied into the request; other fields keep their defaults.
            clsUserInfo deleteUser = new clsUserInfo();
            deleteUser.UserId = m_userInfo.UserId;

            // Stays null if the delegate never finishes its assignment.
            DeleteUserResponse response = null;
            Exception exception = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.DeleteUser(UserContext.DomainName, deleteUser, FORCE_DELETE);
            });

            // Short-circuit evaluation reaches response only when no exception came back; any code
            // other than E0000000 counts as failure.
            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_DeleteUser_DeleteError, "DeleteUser");
                // The dialog stays open, so the user can retry or cancel.
                return;
            }

            // OK is what tells the caller the deletion succeeded.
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
