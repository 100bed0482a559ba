/*
 * Edits an existing user. Load fills the fields from UserInfo, splitting FullName at its last
 * space, and offers the permission types from frmUserRegist.getPermTypeItems. OK runs
 * frmUserRegist's shared checks and sends a copy of the user through
 * LibraryContext.Library.SetUser inside a wait form. On success UserInfo is replaced by that copy
 * and the dialog closes with DialogResult.OK; on any failure an error is shown and the dialog
 * stays open. The caller must set UserInfo and CurrentUserType before the form loads, since Load
 * reads both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.EnumDatas.TypesHelper;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// 利用者情報（修正）画面
    /// </summary>
    public partial class frmUserInformation : BaseForm
    {
        #region field
        private string m_currentUserType;
        /// <summary>
        /// The user being edited; a successful OK replaces it with the sent copy, otherwise the
        /// caller's object is kept.
        /// </summary>
        private clsUserInfo m_userInfo;
        #endregion

        #region property
        /// <summary>
        /// 修正対象の利用者（OK後は NewUserId に新しい利用者ID）
        /// </summary>
        public clsUserInfo UserInfo
        {
            get { return m_userInfo; }
            set { m_userInfo = value; }
        }

        /// <summary>
        /// ログイン利用者の権限種別
        /// </summary>
        public string CurrentUserType
        {
            set { m_currentUserType = value; }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmUserInformation()
        {
            InitializeComponent();

            // The input method is off for the ID and address boxes; the ID must also match the
            // ASCII-only pattern checked on OK.
            this.txtUserID.ImeMode = ImeMode.Disable;
            this.txtEmail.ImeMode = ImeMode.Disable;
        }

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmUserInformation_Load(object sender, EventArgs e)
        {
            this.txtUserID.Text = m_userInfo.UserId;

            // FullName is "first last"; the last word is taken as the last name.
            string fullName = m_userInfo.FullName ?? String.Empty;
            // The index comes from the trimmed string, and both Substring calls below use that
            // same trimmed string. Example: " x y z " trims to "x y z", the last space is at 3, so
            // the first name is "x y" and the last name is "z"; "x" alone gives an empty last
            // name.
            int space = fullName.Trim().LastIndexOf(' ');
            if (space < 0)
            {
                this.txtFirstName.Text = fullName.Trim();
                this.txtLastName.Text = String.Empty;
            }
            else
            {
                this.txtFirstName.Text = fullName.Trim().Substring(0, space).Trim();
                this.txtLastName.Text = fullName.Trim().Substring(space + 1);
            }

            this.txtBelongsName.Text = m_userInfo.BelongsName;
            this.txtEmail.Text = m_userInfo.Email;

            // A null type, or any type other than the domain manager or administrator, yields an
            // empty list, which then falls into the single-item branch below.
            List<KeyValuePair<string, string>> items = frmUserRegist.getPermTypeItems(m_currentUserType);

            // A type the login user may not give (the domain manager's own) is shown alone and
            // cannot be changed.
            if (items.FindIndex(x => x.Key == m_userInfo.PermType) < 0)
            {
                items.Clear();
                items.Add(new KeyValuePair<string, string>(m_userInfo.PermType, UserPermTypeHelper.GetEnum(m_userInfo.PermType).GetValue()));
                this.cmbPermType.Enabled = false;
            }

            this.cmbPermType.DataSource = items;
            this.cmbPermType.DisplayMember = "Value";
            this.cmbPermType.ValueMember = "Key";
            this.cmbPermType.SelectedValue = m_userInfo.PermType;
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string message;
            string firstName = this.txtFirstName.Text.Trim();
            string lastName = this.txtLastName.Text.Trim();
            string belongsName = this.txtBelongsName.Text.Trim();
            string email = this.txtEmail.Text.Trim();

            // The old ID is passed so that keeping it skips the duplicate checks. The first
            // failing check wins and its message is shown.
            if (!frmUserRegist.validateUserId(this.txtUserID.Text, m_userInfo.UserId, out message) ||
                !frmUserRegist.validateUserProfile(firstName, lastName, belongsName, email, out message))
            {
                MessageBox.Show(this, message, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 送信用（NewUserId は利用者IDを変えたときだけ）
            clsUserInfo modifyUser = new clsUserInfo(m_userInfo);
            // The request carries no password; the caller's value is put back once the call
            // succeeds.
            modifyUser.UserPasswd = null;
            // This comparison is ordinal, while validation ignores case: "abc" edited to "ABC"
            // passes as unchanged yet is still sent as a new ID.
            modifyUser.NewUserId = this.txtUserID.Text != m_userInfo.UserId ? this.txtUserID.Text : null;
            modifyUser.FullName = frmUserRegist.joinFullName(firstName, lastName);
            modifyUser.BelongsName = belongsName;
            modifyUser.Email = email;
            modifyUser.PermType = this.cmbPermType.SelectedValue as string;

            SetUserResponse response = null;
            // A non-null return is an exception from this call; response may then still be null.
            Exception exception = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetUser(UserContext.DomainName, modifyUser);
            });

            // The || keeps response from being read when an exception came back.
            if (exception != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  exception, ErrorResource.Message_SetUser_SetError, "ModifyUser SetUser");
                return;
            }

            // The caller reads NewUserId as the user's ID from now on, changed or not.
            modifyUser.UserId = this.txtUserID.Text;
            modifyUser.NewUserId = this.txtUserID.Text;
            modifyUser.UserPasswd = m_userInfo.UserPasswd;
            // Only here is m_userInfo replaced, so Cancel or any failure leaves the caller's
            // object in UserInfo.
            m_userInfo = modifyUser;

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
