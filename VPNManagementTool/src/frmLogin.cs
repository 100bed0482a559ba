/*
 * Runs the login dialog: btnOK_Click checks the three inputs, then calls the library's UserLogin
 * and, if that succeeds, GetUser inside a wait form, and stores the first user record and the
 * domain in the shared UserContext. A login result of E0320000, which the loop treats as an
 * expired domain token, opens the token registration dialog and retries the login until that
 * dialog is not confirmed. Success sets DialogResult to OK before closing, and frmLogin_FormClosed
 * replaces the main form with frmMain only in that case. The option button's menu opens the proxy
 * settings (which reinitialise the library) and the option settings, and the new-domain button
 * chains the registration dialogs.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MimeTra;
using VPNManagementTool.Context;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    /// <summary>
    /// ログイン画面
    /// </summary>
    public partial class frmLogin : BaseForm
    {
        #region メンバ変数

        /// <summary>
        /// ユーザログインAPIのレスポンス
        /// </summary>
        private UserLoginResponse m_LoginResponse = null;

        /// <summary>
        /// ユーザ情報取得APIのレスポンス
        /// </summary>
        private GetUserResponse m_UserResponse = null;

        /// <summary>
        /// ユーザーログイン処理+ユーザー情報取得APIが成功
        /// </summary>
        private bool m_LoginSuccess = false;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmLogin()
        {
            // Creates the controls and attaches the Load, FormClosed, button and menu handlers
            // defined in the designer part.
            InitializeComponent();
        }

        #endregion

        #region メソッド

        /// <summary>入力値チェックを行います</summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>入力値チェック結果。入力値OKならtrue、入力値NGならfalse</returns>
        private bool validateInputValue(out string errorMessage)
        {
            // Checks run in a fixed order and stop at the first failure, so the caller gets
            // exactly one message. errorMessage stays empty when the method returns true.
            errorMessage = string.Empty;

            //ドメイン名が未入力ならNGとする
            if (string.IsNullOrEmpty(this.txtDomainName.Text))
            {
                errorMessage = ErrorResource.Message_Empty_DomainName;
                return false;
            }

            //ユーザIDが未入力ならNGとする
            if (string.IsNullOrEmpty(this.txtUserID.Text))
            {
                errorMessage = ErrorResource.Message_Empty_UserID;
                return false;
            }

            //パスワードが未入力ならNGとする
            if (string.IsNullOrEmpty(this.txtPassword.Text))
            {
                errorMessage = ErrorResource.Message_Empty_Password;
                return false;
            }

            Regex regex = new Regex("^[0-9a-zA-Z!#$%&\\-^@._]+$");

            //ドメイン名が正規表現にマッチしない場合はNGとする
            if (!regex.IsMatch(this.txtDomainName.Text))
            {
                // Empty fields were already rejected above, so a failure here means a disallowed
                // character. The domain is checked before the user ID and the password.
                errorMessage = ErrorResource.Message_Value_DomainName;
                return false;
            }

            //ユーザIDが正規表現にマッチしない場合はNGとする
            if (!regex.IsMatch(this.txtUserID.Text))
            {
                errorMessage = ErrorResource.Message_Value_UserID;
                return false;
            }

            //パスワードが正規表現にマッチしない場合はNGとする
            if (!regex.IsMatch(this.txtPassword.Text))
            {
                errorMessage = ErrorResource.Message_Value_Password;
                return false;
            }

            return true;
        }

        #endregion

        #region イベント

        #region ログイン画面系

        /// <summary>
        /// ログイン画面のロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            string tVersion = "";
            tVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
            this.Text = this.Text + "   Ver." + tVersion;

            // ドメイン名、管理者ユーザID、記憶チェックボックスを記憶する設定値がTrueの場合,設定値から値を取得する。
            if (Settings.Default.LoginIsStorageInformation)
            {
                // Values are restored only when the remember flag was saved as true. The check box
                // is therefore always ticked on this path, and the fields keep their designer
                // values otherwise.
                this.txtDomainName.Text = Settings.Default.LoginDomainName;
                this.txtUserID.Text = Settings.Default.LoginUserID;
                this.chkMemory.Checked = Settings.Default.LoginIsStorageInformation;
            }

            // ドメイン新規登録ボタンの設定
            this.btnNewDomain.Enabled = true;
        }

        /// <summary>
        /// ログイン画面クローズ後のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed fires for every close, including Cancel, the window's close box and the
            // close after a proxy initialisation error. Only the DialogResult.OK set by a
            // successful login goes on to frmMain.
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            Context.AppContext.ChangeMainForm(new frmMain());
        }

        /// <summary>
        /// オプション設定キーを押すイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOption_Click(object sender, EventArgs e)
        {
            // Drops the context menu just below the button's lower-left corner.
            this.ctmsOption.Show(this.btnOption, new System.Drawing.Point(0, this.btnOption.Height));
        }

        /// <summary>
        /// プロキシ設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miProxySetting_Click(object sender, EventArgs e)
        {
            try
            {
                // ログ 開始
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[START]Login Proxy settings");

                // The result is copied while the dialog is still inside its using block. It starts
                // as No, so only an explicit OK from the proxy dialog reinitialises the library.
                DialogResult resutl = DialogResult.No;
                using (frmProxySetting proxySetting = new frmProxySetting())
                {
                    proxySetting.ShowDialog(this);
                    resutl = proxySetting.DialogResult;
                }

                if (resutl == DialogResult.OK)
                {
                    // プロキシタイプが直結で接続の場合
                    if (Settings.Default.ProxyConnectType == 0)
                    {
                        // A ProxyConnectType of 0 means a direct connection: the library is
                        // initialised against the configured authentication server with null as
                        // its second argument.
                        LibraryContext.Library.InitLib(Settings.Default.OptionAuthenticationServer, null);
                    }
                    else
                    {
                        // プロキシの設定を取扱う情報類
                        UserContext.ProxyInfo.HostName = Settings.Default.ProxyHostName;
                        UserContext.ProxyInfo.Port = Settings.Default.ProxyPortNo;
                        UserContext.ProxyInfo.User = Settings.Default.ProxyUser;
                        UserContext.ProxyInfo.Password = Settings.Default.ProxyPassword;
                        // Before this call, the saved host, port, user and password are copied
                        // into the shared UserContext.ProxyInfo, so later code sees the same proxy
                        // values the library was initialised with.
                        LibraryContext.Library.InitLib(UserContext.ProxyInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed library initialisation shows an error and closes the login form.
                // Because DialogResult is not OK here, FormClosed does not open frmMain.
                MessageBox.Show(VPNManagementTool.Properties.ErrorResource.Message_InitLibException, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("{0}:{1}", "[ERROR]Login Proxy settings InitLib", ErrorResource.Log_InitLibException), ex);
                this.Close();
            }
            finally
            {
                // ログ 終了
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[END]Login Proxy settings");
            }

        }

        /// <summary>
        /// オプション設定メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miOptionSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // ログ 開始
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[START]Login Option settings");

                // The option dialog's result is ignored, and any exception is only logged, so the
                // login form stays open.
                using (frmOptionSetting optionSetting = new frmOptionSetting())
                {
                    optionSetting.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Login Option settings", ex);
            }
            finally
            {
                // ログ 終了
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[END]Login Option settings");
            }
        }
        #endregion

        #region 処理(ログイン処理)押下系
        /// <summary>
        /// 処理(ログイン処理)押下時の処理。入力値OKなら認証処理を行います。認証OKならログイン情報画面へ遷移、NGならエラーダイアログを表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Created once, outside the retry loop, and refilled from the text boxes on each
            // token-expired pass before it is handed to the token dialog.
            clsDomainToken adminUser = new clsDomainToken();
            try
            {
                // 入力値のチェック
                string errorMessage;
                // Returning here skips both the START log and the END log, because the END log
                // follows the try/catch rather than sitting in a finally block.
                if (!this.validateInputValue(out errorMessage))
                {
                    MessageBox.Show(errorMessage, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // ログ 開始
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo(string.Format("[START]Login(DomainName={0},UserId={1})", this.txtDomainName.Text, this.txtUserID.Text));

                // Each pass logs in once. Any response code other than E0320000 leaves the loop.
                // For E0320000, the token dialog is shown, and confirming it repeats the login.
                // Any other dialog result ends the loop with the E0320000 response still stored,
                // and that case reaches the error branch below.
                do
                {
                    // The library's two exception types are captured inside the wait-form callback
                    // and rethrown after the wait form is disposed, so they reach the outer catch
                    // blocks only once the wait form is gone.
                    GetUserException exgu = null;
                    UserLogoutException exul = null;
                    // ウエイトフォーム
                    using (WaitForm wform = new WaitForm((WaitForm.Fadein)120, (WaitForm.Frame)2))
                    {
                        wform.ShowWaitForm(this, Resources.ProcMsg_Begin, () =>
                        {
                            try
                            {
                                this.m_LoginResponse = LibraryContext.Library.UserLogin(this.txtUserID.Text, this.txtPassword.Text, this.txtDomainName.Text);

                                // GetUser is called only after a successful login. m_LoginSuccess
                                // is set to true first and reset to false when GetUser returns an
                                // error code or an empty user list, so true means both calls
                                // succeeded and a user record was stored.
                                if (this.m_LoginResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
                                {
                                    // ユーザ情報を取得
                                    this.m_UserResponse = LibraryContext.Library.GetUser(this.txtDomainName.Text, this.txtUserID.Text);
                                    this.m_LoginSuccess = true;

                                    if (this.m_UserResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
                                    {
                                        if (this.m_UserResponse.UserInfoList != null && this.m_UserResponse.UserInfoList.Count > 0)
                                        {
                                            // Only the first entry of the returned list becomes
                                            // the current user.
                                            UserContext.UserInfo = this.m_UserResponse.UserInfoList[0];
                                        }
                                        else
                                        {
                                            this.m_LoginSuccess = false;
                                        }
                                    }
                                    else
                                    {
                                        this.m_LoginSuccess = false;
                                    }
                                }
                            }
                            catch (GetUserException gue)
                            {
                                exgu = gue;
                            }
                            catch (UserLogoutException ule)
                            {
                                exul = ule;
                            }
                        });
                    }
                    // If both exceptions were somehow recorded, the GetUserException is thrown
                    // first.
                    if (exgu != null)
                    {
                        throw exgu;
                    }
                    if (exul != null)
                    {
                        throw exul;
                    }

                    //トークン有効切れでない場合はループを抜ける
                    if (this.m_LoginResponse.Response.ResponseCode != ResponseCommon.E0320000.ToString())
                    {
                        // Leaves the loop for success and for every error other than an expired
                        // token. Both cases are then handled by the branch that starts at the
                        // check after the loop.
                        break;
                    }

                    // The remember-me settings are saved before the token dialog opens, so the
                    // domain and user ID are persisted even if that dialog is cancelled.
                    saveLoginSettings();
                    // ログイン画面入力値でトークンが切れた場合は、次の処理に
                    adminUser.DomainName = this.txtDomainName.Text;
                    adminUser.AdminUserId = this.txtUserID.Text;
                    adminUser.AdminUserPasswd = this.txtPassword.Text;

                } while (this.RegistDomainTokenDialog(adminUser, this.m_LoginResponse.TokenExpireInterval));

                // At this point the login code is either success or the last error, which includes
                // an E0320000 left over from a cancelled token dialog.
                if (this.m_LoginResponse.Response.ResponseCode == ResponseCommon.E0000000.ToString())
                {
                    // Login succeeded but the user lookup did not. The message is looked up from
                    // GetUser's API URL and code. This also covers the case of success with an
                    // empty user list, where the code passed is E0000000.
                    if (!this.m_LoginSuccess)
                    {
                        MessageBox.Show(ResponseMessageDA.GetMessage(this.m_UserResponse.ApiURL, this.m_UserResponse.Response.ResponseCode), Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        HandleLog4Net.WriteError(string.Format("{0}[{1}]{2}", "[ERROR]Login GetUser", this.m_UserResponse.Response.ResponseCode, ErrorResource.Log_UserLoginError));
                        HandleLog4Net.WriteInfo("[END]Login");
                        return;
                    }

                    // ドメイン名の保存
                    UserContext.DomainName = this.txtDomainName.Text;
                    //ログイン後に操作する対象ドメイン情報を消去する
                    UserContext.DomainTreeInfo = null;
                    // 端末のローカルネットワーク情報を読み込む
                    UserContext.LocalNetworkRoot = LocalNetwork.clsLocalNetworkRoot.loadLocalNetwork();
                    // VPNエリアが複数ある場合はエリア変更を有効にする
                    try
                    {
                        // Uses UserContext.DomainName, so the domain must be stored above before
                        // this call.
                        GetVPNAreasResponse areas = LibraryContext.Library.GetVpnAreaInfo(UserContext.DomainName);
                        // Area switching is enabled only on success with more than one area. One
                        // area gives false. If the call throws, the flag keeps its earlier value
                        // and the login still completes.
                        ClsPublic.blnAreaNmEnable = areas.Response.ResponseCode == ResponseCommon.E0000000.ToString()
                            && areas.VpnAreaList != null && areas.VpnAreaList.Count > 1;
                    }
                    catch (Exception ex)
                    {
                        HandleLog4Net.WriteError("[ERROR]Login GetVpnAreaInfo", ex);
                    }

                    // ドメイン名、管理者ユーザID、記憶チェックボックスの保存
                    saveLoginSettings();
                    // DialogResult must be OK before Close so that frmLogin_FormClosed switches
                    // the application to frmMain.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // The user-facing message is resolved from the login API URL and response
                    // code. In the log, CR/LF pairs become spaces so the entry stays on one line.
                    String message = ResponseMessageDA.GetMessage(this.m_LoginResponse.ApiURL, this.m_LoginResponse.Response.ResponseCode);
                    MessageBox.Show(message, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("{0}{1}", "[ERROR]Login UserLogin message:", message.Replace("\r\n", " ")));
                }

            }
            catch (GetUserException gue)
            {
                // Both library exceptions show the same message to the user. Only the log prefix
                // tells the GetUser failure apart from the UserLogin one.
                MessageBox.Show(Properties.ErrorResource.Message_UserLoginException, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("{0}:{1}", "[ERROR]Login GetUser", ErrorResource.Log_UserLoginException), gue);

            }
            catch (UserLogoutException ule)
            {
                MessageBox.Show(Properties.ErrorResource.Message_UserLoginException, Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("{0}:{1}", "[ERROR]Login UserLogin", ErrorResource.Log_UserLoginException), ule);
            }

            // ログ 終了
            VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[END]Login");
        }

        /// <summary>
        /// ログイン画面の情報保存
        /// </summary>
        /// <returns></returns>
        private void saveLoginSettings()
        {
            //設定値を保存
            Settings.Default.LoginIsStorageInformation = this.chkMemory.Checked;
            // The flag is always saved. When it is unticked, the stored domain and user ID are
            // cleared to empty strings, so the next Load has nothing to restore. The password is
            // never written to the settings.
            if (this.chkMemory.Checked)
            {
                Settings.Default.LoginDomainName = this.txtDomainName.Text;
                Settings.Default.LoginUserID = this.txtUserID.Text;
            }
            else
            {
                Settings.Default.LoginDomainName = string.Empty;
                Settings.Default.LoginUserID = string.Empty;
            }
            // Persists the user-scoped settings so they survive a restart.
            Settings.Default.Save();
        }
        #endregion

        #region キャンセル押下系
        /// <summary>
        /// キャンセル押下時の処理。ログイン画面を閉じます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel and makes it the form's
            // CancelButton. Setting it again keeps DialogResult away from OK, so FormClosed does
            // not open frmMain.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region 新規登録押下系

        /// <summary>
        /// 新規登録ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewDomain_Click(object sender, EventArgs e)
        {
            // Declared outside the try block so the finally block can dispose the dialog on every
            // path, including the early return on Cancel.
            frmDomainRegist domainRegist = null;
            try
            {
                // ログ 開始
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[START]NewDomain Dialog");

                domainRegist = new frmDomainRegist();
                // Only an explicit Cancel stops here. Any other result continues the registration
                // flow.
                if (DialogResult.Cancel == domainRegist.ShowDialog(this))
                {
                    return;
                }
                // Stays null when the registration dialog has no response object. The null is then
                // passed on to both the completion dialog and the token dialog.
                string tokenExpireInterval = null;
                if (null != domainRegist.GetRegistDomainResponse())
                {
                    tokenExpireInterval = domainRegist.GetRegistDomainResponse().TokenExpireInterval;
                }

                using (frmDomainProvisionalRegistComplete domainProvisionalRegistComp = new frmDomainProvisionalRegistComplete())
                {
                    domainProvisionalRegistComp.TokenExpireInterval = tokenExpireInterval;
                    domainProvisionalRegistComp.ShowDialog(this);
                }

                // The admin credentials entered during registration are used to register the
                // domain token. On success the login fields are prefilled with the new domain and
                // user ID, and the password box is left empty.
                clsDomainToken adminUser = domainRegist.GetAdminUserInfo();
                if (this.RegistDomainTokenDialog(adminUser, tokenExpireInterval))
                {
                    // ドメイン登録終了モーダル ここから
                    using (frmDomainRegistComplete regComp = new frmDomainRegistComplete())
                    {
                        regComp.ShowDialog(this);
                    }
                    //ドメイン登録終了モーダル ここまで
                    this.txtDomainName.Text = adminUser.DomainName;
                    this.txtUserID.Text = adminUser.AdminUserId;
                    this.txtPassword.Text = "";
                }

            }
            catch (Exception exp)
            {
                HandleLog4Net.WriteError("[ERROR]NewDomain Dialog", exp);
            }
            finally
            {
                if (domainRegist != null)
                {
                    domainRegist.Dispose();
                }
                // ログ 終了
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[END]NewDomain Dialog");
            }
        }

        /// <summary>
        /// ログイン画面、ドメイン新規登録(トークン変更)フォーム表示
        /// </summary>
        /// <returns>ドメイン実データのトークンを変更できたか。
        /// true：ドメイン用トークンを更新出来た
        /// false：ドメイン用トークンを更新せず離脱する</returns>
        private bool RegistDomainTokenDialog(clsDomainToken domainToken, string tokenExpireInterval)
        {
            // Returns true only when the token dialog closes with OK. An exception is logged and
            // gives false, which in btnOK_Click ends the retry loop.
            bool result = false;
            try
            {
                // ログ 開始
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[START]RegistDomainTokenDialog");

                using (frmDomainTokenRegist domainTokenRegist = new frmDomainTokenRegist(domainToken))
                {
                    domainTokenRegist.TokenExpireInterval = tokenExpireInterval;
                    // The interval is set before ShowDialog, so the dialog has it when it is first
                    // displayed.
                    if (DialogResult.OK == domainTokenRegist.ShowDialog(this))
                    {
                        result = true;
                    }
                }
            }
            catch (Exception exp)
            {
                HandleLog4Net.WriteError("[ERROR]RegistDomainTokenDialog", exp);
            }
            finally
            {
                // ログ 終了
                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("[END]RegistDomainTokenDialog");
            }

            return result;
        }

        #endregion

        #endregion
    }
}
