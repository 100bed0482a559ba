/*
 * Collects a new domain's administrator and contact details, checks them, and registers the domain
 * through LibraryContext.Library.RegistDomain. Load fills the country list from a data folder
 * taken from settings. OK runs validateInputValue, then createDomainInfo, then the server call
 * under runWithWaitForm. Only a success code stores the response and the administrator's domain,
 * ID and password in the two fields and closes with OK. A caller reads them through
 * GetRegistDomainResponse and GetAdminUserInfo, which return null until that happens; any failure
 * keeps the dialog open with the entries.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン新規登録画面
    /// </summary>
    public partial class frmDomainRegist : BaseForm
    {
        #region 定数

        /// <summary>ドメイン名の最小文字数</summary>
        private const int DOMAIN_NAME_MIN = 3;
        /// <summary>ドメイン名の最大文字数</summary>
        private const int DOMAIN_NAME_MAX = 32;
        /// <summary>管理者ユーザIDの最小文字数</summary>
        private const int USER_ID_MIN = 3;
        /// <summary>管理者ユーザIDの最大文字数</summary>
        private const int USER_ID_MAX = 32;
        /// <summary>パスワードの最小文字数</summary>
        private const int PASSWORD_MIN = 6;
        /// <summary>パスワードの最大文字数</summary>
        private const int PASSWORD_MAX = 32;
        /// <summary>メールアドレスの最大文字数</summary>
        private const int EMAIL_MAX = 255;
        /// <summary>姓・名の最大文字数</summary>
        private const int NAME_MAX = 50;
        /// <summary>会社名・部署名の最大文字数</summary>
        private const int COMPANY_AND_OR_DEPARTMENT_MAX = 100;

        /// <summary>
        /// ドメイン名・ユーザID・パスワードに使用できる文字。ログイン画面で受け付ける文字と同じにする
        /// </summary>
        private const string LOGIN_VALUE_PATTERN = "^[0-9a-zA-Z!#$%&\\-^@._]+$";

        #endregion

        #region メンバ変数

        /// <summary>
        /// ドメイン登録APIのレスポンス
        /// </summary>
        private RegistDomainResponse m_RegistDomainResponse = null;

        /// <summary>
        /// 登録したドメインの管理者情報
        /// </summary>
        private clsDomainToken m_AdminUserInfo = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainRegist()
        {
            InitializeComponent();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ドメイン登録APIのレスポンスを取得します
        /// </summary>
        /// <returns>レスポンス。登録していない場合はnull</returns>
        public RegistDomainResponse GetRegistDomainResponse()
        {
            // Set only just before DialogResult becomes OK, so this is non-null only after
            // ShowDialog has returned OK.
            return this.m_RegistDomainResponse;
        }

        /// <summary>
        /// 登録したドメインの管理者情報(ドメイン名、管理者ユーザID、パスワード)を取得します
        /// </summary>
        /// <returns>管理者情報。登録していない場合はnull</returns>
        public clsDomainToken GetAdminUserInfo()
        {
            // Holds the password as typed, copied from the validated input in btnOK_Click.
            return this.m_AdminUserInfo;
        }

        /// <summary>
        /// データフォルダのパスを取得します(相対パスは実行ファイルのフォルダからのパス)
        /// </summary>
        private string getDataDeployPath()
        {
            // A rooted setting such as C:\Data is returned unchanged.
            if (System.IO.Path.IsPathRooted(Settings.Default.UserAgreementDeployPath))
            {
                return Settings.Default.UserAgreementDeployPath;
            }
            // A relative setting such as Data becomes "<folder of the executing assembly>\Data".
            // This does not depend on the current working directory.
            string appPath = System.IO.Path.GetDirectoryName(
                   System.Reflection.Assembly.GetExecutingAssembly().Location);
            return appPath + @"\" + Settings.Default.UserAgreementDeployPath;
        }

        /// <summary>
        /// 文字数チェック
        /// </summary>
        /// <returns>min以上max以下ならtrue。maxが0以下なら上限なし</returns>
        private static bool checkLength(string value, int min, int max, string minMessage, string maxMessage, ref string errorMessage)
        {
            // The minimum is tested first; e.g. "ab" with min 3 yields minMessage, and 33
            // characters with max 32 yields maxMessage. A null message is passed only where that
            // bound cannot fail: a min of 0 never fails, and a max of 0 is never tested.
            if (value.Length < min)
            {
                errorMessage = minMessage;
                return false;
            }
            if (max > 0 && value.Length > max)
            {
                errorMessage = maxMessage;
                return false;
            }
            return true;
        }

        /// <summary>入力値チェックを行います</summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>入力値OKならtrue、入力値NGならfalse</returns>
        private bool validateInputValue(out string errorMessage)
        {
            // Fields are checked in screen order and only the first failure is reported.
            errorMessage = string.Empty;

            // ドメイン名
            if (!checkLength(this.txtDomainName.Text, DOMAIN_NAME_MIN, DOMAIN_NAME_MAX,
                ErrorResource.Message_NewDomain_DomainName_Min, ErrorResource.Message_NewDomain_DomainName_Max, ref errorMessage))
            {
                return false;
            }
            // The pattern is anchored at both ends, so every character must be a digit, an ASCII
            // letter or one of ! # $ % & - ^ @ . _. For example "a-b.c" passes and "ab c" fails on
            // the space.
            if (!Regex.IsMatch(this.txtDomainName.Text, LOGIN_VALUE_PATTERN))
            {
                errorMessage = ErrorResource.Message_Value_DomainName;
                return false;
            }

            // 管理者ユーザID
            if (!checkLength(this.txtUserID.Text, USER_ID_MIN, USER_ID_MAX,
                ErrorResource.Message_NewDomain_UserID_Min, ErrorResource.Message_NewDomain_UserID_Max, ref errorMessage))
            {
                return false;
            }
            if (!Regex.IsMatch(this.txtUserID.Text, LOGIN_VALUE_PATTERN))
            {
                errorMessage = ErrorResource.Message_NewDomain_UserID_NotUseChara;
                return false;
            }

            // パスワード・パスワード(確認)
            if (!checkLength(this.txtPassword.Text, PASSWORD_MIN, PASSWORD_MAX,
                ErrorResource.Message_NewDomain_Password_Min, ErrorResource.Message_NewDomain_Password_Max, ref errorMessage))
            {
                return false;
            }
            if (!Regex.IsMatch(this.txtPassword.Text, LOGIN_VALUE_PATTERN))
            {
                errorMessage = ErrorResource.Message_Value_Password;
                return false;
            }
            // The confirmation gets its own length check before the comparison. With "abcdef" and
            // "abc", Password2_Min is reported, not the mismatch message.
            if (!checkLength(this.txtPassword2.Text, PASSWORD_MIN, PASSWORD_MAX,
                ErrorResource.Message_NewDomain_Password2_Min, ErrorResource.Message_NewDomain_Password2_Max, ref errorMessage))
            {
                return false;
            }
            // The != comparison is ordinal and case-sensitive, so "Abcdef" against "abcdef" is a
            // mismatch.
            if (this.txtPassword.Text != this.txtPassword2.Text)
            {
                errorMessage = ErrorResource.Message_NewDomain_Password_Mismatch;
                return false;
            }

            // メールアドレス・メールアドレス(確認)
            if (!checkLength(this.txtEmail.Text, 1, EMAIL_MAX,
                ErrorResource.Message_NewDomain_Emai_Min, ErrorResource.Message_NewDomain_Emai_Max, ref errorMessage))
            {
                return false;
            }
            if (!checkLength(this.txtEmail2.Text, 1, EMAIL_MAX,
                ErrorResource.Message_NewDomain_Emai2_Min, ErrorResource.Message_NewDomain_Emai2_Max, ref errorMessage))
            {
                return false;
            }
            if (this.txtEmail.Text != this.txtEmail2.Text)
            {
                errorMessage = ErrorResource.Message_NewDomain_Emai_Mismatch;
                return false;
            }

            // 名・姓
            if (!checkLength(this.txtFirstName.Text, 1, NAME_MAX,
                ErrorResource.Message_NewDomain_FirstName_Min, ErrorResource.Message_NewDomain_FirstName_Max, ref errorMessage))
            {
                return false;
            }
            if (!checkLength(this.txtLastName.Text, 1, NAME_MAX,
                ErrorResource.Message_NewDomain_LastName_Min, ErrorResource.Message_NewDomain_LastName_Max, ref errorMessage))
            {
                return false;
            }

            // 会社名(必須)、会社名・部署名(任意)
            if (!checkLength(this.txtCompany.Text, 1, 0,
                ErrorResource.Message_NewDomain_Company_Min, null, ref errorMessage))
            {
                return false;
            }
            if (!checkLength(this.txtCompanyAndOrDepartment.Text, 0, COMPANY_AND_OR_DEPARTMENT_MAX,
                null, ErrorResource.Message_NewDomain_CompanyAndOrDepartment_Max, ref errorMessage))
            {
                return false;
            }

            // 国
            if (this.cmbCountry.SelectedItem == null)
            {
                errorMessage = ErrorResource.Message_NewDomain_Country_Min;
                return false;
            }

            // 都道府県・市区町村・電話番号
            if (!checkLength(this.txtPrefectures.Text, 1, 0,
                ErrorResource.Message_NewDomain_Prefectures_Min, null, ref errorMessage))
            {
                return false;
            }
            if (!checkLength(this.txtCities.Text, 1, 0,
                ErrorResource.Message_NewDomain_Cities_Min, null, ref errorMessage))
            {
                return false;
            }
            if (!checkLength(this.txtTelNo.Text, 1, 0,
                ErrorResource.Message_NewDomain_TelNo_Min, null, ref errorMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力値から登録するドメイン情報を作成します
        /// </summary>
        private clsDomainInfo createDomainInfo()
        {
            // The cast relies on this check having rejected a null selection and on the combo
            // holding only the CountryCodeData items added in Load.
            CountryCodeDA.CountryCodeData country = (CountryCodeDA.CountryCodeData)this.cmbCountry.SelectedItem;

            clsDomainInfo domainInfo = new clsDomainInfo();
            domainInfo.DomainName = this.txtDomainName.Text;
            domainInfo.AdminUserId = this.txtUserID.Text;
            domainInfo.AdminUserPasswd = this.txtPassword.Text;
            domainInfo.AdminEmail = this.txtEmail.Text;
            // First name A and last name B give "A B"; validation guarantees both parts have at
            // least one character.
            domainInfo.AdminFullName = this.txtFirstName.Text + " " + this.txtLastName.Text;
            domainInfo.CompanyName = this.txtCompany.Text;
            domainInfo.AdminBelongsName = this.txtCompanyAndOrDepartment.Text;
            // In the next statement, any UI language other than DOMAIN_LANGMODE_JA maps to
            // DOMAIN_LANGMODE_EN.
            domainInfo.TelNo = this.txtTelNo.Text;
            // 画面の表示言語をドメインの言語とする
            domainInfo.LanguageMode = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == clsDomainInfo.DOMAIN_LANGMODE_JA
                ? clsDomainInfo.DOMAIN_LANGMODE_JA : clsDomainInfo.DOMAIN_LANGMODE_EN;
            // The country code and both the English and Japanese country names come from the
            // selected entry. The state and city come from the text boxes.
            domainInfo.Address = new clsAddress();
            domainInfo.Address.CountryCode = country.CountryCode;
            domainInfo.Address.CountryNameEN = country.Name;
            domainInfo.Address.CountryNameJP = country.JPName;
            domainInfo.Address.StateOrProvince = this.txtPrefectures.Text;
            domainInfo.Address.City = this.txtCities.Text;
            return domainInfo;
        }

        #endregion

        #region イベント

        /// <summary>
        /// ロード。国の一覧を読み込みます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDomainRegist_Load(object sender, EventArgs e)
        {
            // A failure here is only logged. The combo then stays empty, and every OK that passes
            // the earlier fields stops at the country check.
            try
            {
                // CountryCode.bin is read from the data folder that also holds the user agreement.
                List<CountryCodeDA.CountryCodeData> countries = new CountryCodeDA(this.getDataDeployPath()).getList();
                this.cmbCountry.Items.AddRange(countries.ToArray());
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]NewDomain CountryCode", ex);
            }
        }

        /// <summary>
        /// OKボタン押下時の処理。入力値OKならドメインを登録します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string errorMessage;
            // Validation runs before any server call, and the first failing field's message is
            // shown.
            if (!this.validateInputValue(out errorMessage))
            {
                MessageBox.Show(errorMessage, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            clsDomainInfo domainInfo = this.createDomainInfo();
            // Only the domain name and user ID are logged, not the password.
            HandleLog4Net.WriteInfo(string.Format("[START]NewDomain Regist(DomainName={0},UserId={1})", domainInfo.DomainName, domainInfo.AdminUserId));

            RegistDomainResponse response = null;
            // The request is built above on the UI thread; only the server call runs here.
            Exception registException = runWithWaitForm(delegate
            {
                // The failure branch below is taken when runWithWaitForm returns an exception
                // instead of null.
                response = LibraryContext.Library.RegistDomain(domainInfo);
            });

            // When an exception comes back, || skips reading response.Response, and the arguments
            // below pass null when response is null. A completed call with any code other than
            // E0000000 also counts as a failure.
            if (registException != null || response.Response.ResponseCode != ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  registException, ErrorResource.Message_NewDomain_RegistError, "NewDomain Regist");
                // The dialog stays open so the entries can be corrected.
                return;
            }

            // The results are stored only on success, so after a failed attempt or a Cancel both
            // getters still return null.
            this.m_RegistDomainResponse = response;
            this.m_AdminUserInfo = new clsDomainToken();
            this.m_AdminUserInfo.DomainName = domainInfo.DomainName;
            this.m_AdminUserInfo.AdminUserId = domainInfo.AdminUserId;
            this.m_AdminUserInfo.AdminUserPasswd = domainInfo.AdminUserPasswd;
            HandleLog4Net.WriteInfo("[END]NewDomain Regist");

            // DialogResult is set before Close so that ShowDialog returns OK to the caller.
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
            // The designer also makes this button the form's CancelButton with DialogResult
            // Cancel, so Esc ends the dialog the same way and leaves both fields null.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
