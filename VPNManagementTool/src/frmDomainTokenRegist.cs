/*
 * Runs the dialog for registering a domain token: it shows the domain name and the token expiry
 * interval, and takes a token typed by the user. On OK the trimmed token is written into the
 * clsDomainToken object passed to the constructor, and LibraryContext.Library.RegistDomainToken is
 * called through runWithWaitForm. The dialog closes with DialogResult.OK only when the response
 * code is E0000000. On any other result it shows an error and stays open.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン新規登録(トークン入力)画面
    /// </summary>
    public partial class frmDomainTokenRegist : BaseForm
    {
        #region メンバ変数

        /// <summary>
        /// 登録するドメインのトークン情報(ドメイン名、管理者ユーザID、パスワード)
        /// </summary>
        private clsDomainToken m_DomainToken = null;

        #endregion

        #region プロパティ

        /// <summary>
        /// トークンの有効期間(時間)。nullなら既定の有効期間を表示します
        /// </summary>
        public string TokenExpireInterval
        {
            // This property has a setter only, so the shown interval cannot be read back through
            // it.
            set
            {
                // A null or empty value shows DEFAULT_TOKEN_EXPIRE_INTERVAL; any other text, for
                // example "24", is shown exactly as given, with no numeric check.
                this.lblTokenExpireInterval.Text = string.IsNullOrEmpty(value) ? clsDomainToken.DEFAULT_TOKEN_EXPIRE_INTERVAL : value;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="domainToken">登録するドメインのトークン情報</param>
        public frmDomainTokenRegist(clsDomainToken domainToken)
        {
            // This call must come first, because the TokenExpireInterval setter below writes to a
            // label created here.
            InitializeComponent();
            this.m_DomainToken = domainToken;
            // Shows the default interval until a caller assigns a different value.
            this.TokenExpireInterval = null;
        }

        #endregion

        #region イベント

        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDomainTokenRegist_Load(object sender, EventArgs e)
        {
            // The domain name is read when the form loads, so it shows the token object as it is
            // at display time.
            this.lblDomainName.Text = this.m_DomainToken.DomainName;
        }

        /// <summary>
        /// OKボタン押下時の処理。トークンを登録し、成功したらOKで閉じます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // トークン未入力
            if (this.txtToken.Text.Trim().Length < 1)
            {
                MessageBox.Show(ErrorResource.Message_Domain_Token_Min, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The admin user id is logged here; the token itself is not.
            HandleLog4Net.WriteInfo(string.Format("[START]RegistDomainToken(DomainName={0},UserId={1})", this.m_DomainToken.DomainName, this.m_DomainToken.AdminUserId));
            // This writes into the caller's object before the call is made, so the token stays set
            // on it even if registration fails.
            this.m_DomainToken.Token = this.txtToken.Text.Trim();

            RegistDomainTokenResponse response = null;
            // The delegate returns nothing, so the response is captured through the closure; a
            // non-null exception marks failure.
            Exception registException = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.RegistDomainToken(this.m_DomainToken);
            });

            // Success needs both no exception and a response code equal to E0000000 as a string.
            if (registException != null || response.Response.ResponseCode != ResponseCommon.E0000000.ToString())
            {
                // When no response object came back, null is passed for both the URL and the code.
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  registException, ErrorResource.Message_NewDomain_RegistError, "RegistDomainToken");
                // The dialog stays open so the token can be entered again.
                return;
            }

            HandleLog4Net.WriteInfo("[END]RegistDomainToken");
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
            // The Cancel result is set here as well as in the designer, so closing from this
            // handler always reports Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
