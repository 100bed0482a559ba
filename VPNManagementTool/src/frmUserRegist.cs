/*
 * Registers a new user and holds the checks and helpers that the user information dialog also
 * calls. The caller sets CurrentUserType, which decides the permission types offered on Load. The
 * access button edits access settings in a frmUserAccessCfg dialog; the result is only kept in
 * m_vpnAccessCfg and m_accessSubDomainInfoList. OK validates the input, then in one wait-form run
 * registers the user with RegistUser and, only if that succeeded, writes the kept settings with
 * SetAccessCfg. A failed registration keeps the dialog open; after success it closes with OK, and
 * UserInfo returns the new user without its password.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// 利用者登録画面
    /// </summary>
    public partial class frmUserRegist : BaseForm
    {
        #region define
        /// <summary>
        /// IDとパスワードに使える文字（ログイン画面の入力チェックと同じ）
        /// </summary>
        internal const string ID_PASSWORD_PATTERN = @"^[0-9a-zA-Z!#$%&\-^@._]+$";
        /// <summary>
        /// These limits match the MaxLength values set on the corresponding text boxes in the
        /// designer.
        /// </summary>
        internal const int USER_ID_MAX = 32;
        internal const int PASSWORD_MAX = 32;
        // FullName is "first last" and the server keeps at most 30 characters of it.
        internal const int FIRST_NAME_MAX = 15;
        /// <summary>
        /// 15 plus the single space joinFullName inserts plus 14 gives 30.
        /// </summary>
        internal const int LAST_NAME_MAX = 14;
        internal const int BELONGS_NAME_MAX = 30;
        internal const int EMAIL_MAX = 200;
        #endregion

        #region field
        /// <summary>
        /// Read only by Load through getPermTypeItems; null leaves the permission list empty.
        /// </summary>
        private string m_currentUserType;
        /// <summary>
        /// Null until OK completes the registration; UserInfo returns it.
        /// </summary>
        private clsUserInfo m_userInfo;
        // アクセス媒体設定（利用者アクセス媒体画面の登録モードで編集）
        private string m_vpnAccessCfg;
        /// <summary>
        /// Null means not built yet; the access button and OK each create the empty list when they
        /// first need it.
        /// </summary>
        private List<clsAccessSubDomainInfo> m_accessSubDomainInfoList;
        #endregion

        #region property
        /// <summary>
        /// ログイン利用者の権限種別（付与できる権限種別を決める）
        /// </summary>
        public string CurrentUserType
        {
            set { m_currentUserType = value; }
        }

        /// <summary>
        /// 登録した利用者
        /// </summary>
        public clsUserInfo UserInfo
        {
            get { return m_userInfo; }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmUserRegist()
        {
            InitializeComponent();

            // The input method is turned off for the boxes whose content must match
            // ID_PASSWORD_PATTERN or hold an address.
            this.txtUserID.ImeMode = ImeMode.Disable;
            this.txtPassword.ImeMode = ImeMode.Disable;
            this.txtPassword2.ImeMode = ImeMode.Disable;
            this.txtEmail.ImeMode = ImeMode.Disable;
            this.txtEmail2.ImeMode = ImeMode.Disable;

            // Until the access settings dialog is used the new user gets no restriction and an
            // empty list per access point.
            m_vpnAccessCfg = "0";
            m_accessSubDomainInfoList = null;
        }

        #region 共通処理（利用者情報画面と共用）

        /// <summary>
        /// 付与できる権限種別の一覧（コード, 表示名）
        /// </summary>
        /// <param name="currentUserType">ログイン利用者の権限種別</param>
        internal static List<KeyValuePair<string, string>> getPermTypeItems(string currentUserType)
        {
            // Order matters: Load selects the last entry as the default, and that is the normal
            // user type added second.
            List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

            // Nobody gives the domain type; a domain manager or an administrator may give the
            // administrator and user types. A user (102) never reaches these dialogs.
            if (currentUserType == clsUserInfo.PERM_TYPE_DOMAIN_MANAGER ||
                currentUserType == clsUserInfo.PERM_TYPE_ADMINISTRATOR)
            {
                items.Add(new KeyValuePair<string, string>(clsUserInfo.PERM_TYPE_ADMINISTRATOR, UserPermType.Administrator.GetValue()));
                items.Add(new KeyValuePair<string, string>(clsUserInfo.PERM_TYPE_NORMAL_USER, UserPermType.User.GetValue()));
            }

            return items;
        }

        /// <summary>
        /// 利用者IDの入力チェック
        /// </summary>
        /// <param name="userId">新しい利用者ID</param>
        /// <param name="ownUserId">変更前の利用者ID（登録時:null）</param>
        internal static bool validateUserId(string userId, string ownUserId, out string errorMessage)
        {
            // The checks run in order. The first failure sets errorMessage and returns false; on
            // success the message stays empty.
            errorMessage = String.Empty;

            if (String.IsNullOrEmpty(userId))
            {
                errorMessage = ErrorResource.Message_NewUser_UserID_Min;
                return false;
            }
            if (userId.Length > USER_ID_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_UserID_Max;
                return false;
            }
            // The pattern is anchored at both ends, so every character must be a digit, an ASCII
            // letter or one of the listed symbols.
            if (!Regex.IsMatch(userId, ID_PASSWORD_PATTERN))
            {
                errorMessage = ErrorResource.Message_UserIDError_NotUseChara;
                return false;
            }

            // An unchanged ID needs no further check.
            if (ownUserId != null && String.Equals(userId, ownUserId, StringComparison.OrdinalIgnoreCase))
            {
                // The editing dialog passes the current ID here. Registration passes null, so
                // every duplicate check runs.
                return true;
            }

            // 既存の利用者ID（キャッシュ済みのドメインツリー）
            if (UserContext.DomainTreeInfo != null && UserContext.DomainTreeInfo.UserInfoList != null)
            {
                // Duplicates are looked up only in the cached domain tree and ignore case, so
                // "User1" is refused when "user1" exists. If the cache or its list is null, this
                // check is skipped.
                foreach (clsUserInfo user in UserContext.DomainTreeInfo.UserInfoList)
                {
                    if (String.Equals(userId, user.UserId, StringComparison.OrdinalIgnoreCase))
                    {
                        errorMessage = ErrorResource.Message_UserIDError_Overlap;
                        return false;
                    }
                }
            }

            // VPN端末のノードIDとの重複（VPNサーバ上で同じ名前空間）
            if (UserContext.DomainTreeInfo != null && UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList != null)
            {
                foreach (clsSubDomainIncludeVpnTermInfo subDomain in UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
                {
                    if (subDomain.VpnTermInfoList == null)
                    {
                        continue;
                    }
                    // Sub-domains without a terminal list are skipped. An ID equal to any
                    // terminal's NodeId, ignoring case, is refused with its own message.
                    foreach (clsVpnTermInfo vpnTerm in subDomain.VpnTermInfoList)
                    {
                        if (String.Equals(userId, vpnTerm.NodeId, StringComparison.OrdinalIgnoreCase))
                        {
                            errorMessage = ErrorResource.Message_UserIDError_UsedNodeID;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 氏名・所属・メールアドレスの入力チェック
        /// </summary>
        internal static bool validateUserProfile(string firstName, string lastName, string belongsName, string email, out string errorMessage)
        {
            errorMessage = String.Empty;

            // First and last names are required; the affiliation and address may be empty and are
            // only capped in length. Both callers pass trimmed text box values, so none is null.
            if (String.IsNullOrEmpty(firstName))
            {
                errorMessage = ErrorResource.Message_NewUser_FirstName_Min;
                return false;
            }
            if (firstName.Length > FIRST_NAME_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_FirstName_Max;
                return false;
            }
            if (String.IsNullOrEmpty(lastName))
            {
                errorMessage = ErrorResource.Message_NewUser_LastName_Min;
                return false;
            }
            if (lastName.Length > LAST_NAME_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_LastName_Max;
                return false;
            }
            if (belongsName.Length > BELONGS_NAME_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_CompanyAndOrDepartment_Max;
                return false;
            }
            if (email.Length > EMAIL_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_Email_Max;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 氏名（名 姓）
        /// </summary>
        internal static string joinFullName(string firstName, string lastName)
        {
            // The information dialog's Load splits this back at the last space: "x" and "y" become
            // "x y", which reads back as first "x" and last "y".
            return firstName + " " + lastName;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力値チェック
        /// </summary>
        private bool validateInputValue(out string errorMessage)
        {
            // Null as the old ID makes every duplicate check run. The ID is checked untrimmed, so
            // surrounding spaces fail the pattern.
            if (!validateUserId(this.txtUserID.Text, null, out errorMessage))
            {
                return false;
            }

            // The password is checked as typed, with no trimming, and must equal the confirmation
            // exactly.
            if (String.IsNullOrEmpty(this.txtPassword.Text))
            {
                errorMessage = ErrorResource.Message_NewUser_Password_Min;
                return false;
            }
            if (this.txtPassword.Text.Length > PASSWORD_MAX)
            {
                errorMessage = ErrorResource.Message_NewUser_Password_Max;
                return false;
            }
            // The new user must be able to log in with it, so the login screen's pattern applies.
            if (!Regex.IsMatch(this.txtPassword.Text, ID_PASSWORD_PATTERN))
            {
                errorMessage = ErrorResource.Message_Value_Password;
                return false;
            }
            if (this.txtPassword.Text != this.txtPassword2.Text)
            {
                errorMessage = ErrorResource.Message_SetPassword_ConfirmError;
                return false;
            }

            if (!validateUserProfile(this.txtFirstName.Text.Trim(), this.txtLastName.Text.Trim(),
                                     this.txtBelongsName.Text.Trim(), this.txtEmail.Text.Trim(), out errorMessage))
            {
                return false;
            }
            // Both addresses are compared after trimming, so a difference only in surrounding
            // spaces still matches.
            if (this.txtEmail.Text.Trim() != this.txtEmail2.Text.Trim())
            {
                errorMessage = ErrorResource.Message_User_Email_Mismatch;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力内容から利用者情報を作成
        /// </summary>
        private clsUserInfo createUserInfo()
        {
            // Builds the user from the current field values. It is used both to open the access
            // dialog and to build the user that is registered.
            clsUserInfo userInfo = new clsUserInfo();
            userInfo.UserId = this.txtUserID.Text;
            userInfo.UserPasswd = this.txtPassword.Text;
            userInfo.FullName = joinFullName(this.txtFirstName.Text.Trim(), this.txtLastName.Text.Trim());
            userInfo.BelongsName = this.txtBelongsName.Text.Trim();
            userInfo.Email = this.txtEmail.Text.Trim();
            // Null when the combo has no entries.
            userInfo.PermType = this.cmbPermType.SelectedValue as string;

            return userInfo;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Load
        /// </summary>
        private void frmUserRegist_Load(object sender, EventArgs e)
        {
            this.cmbPermType.DataSource = getPermTypeItems(m_currentUserType);
            this.cmbPermType.DisplayMember = "Value";
            this.cmbPermType.ValueMember = "Key";

            // 一般利用者を既定にする
            if (this.cmbPermType.Items.Count > 0)
            {
                // With the two entries from getPermTypeItems, index 1 is the normal user type;
                // with an empty list nothing is selected.
                this.cmbPermType.SelectedIndex = this.cmbPermType.Items.Count - 1;
            }
        }

        /// <summary>
        /// アクセス媒体設定ボタンクリック
        /// </summary>
        private void btnAccessCfg_Click(object sender, EventArgs e)
        {
            try
            {
                // Built the first time the access dialog opens, so the dialog always gets a list
                // to edit.
                if (m_accessSubDomainInfoList == null)
                {
                    m_accessSubDomainInfoList = frmUserAccessCfg.createEmptyAccessSubDomainInfoList();
                }

                // The settings are only kept here; they are written with the user on OK.
                using (frmUserAccessCfg dialog = new frmUserAccessCfg(createUserInfo(), m_vpnAccessCfg, m_accessSubDomainInfoList))
                {
                    // Only OK copies the dialog's values back; cancelling keeps the earlier
                    // settings.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        m_vpnAccessCfg = dialog.VpnAccessCfg;
                        m_accessSubDomainInfoList = dialog.AccessSubDomainInfoList;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including building the empty list, is reported, and the kept
                // settings stay as they were.
                showResponseError(null, null, ex, ErrorResource.Message_NewUserAccessCfg_SettingError, "NewUser AccessCfg");
            }
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string message;
            if (!this.validateInputValue(out message))
            {
                MessageBox.Show(this, message, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // The empty list is read here on the UI thread, since a failed read shows its own
                // message box.
                if (m_accessSubDomainInfoList == null)
                {
                    // Gives SetAccessCfg below a list even when the access dialog was never
                    // opened; if building it fails, nothing is registered.
                    m_accessSubDomainInfoList = frmUserAccessCfg.createEmptyAccessSubDomainInfoList();
                }
            }
            catch (Exception ex)
            {
                showResponseError(null, null, ex, ErrorResource.Message_NewUser_RegistError, "NewUser AccessSubDomainInfo");
                return;
            }

            // Built once, so the same values are sent to RegistUser and later kept as the result.
            clsUserInfo userInfo = createUserInfo();
            RegistUserResponse registResponse = null;
            SetAccessCfgResponse accessCfgResponse = null;
            Exception accessCfgException = null;

            Exception registException = runWithWaitForm(delegate
            {
                // 利用者登録
                registResponse = LibraryContext.Library.RegistUser(UserContext.DomainName, userInfo);

                // Without a successful registration the access settings are not sent, and
                // accessCfgResponse stays null.
                if (registResponse.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
                {
                    return;
                }

                // 利用者のアクセス媒体設定
                try
                {
                    // Only the ID is set on the user passed to SetAccessCfg.
                    clsUserInfo accessUser = new clsUserInfo();
                    accessUser.UserId = userInfo.UserId;
                    accessCfgResponse = LibraryContext.Library.SetAccessCfg(UserContext.DomainName, accessUser, m_vpnAccessCfg, m_accessSubDomainInfoList);
                }
                catch (Exception ex)
                {
                    // Caught here so that an access failure does not come back as registException.
                    // That would keep the dialog open for a user who already exists.
                    accessCfgException = ex;
                }
            });

            // 登録失敗時は画面を閉じない
            if (registException != null || registResponse.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                // registResponse can be null only when registException is set. A null result from
                // RegistUser throws at the response-code check and is returned as that exception.
                showResponseError(registResponse == null ? null : registResponse.ApiURL,
                                  registResponse == null ? null : registResponse.Response.ResponseCode,
                                  registException, ErrorResource.Message_NewUser_RegistError, "NewUser Regist");
                return;
            }

            // The user exists from here on, so a failed access setting is reported and the
            // dialog still closes with OK.
            if (accessCfgException != null || accessCfgResponse.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(accessCfgResponse == null ? null : accessCfgResponse.ApiURL,
                                  accessCfgResponse == null ? null : accessCfgResponse.Response.ResponseCode,
                                  accessCfgException, ErrorResource.Message_NewUserAccessCfg_SettingError, "NewUser AccessCfg");
            }

            // The password is not kept in the tree cache.
            userInfo.UserPasswd = null;
            // Set only on success; the caller reads it through UserInfo after DialogResult.OK.
            m_userInfo = userInfo;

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
