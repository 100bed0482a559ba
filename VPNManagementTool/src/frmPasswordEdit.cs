/*
 * Changes the password of the user passed in through UserInfo. UserInfo must be set before the
 * form loads, because Load reads its UserId and FullName. OK checks the new password against the
 * registration pattern and against the confirmation field. It then sends SetPassword with a
 * separate object holding only the id and the new password. Only after a successful response is
 * the new password copied into the caller's object, which the caller can read after an OK result.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// パスワード変更画面
    /// </summary>
    public partial class frmPasswordEdit : BaseForm
    {
        #region field
        /// <summary>
        /// Owned by the caller, and updated in place on success.
        /// </summary>
        private clsUserInfo m_userInfo;
        #endregion

        #region property
        /// <summary>
        /// 対象の利用者（OK後は UserPasswd に新しいパスワード）
        /// </summary>
        public clsUserInfo UserInfo
        {
            get { return m_userInfo; }
            set { m_userInfo = value; }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmPasswordEdit()
        {
            InitializeComponent();

            // With IME off, keystrokes go straight into the masked boxes without composition.
            this.txtPassword.ImeMode = ImeMode.Disable;
            this.txtPassword2.ImeMode = ImeMode.Disable;
        }

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmPasswordEdit_Load(object sender, EventArgs e)
        {
            this.txtUserID.Text = m_userInfo.UserId;
            this.txtFullName.Text = m_userInfo.FullName;
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The password must pass the login screen's check, so an empty one fails here too.
            if (!Regex.IsMatch(this.txtPassword.Text, frmUserRegist.ID_PASSWORD_PATTERN))
            {
                MessageBox.Show(this, ErrorResource.Message_Value_Password, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An exact comparison with no trimming, so a trailing space in one box fails the
            // check.
            if (this.txtPassword.Text != this.txtPassword2.Text)
            {
                MessageBox.Show(this, ErrorResource.Message_SetPassword_ConfirmError, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A separate object means a failed call leaves the caller's UserPasswd untouched.
            clsUserInfo passwordUser = new clsUserInfo();
            passwordUser.UserId = m_userInfo.UserId;
            passwordUser.UserPasswd = this.txtPassword.Text;

            SetPasswordResponse response = null;
            Exception exception = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetPassword(UserContext.DomainName, passwordUser);
            });

            // A non-null exception short-circuits the check, so response is read only when the
            // call itself did not throw.
            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_SetPassword_SetError, "ChangeUserPassword SetPassword");
                return;
            }

            // The old password is replaced only here, after success.
            m_userInfo.UserPasswd = passwordUser.UserPasswd;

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
