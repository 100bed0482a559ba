/*
 * Wraps an authentication server and a local VPN client behind one class. Every server call builds
 * a new data-access object around the shared authServerAccessInfo and runs under a static web
 * lock, while VPN commands run under a second static lock and read vpnAccessInfo. UserLogin stores
 * the session, user, password and domain that later requests and the VPN credential defaults rely
 * on, and InitVPNClient fills in the adapter values that ConnectVPN and ResumeRoute pass on.
 * ConnectVPN saves the connection info AES-encrypted as VpnConnectInfo.bin beside the assembly,
 * keyed by Common.ai and Common.ak; the constructor and ResetRoute read it back and DisconnectVPN
 * deletes it. Many server calls catch a session-timeout exception, try to disconnect the VPN, and
 * then rethrow it, and the static InitializeFirst and InitializeSecond build the Common key
 * strings that the encryption and password decryption use.
 */
using System;
using System.Collections.Generic;
using System.Net; // ICredentials
using System.Security.Cryptography.X509Certificates;
using System.Net.Security; // RemoteCertificateValidationCallback
using System.IO;
using System.Reflection;

using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataAccess.Auth;
using VPNManagementToolLib.DataAccess.VPN;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;



namespace VPNManagementToolLib {

  /// <summary>
  /// VPN接続ユーティリティライブラリ
  /// </summary>
  public class VPNManagementToolLibrary {


    // グローバル同期オブジェクト
    private static object ExcWebClientLockObj = new object();

    // グローバル同期オブジェクト
    private static object ExcVpnCmdLockObj = new object();

    // グローバル同期オブジェクト
    private static object ExcInitLib = new object();

    // 暗号化キー付加文字列
    private const string INIT_CODE_KEY1_TOP = "Vq7mR2xA";
    /// <summary>
    /// These fragments are joined onto Common.pv, ai, pk and ak. InitializeFirst puts the KEY1 and
    /// KEY2 TOP parts in front and the KEY3 and KEY4 END parts behind, and InitializeSecond adds
    /// the other half of each pair, so each field ends up as TOP + original value + END.
    /// </summary>
    private const string INIT_CODE_KEY1_END = "Lp9tW4kZ";
    private const string INIT_CODE_KEY2_TOP = "Hd3sN8cE";
    private const string INIT_CODE_KEY2_END = "Ty6gB1fQ";
    private const string INIT_CODE_KEY3_TOP = "Mx5vJ7nP";
    private const string INIT_CODE_KEY3_END = "rK2wC9hU";
    private const string INIT_CODE_KEY4_TOP = "Gz8yD4qS";
    private const string INIT_CODE_KEY4_END = "aF1eX6tL";

    // HTTPS証明書検証機能の有効 / 無効フラグ
    private bool isCertificateValidation;

    // VPN接続情報
    VPNManagementToolLib.DataModel.VPN.clsVpnConnectInfo vpnConnectInfo;

    // サーバアクセス情報
    clsAuthServerAccessInfo authServerAccessInfo = new clsAuthServerAccessInfo();

    // VPN接続アクセス情報
    clsVpnAccessInfo vpnAccessInfo = new clsVpnAccessInfo();



    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="isCertificateValidation">HTTPS証明書検証機能の有効 / 無効　true：有効 / false：無効</param>
    public VPNManagementToolLibrary(bool isCertificateValidation = false) {

      // Only this constructor reads the flag; no other member of the class looks at it.
      this.isCertificateValidation = isCertificateValidation;

      // HTTPS証明書検証機能無効の場合、証明書コールバックを登録する。
      if (!this.isCertificateValidation && ServicePointManager.ServerCertificateValidationCallback == null) {
        // ServicePointManager's callback is process-wide, so it is added only when none is
        // registered yet. A second instance, or one built with true, leaves whatever callback is
        // already in place.
        ServicePointManager.ServerCertificateValidationCallback +=
          new RemoteCertificateValidationCallback(OnRemoteCertificateValidationCallback);
      }

      // Restores the connection info from an earlier ConnectVPN so that DisconnectVPN and
      // ResetRoute in a new instance can work on it. Decryption uses whatever Common.ai and
      // Common.ak hold at this moment, and these must match the values used when the file was
      // saved.
      try {
        // The path is the executing assembly's folder joined with a backslash. ConnectVPN,
        // DisconnectVPN and ResetRoute build exactly the same path, so the name must stay in step
        // across all four.
        string path = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "VpnConnectInfo.bin");
        if (File.Exists(path)) {
          // The deserialized object replaces the field only on success; the field starts out null
          // when the file is absent.
          vpnConnectInfo = (clsVpnConnectInfo)Common.XmlDeserializeWithAesDecrypt(path, typeof(clsVpnConnectInfo), Common.ai, Common.ak);
        }
      }
      catch {
        // Any read, decrypt or deserialize failure leaves the instance with no saved connection,
        // the same state as when the file does not exist.
        vpnConnectInfo = null;
      }
 
    }



    /// <summary>
    /// 証明書コールバック
    /// </summary>
    private static bool OnRemoteCertificateValidationCallback(
          object sender
        , X509Certificate certificate
        , X509Chain chain
        , SslPolicyErrors sslPolicyErrors) {

      // Accepts the server certificate only when SSL policy checks reported nothing. For example,
      // a name mismatch or an untrusted chain makes this return false, and the HTTPS request is
      // then refused.
      return sslPolicyErrors == SslPolicyErrors.None;
    }


    /// <summary>
    /// 初回VPN情報を初期化する
    /// </summary>
    public static void InitializeFirst() {

      // Shares one static lock with InitializeSecond, so the check-then-assign steps on the shared
      // Common fields never interleave between threads.
      lock (VPNManagementToolLibrary.ExcInitLib) {

        // 暗号化キー1
        if (Common.pv != null &&
            Common.pv.Length > 0) {
          // Only the first character is compared, so a repeated call adds KEY1_TOP just once. A
          // value that already begins with that same character is left without the prefix.
          if (Common.pv[0] != INIT_CODE_KEY1_TOP[0]) {
            Common.pv = INIT_CODE_KEY1_TOP + Common.pv;
          }
        }
        else {
          // For null or empty input the fragment alone becomes the value. With pv null, running
          // InitializeFirst then InitializeSecond gives KEY1_TOP + KEY1_END. With these constants
          // the reverse order yields the same string, because each guard inspects the opposite end
          // of the string.
          Common.pv = INIT_CODE_KEY1_TOP;
        }

        // 暗号化キー2
        if (Common.ai != null &&
            Common.ai.Length > 0) {
          // Same first-character guard for ai. ai is also one of the two keys for
          // VpnConnectInfo.bin, so changing these fragments makes files saved earlier fail to
          // decrypt.
          if (Common.ai[0] != INIT_CODE_KEY2_TOP[0]) {
            Common.ai = INIT_CODE_KEY2_TOP + Common.ai;
          }
        }
        else {
          Common.ai = INIT_CODE_KEY2_TOP;
        }

        // 暗号化キー3
        if (Common.pk != null &&
            Common.pk.Length > 0) {
          // In this method pk and ak receive their fragment at the end, guarded by a
          // last-character check only.
          if (Common.pk[Common.pk.Length - 1] != INIT_CODE_KEY3_END[INIT_CODE_KEY3_END.Length - 1]) {
            Common.pk = Common.pk + INIT_CODE_KEY3_END;
          }
        }
        else {
          // With pk null, the END fragment alone is stored; InitializeSecond later puts KEY3_TOP
          // in front of it.
          Common.pk = INIT_CODE_KEY3_END;
        }

        // 暗号化キー4
        if (Common.ak != null &&
            Common.ak.Length > 0) {
          // ak pairs with ai as the key material for the saved connection file.
          if (Common.ak[Common.ak.Length - 1] != INIT_CODE_KEY4_END[INIT_CODE_KEY4_END.Length - 1]) {
            Common.ak = Common.ak + INIT_CODE_KEY4_END;
          }
        }
        else {
          Common.ak = INIT_CODE_KEY4_END;
        }
      }
    }


    /// <summary>
    /// 二回目VPN情報を初期化する
    /// </summary>
    public static void InitializeSecond() {

      // Completes the strings that InitializeFirst started by attaching the opposite halves. It
      // runs under the same static lock, so the two methods cannot overlap.
      lock (VPNManagementToolLibrary.ExcInitLib) {

        // 暗号化キー1
        if (Common.pv != null &&
            Common.pv.Length > 0) {
          // Last-character guard: once pv ends with KEY1_END's final character, further calls
          // leave it unchanged.
          if (Common.pv[Common.pv.Length - 1] != INIT_CODE_KEY1_END[INIT_CODE_KEY1_END.Length - 1]) {
            Common.pv = Common.pv + INIT_CODE_KEY1_END;
          }
        }
        else {
          Common.pv = INIT_CODE_KEY1_END;
        }

        // 暗号化キー2
        if (Common.ai != null &&
            Common.ai.Length > 0) {
          // Here ai gets its END fragment appended, the counterpart of the prefix that
          // InitializeFirst added.
          if (Common.ai[Common.ai.Length - 1] != INIT_CODE_KEY2_END[INIT_CODE_KEY2_END.Length - 1]) {
            Common.ai = Common.ai + INIT_CODE_KEY2_END;
          }
        }
        else {
          Common.ai = INIT_CODE_KEY2_END;
        }

        // 暗号化キー3
        if (Common.pk != null &&
            Common.pk.Length > 0) {
          // pk now gets its prefix. With pk null before both calls, the result is KEY3_TOP +
          // KEY3_END whichever method runs first: the first call stores one fragment, and the
          // other call's guard sees a different end character.
          if (Common.pk[0] != INIT_CODE_KEY3_TOP[0]) {
            Common.pk = INIT_CODE_KEY3_TOP + Common.pk;
          }
        }
        else {
          Common.pk = INIT_CODE_KEY3_TOP;
        }

        // 暗号化キー4
        if (Common.ak != null &&
            Common.ak.Length > 0) {
          // Same for ak. DecryptVpnClientConnectPassword uses pv and pk, and the file encryption
          // uses ai and ak, so both results depend on both initializers having run.
          if (Common.ak[0] != INIT_CODE_KEY4_TOP[0]) {
            Common.ak = INIT_CODE_KEY4_TOP + Common.ak;
          }
        }
        else {
          Common.ak = INIT_CODE_KEY4_TOP;
        }
      }
    }


    /// <summary>
    /// ライブラリを初期化する（VPN情報指定有）
    /// </summary>
    /// <param name="authServerHost">認証サーバーのURL（認証サーバー一覧DBに登録されているURL）</param>
    /// <param name="proxyInfo">プロキシサーバ情報</param>
    /// <param name="vpncmdDeployPath">vpncmdコマンド配置ディレクトリパス</param>
    /// <param name="vpnclientConnectionPassword">VPNクライアント接続パスワード</param>
    /// <param name="vlanAdapterName">NIC名</param>
    /// <param name="commandRetryCount">Vpncmdコマンド接続リトライ回数</param>
    /// <param name="commandRetryIntervalMS">Vpncmdコマンド接続リトライ間隔</param>
    public void InitLib(string authServerHost, clsProxyInfo proxyInfo, string vpncmdDeployPath, string vpnclientConnectionPassword
                                                                                     , string vlanAdapterName, int commandRetryCount = 3, int commandRetryIntervalMS = 1000) {

      // 認証サーバー情報初期化
      this.InitLib(authServerHost);

      // プロキシ情報初期化
      this.InitLib(proxyInfo);


      // VPN情報初期化
      vpnAccessInfo.vpncmdDeployDirectoryPath = vpncmdDeployPath;
      // The VPN settings are stored exactly as given after the server and proxy overloads have
      // run. The retry defaults are 3 attempts and 1000 ms, and no range check is made here.
      vpnAccessInfo.vpnclientConnectionPassword = vpnclientConnectionPassword;
      vpnAccessInfo.CommandRetryCount = commandRetryCount;
      vpnAccessInfo.CommandRetryIntervalMS = commandRetryIntervalMS;
      vpnAccessInfo.vlanAdapterName = vlanAdapterName;
    }


    /// <summary>
    /// ライブラリを初期化する
    /// </summary>
    /// <param name="authServerHost">認証サーバーのURL（認証サーバー一覧DBに登録されているURL）</param>
    /// <param name="proxyInfo">プロキシサーバ情報</param>
    public void InitLib(string authServerHost, clsProxyInfo proxyInfo) {

      // 認証サーバー情報初期化
      this.InitLib(authServerHost);

      // プロキシ情報初期化
      this.InitLib(proxyInfo);
    }

 
    /// <summary>
    /// ライブラリを初期化する
    /// </summary>
    /// <param name="authServerHost">認証サーバーのURL</param>
    public void InitLib(string authServerHost) {

      // 認証サーバー情報初期化
      this.authServerAccessInfo.ServerHost = authServerHost;

      // URL末尾スラッシュチェック
      if ((this.authServerAccessInfo.ServerHost != null) &&
          (this.authServerAccessInfo.ServerHost.Length > 0) &&
           (this.authServerAccessInfo.ServerHost[this.authServerAccessInfo.ServerHost.Length - 1] == '/')) {

        // URL末尾スラッシュを削除
        this.authServerAccessInfo.ServerHost = this.authServerAccessInfo.ServerHost.Substring(0, this.authServerAccessInfo.ServerHost.Length - 1);
      }
    }


    /// <summary>
    /// ライブラリのプロキシ情報を初期化する
    /// </summary>
    /// <param name="proxyInfo">プロキシサーバ情報</param>
    public void InitLib(clsProxyInfo proxyInfo) {

      // Uses the same lock as every server request, so a proxy change never lands while a request
      // is using the shared client instance.
      lock (ExcWebClientLockObj) {

        // プロキシ情報初期化
        if (proxyInfo != null) {
          // The proxy address comes from GetProxyUrl, and the user and password pair is attached
          // as the proxy's network credentials.
          WebProxy proxy = new WebProxy(proxyInfo.GetProxyUrl());
          proxy.Credentials = new NetworkCredential(proxyInfo.User, proxyInfo.Password);
          this.authServerAccessInfo.WebClientInstance.Proxy = proxy;
        }
        else {
          // Passing null removes any proxy that an earlier call set on the client instance.
          this.authServerAccessInfo.WebClientInstance.Proxy = null;
        }
        // The clsProxyInfo object is kept as well, because ConnectVPN and ResumeRoute hand it on
        // to the VPN connect logic.
        this.authServerAccessInfo.ProxyInfo = proxyInfo;
      }
    }



    /// <summary>
    /// ユーザIDを再設定する
    /// </summary>
    /// <param name="UserId">認証サーバーのユーザID</param>
    public void ResetLoginUserId(string UserId) {
      // Null or empty IDs are ignored, so a blank value cannot wipe the stored login ID that
      // ConnectVPN, ResetRoute and ResumeRoute fall back on.
      if (UserId != null && UserId.Length > 0) {
        this.authServerAccessInfo.LoginUserId = UserId;
      }
    }


    /// <summary>
    /// ユーザパスワードを再設定する
    /// </summary>
    /// <param name="UserPassword">認証サーバーのユーザパスワード</param>
    public void ResetLoginUserPassword(string UserPassword) {
      // Same rule for the password: a blank value keeps the earlier one, which stays the default
      // VPN password.
      if (UserPassword != null && UserPassword.Length > 0) {
        this.authServerAccessInfo.LoginUserPassword = UserPassword;
      }
    }


    /// <summary>
    /// 認証サーバとの認証処理（ログイン）を行う
    /// </summary>
    /// <param name="UserId">認証サーバーのユーザID</param>
    /// <param name="UserPassword">認証サーバーのユーザパスワード</param>
    /// <param name="DomainName">認証サーバーのドメイン名</param>
    /// <returns>ログイン応答情報</returns>
    public UserLoginResponse UserLogin(string UserId, string UserPassword, string DomainName) {

      // Held while the login writes the session fields, so no other request in the process reads
      // them half-updated.
      lock (ExcWebClientLockObj) {

        LoginDA LoginDA = new LoginDA(this.authServerAccessInfo);
        // The out arguments write the session ID, user ID, password and domain name directly into
        // authServerAccessInfo. Every later data-access object and the VPN credential defaults
        // read them from there.
        return LoginDA.Request(UserId, UserPassword, DomainName, out this.authServerAccessInfo.SessionId, out this.authServerAccessInfo.LoginUserId, out this.authServerAccessInfo.LoginUserPassword, out this.authServerAccessInfo.LoginDomainName);
      }
    }


    /// <summary>
    /// 認証サーバとの認証処理（ログアウト）を行う
    /// </summary>
    /// <param name="DomainName">認証サーバーのドメイン名</param>
    /// <returns>ログアウト応答情報</returns>
    public UserLogoutResponse UserLogout(string DomainName) {

      lock (ExcWebClientLockObj) {

        LogoutDA logoutDA = new LogoutDA(this.authServerAccessInfo);
        // SessionId is passed by ref, so the logout request can both send the current session and
        // update the stored value.
        return logoutDA.Request(DomainName, ref this.authServerAccessInfo.SessionId);
      }
    }


    /// <summary>
    /// システムパラメータ一括取得
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="targetSystemParamsInfoList">検索対象のシステムパラメータ情報一覧</param>
    /// <returns>システムパラメータ取得応答情報</returns>
    public GetSystemParamsResponse GetSystemParams(string DomainName, List<clsSystemParamsInfo> targetSystemParamsInfoList) {
      // This is the plain server-call pattern: a new data-access object wraps the shared access
      // info, and its Request result is returned. Any exception propagates unchanged.
      lock (ExcWebClientLockObj) {
        GetSystemParamsDA getSystemParamsDA = new GetSystemParamsDA(this.authServerAccessInfo);
        return getSystemParamsDA.Request(DomainName, targetSystemParamsInfoList);
      }
    }


    /// <summary>
    /// VPN接続可能エリアマスタ取得
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <returns>VPN接続可能エリアマスタ取得応答情報</returns>
    public GetVPNAreasResponse GetVpnAreaInfo(string DomainName) {
      lock (ExcWebClientLockObj) {
        GetVpnAreasDA getVpnAreasDA = new GetVpnAreasDA(this.authServerAccessInfo);
        // Only the domain name is sent; the session and host come from authServerAccessInfo inside
        // the data-access object.
        return getVpnAreasDA.Request(DomainName);
      }
    }


    /// <summary>
    /// ユーザ情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="QueryType">検索種別</param>
    /// <param name="UserIdList">ユーザID一覧（「ユーザID一覧検索」の場合のみ）</param>
    /// <param name="IsIncludeOperationalUser">オペレーティングユーザを検索する場合、true。</param>
    /// <returns>ユーザ情報取得応答情報</returns>
    public GetUserResponse GetUser(string DomainName, GetUserRequest.enumQueryType QueryType, List<string> UserIdList, bool IsIncludeOperationalUser = false) {
      // On a session timeout the VPN is disconnected first. Errors from that attempt are
      // swallowed, so the caller still receives the timeout exception.
      lock (ExcWebClientLockObj) {
        try {
          GetUserDA getUserByDomainTreeDA = new GetUserDA(this.authServerAccessInfo);
          return getUserByDomainTreeDA.Request(DomainName, QueryType, UserIdList, IsIncludeOperationalUser);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            // DisconnectVPN takes the VPN-command lock while the web lock is still held. This is
            // the same order ConnectVPN uses, so the two locks are always acquired web first.
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          // Rethrows the same exception object that was caught.
          throw sessionTime;
        }
      }
    }



    /// <summary>
    /// ユーザを取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="UserId">ユーザID</param>
    /// <returns>ユーザ情報取得応答情報</returns>
    public GetUserResponse GetUser(string DomainName, string UserId) {
      // The inner GetUser call enters this lock again on the same thread, which C# lock statements
      // allow.
      lock (ExcWebClientLockObj) {
        List<string> UserIdList = new List<string>();
        // A null ID switches to an all-user query with no ID list. Either way operational users
        // are included, whereas the four-argument overload defaults to excluding them.
        if (UserId != null) {
          UserIdList.Add(UserId);
          return GetUser(DomainName, GetUserRequest.enumQueryType.TargetUserId, UserIdList, true);
        }
        else {
          return GetUser(DomainName, GetUserRequest.enumQueryType.AllUser, null, true);
        }
      }
    }


    /// <summary>
    /// ユーザを登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="newUser">登録する個々のユーザ情報</param>
    /// <returns>
    /// ユーザ登録応答情報
    /// </returns>
    public RegistUserResponse RegistUser(string DomainName, clsUserInfo newUser) {
      lock (ExcWebClientLockObj) {
        RegistUserDA registUserDA = new RegistUserDA(this.authServerAccessInfo);
        // The new user is forwarded as given; this method does no validation of its own.
        return registUserDA.Request(DomainName, newUser);
      }
    }


    /// <summary>
    /// ユーザを変更する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="modifyUser">変更する個々のユーザ情報</param>
    /// <returns>
    /// ユーザ変更応答情報
    /// </returns>
    public SetUserResponse SetUser(string DomainName, clsUserInfo modifyUser) {
      lock (ExcWebClientLockObj) {
        SetUserDA SetUserDA = new SetUserDA(this.authServerAccessInfo);
        // Plain pass-through; a session timeout here propagates without a VPN disconnect.
        return SetUserDA.Request(DomainName, modifyUser);
      }
    }


    /// <summary>
    /// ユーザを削除する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="deleteUser">削除する個々のユーザ情報</param>
    /// <param name="forceDelete">true:ユーザVPN接続時切断有 / false:ユーザVPN接続時切断無</param>
    /// <returns>リクエストの実行結果</returns>
    public DeleteUserResponse DeleteUser(string DomainName, clsUserInfo deleteUser, string forceDelete) {
      // forceDelete is a string rather than a bool and goes to the request unchanged.
      lock (ExcWebClientLockObj) {
        DeleteUserDA deleteUserDA = new DeleteUserDA(this.authServerAccessInfo);
        return deleteUserDA.Request(DomainName, deleteUser, forceDelete);
      }
    }


    /// <summary>
    /// パスワードを変更する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="passwordUser">パスワード情報</param>
    /// <returns>パスワード変更応答情報</returns>
    public SetPasswordResponse SetPassword(string DomainName, clsUserInfo passwordUser) {
      lock (ExcWebClientLockObj) {
        SetPasswordDA setPasswordDA = new SetPasswordDA(this.authServerAccessInfo);
        // The password data travels inside the clsUserInfo passed in; nothing is stored in
        // authServerAccessInfo.
        return setPasswordDA.Request(DomainName, passwordUser);
      }
    }


    /// <summary>
    /// アクセス可否情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="userId">ユーザID・アクセス可否情報取得対象のユーザID</param>
    /// <returns>アクセス可否情報取得情報</returns>
    public GetAccessCfgResponse GetAccessCfg(string DomainName, clsUserInfo userId) {
      // Session timeouts get the disconnect-then-rethrow treatment; every other exception
      // propagates as is.
      lock (ExcWebClientLockObj) {
        try {
          GetAccessCfgDA getAccessCfgDA = new GetAccessCfgDA(this.authServerAccessInfo);
          return getAccessCfgDA.Request(DomainName, userId);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// アクセス可否情報を登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="UserInfo">アクセス可否情報登録対象のユーザ情報</param>
    /// <param name="VpnTermAccessCfg">アクセス可否情報：VPN端末に対するアクセスの可否</param>
    /// <param name="AccessSubDomainInfoLst">アクセス可否情報：アクセスの可否の対象となるサブドメイン情報の一覧</param>
    /// <returns>アクセス可否情報登録情報</returns>
    public SetAccessCfgResponse SetAccessCfg(string DomainName, clsUserInfo UserInfo, string VpnTermAccessCfg, List<clsAccessSubDomainInfo> AccessSubDomainInfoLst) {
      // Same timeout handling while the access settings for the user are written.
      lock (ExcWebClientLockObj) {
        try {
          SetAccessCfgDA setAccessCfgDA = new SetAccessCfgDA(this.authServerAccessInfo);
          return setAccessCfgDA.Request(DomainName, UserInfo, VpnTermAccessCfg, AccessSubDomainInfoLst);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// ユーザパラメータ状態を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="QueryType">問合せユーザ種別</param>
    /// <param name="UserInfoList">ユーザ情報情報一覧</param>
    /// <returns>ユーザパラメータ目状態取得応答情報</returns>
    public GetUserStateResponse GetUserState(string DomainName, GetUserStateRequest.enumQueryType QueryType, List<clsUserInfo> UserInfoList) {
      // The query type and user list pass through untouched; a timeout disconnects the VPN before
      // rethrowing.
      lock (ExcWebClientLockObj) {
        try {
          GetUserStateDA getUserStateDA = new GetUserStateDA(this.authServerAccessInfo);
          return getUserStateDA.Request(DomainName, QueryType, UserInfoList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// サブドメインを登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="newSubDomain">登録する個々のサブドメイン情報</param>
    /// <returns>サブドメイン登録応答情報</returns>
    public RegistSubDomanResponse RegistSubDomain(string DomainName, clsSubDomainInfo newSubDomain, clsSubDomainInfo.enumRegistType RegistType = clsSubDomainInfo.enumRegistType.ConfirmRegist) {
      // RegistType defaults to ConfirmRegist when the caller omits it.
      lock (ExcWebClientLockObj) {
        RegistSubDomainDA registSubDomainDA = new RegistSubDomainDA(this.authServerAccessInfo);
        return registSubDomainDA.Request(DomainName, newSubDomain, RegistType);
      }
    }


    /// <summary>
    ///  サブドメインを削除する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="deleteSubDomain">削除する個々のサブドメイン情報</param>
    /// <param name="forceDelete">true:ユーザVPN接続時切断有 / false:ユーザVPN接続時切断無</param>
    /// <returns>サブドメイン削除応答情報</returns>
    public DeleteSubDomainResponse DeleteSubDomain(string DomainName, clsSubDomainInfo deleteSubDomain, string forceDelete) {
      lock (ExcWebClientLockObj) {
        DeleteSubDomainDA deleteSubDomainDA = new DeleteSubDomainDA(this.authServerAccessInfo);
        // forceDelete again travels as a string, matching DeleteUser and DeleteVpnTerm.
        return deleteSubDomainDA.Request(DomainName, deleteSubDomain, forceDelete);
      }
    }


    /// <summary>
    /// サブドメインを変更する
    /// </summary>
    /// <param name="modifySubDomain">変更する個々のサブドメイン情報</param>
    /// <returns>サブドメイン変更応答情報</returns>
    public SetSubDomainResponse SetSubDomain(string DomainName, clsSubDomainInfo modifySubDomain) {
      lock (ExcWebClientLockObj) {
        SetSubDomainDA SetSubDomainDA = new SetSubDomainDA(this.authServerAccessInfo);
        // No timeout handler here, so a session timeout leaves any VPN connection as it was.
        return SetSubDomainDA.Request(DomainName, modifySubDomain);
      }
    }


    /// <summary>
    /// サブドメインを取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="QueryType">検索種別</param>
    /// <param name="ResponseContentsType">応答内容種別</param>
    /// <param name="SubDomainIdList">サブドメインID一覧(QueryType　=　"2"の場合、”必須”／それ以外は、”なし”）</param>
    /// <returns>サブドメイン取得応答情報</returns>
    public GetSubDomainResponse GetSubDomain(string DomainName, GetSubDomainRequest.enumQueryType QueryType, GetSubDomainRequest.enumResponseContentsType ResponseContentsType, List<string> SubDomainIdList) {
      // SubDomainIdList is forwarded as given; the parameter notes say only one query type needs
      // it.
      lock (ExcWebClientLockObj) {
        try {
          GetSubDomainDA GetSubDomainDA = new GetSubDomainDA(this.authServerAccessInfo);
          return GetSubDomainDA.Request(DomainName, QueryType, ResponseContentsType, SubDomainIdList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// VPN端末ライセンス数を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <returns>VPN端末ライセンス数取得応答情報</returns>
    public GetVPNtermCountResponse GetVpnTermCount(string DomainName) {
      lock (ExcWebClientLockObj) {
        GetVPNtermCountDA GetVPNtermCountDA = new GetVPNtermCountDA(this.authServerAccessInfo);
        // Count lookup for the domain with no timeout handling.
        return GetVPNtermCountDA.Request(DomainName);
      }
    }


    /// <summary>
    /// VPN端末接続情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="targetTermInfo">VPN端末情報</param>
    /// <returns>VPN端末接続情報取得応答情報</returns>
    public GetVPNtermConnectParamsResponse GetVpnTermConnectParams(string DomainName, clsVpnTermInfo targetTermInfo) {
      lock (ExcWebClientLockObj) {
        GetVPNtermConnectParamsDA GetVPNtermConnectParamsDA = new GetVPNtermConnectParamsDA(this.authServerAccessInfo);
        // Fetches the connect parameters for one term; the caller supplies the term object.
        return GetVPNtermConnectParamsDA.Request(DomainName, targetTermInfo);
      }
    }

    /// <summary>
    /// ユーザ環境セットアップでのVPN端末を登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="newTermInfoList">VPN端末情報一覧</param>
    /// <param name="RegistType">登録種別</param>
    /// <param name="RegistCount">登録数</param>
    /// <param name="SubDomainID">サブドメインID</param>
    /// <returns>VPN端末登録応答情報</returns>
    public RegistVpntermResponse RegistVpnTerm(string DomainName, List<clsVpnTermInfo> newTermInfoList, clsVpnTermInfo.enumRegistType RegistType, string RegistCount, string SubDomainID) {
      // RegistCount is a string and is passed through with the list and type. Nothing here ties it
      // to the list's length.
      lock (ExcWebClientLockObj) {
        RegistVpntermDA RegistVpnTermDA = new RegistVpntermDA(this.authServerAccessInfo);
        return RegistVpnTermDA.Request(DomainName, newTermInfoList, RegistType, RegistCount, SubDomainID);
      }
    }



    /// <summary>
    /// VPN端末を削除する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="deleteTermInfoList">VPN端末情報一覧</param>
    /// <param name="forceDelete">true:ユーザVPN接続時切断有 / false:ユーザVPN接続時切断無</param>
    /// <returns>VPN端末削除応答情報</returns>
    public DeleteVPNtermResponse DeleteVpnTerm(string DomainName, List<clsVpnTermInfo> deleteTermInfoList, string forceDelete) {
      lock (ExcWebClientLockObj) {
        DeleteVPNtermDA deleteVpnTermDA = new DeleteVPNtermDA(this.authServerAccessInfo);
        // Deletes the listed terms; forceDelete controls the behaviour for users who are
        // connected.
        return deleteVpnTermDA.Request(DomainName, deleteTermInfoList, forceDelete);
      }
    }


    /// <summary>
    /// VPN端末を変更する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="modifyTermInfoList">変更するVPN端末情報一覧</param>
    /// <returns>VPN端末変更応答情報</returns>
    public SetVPNtermResponse SetVpnTerm(string DomainName, List<clsVpnTermInfo> modifyTermInfoList) {
      lock (ExcWebClientLockObj) {
        SetVPNtermDA SetVpnTermDA = new SetVPNtermDA(this.authServerAccessInfo);
        // Plain pass-through of the modified term list.
        return SetVpnTermDA.Request(DomainName, modifyTermInfoList);
      }
    }


    /// <summary>
    /// VPN端末情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="QueryType">使用者種別</param>
    /// <param name="SubDomainId">サブドメインID</param>
    /// <param name="ActiveIdList">アクティブID一覧</param>
    /// <returns>VPN端末情報取得応答情報</returns>
    public GetVPNTermResponse GetVPNTerm(string DomainName, GetVPNTermRequest.enumQueryType QueryType, string SubDomainId, List<string> ActiveIdList) {
      // Session timeouts disconnect the VPN before rethrowing.
      lock (ExcWebClientLockObj) {
        try {
          GetVPNTermDA GetVPNTermDA = new GetVPNTermDA(this.authServerAccessInfo);
          return GetVPNTermDA.Request(DomainName, QueryType, SubDomainId, ActiveIdList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }

    /// <summary>
    /// VPN端末状態情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="ActiveId">アクティブID</param>
    /// <returns>VPN端末状態情報取得応答情報</returns>
    public GetVPNTermStateResponse GetVPNTermState(string DomainName, string ActiveId, GetVPNTermStateRequest.enumQueryType QueryType = GetVPNTermStateRequest.enumQueryType.AllItem) {
      // Wraps one ID in a list for the list overload. A null ActiveId becomes a one-element list
      // holding null.
      List<string> ActiveIdList = new List<string>();
      ActiveIdList.Add(ActiveId);
      return this.GetVPNTermState(DomainName, ActiveIdList, QueryType);
    }


    /// <summary>
    /// VPN端末状態情報を取得する（※一覧検索未対応）
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="ActiveIdList">アクティブID一覧</param>
    /// <param name="QueryType">使用者種別</param>
    /// <returns>VPN端末状態情報取得応答情報</returns>
    public GetVPNTermStateResponse GetVPNTermState(string DomainName, List<string> ActiveIdList, GetVPNTermStateRequest.enumQueryType QueryType = GetVPNTermStateRequest.enumQueryType.AllItem) {
      // The Request call takes QueryType before the ID list, the opposite of this method's own
      // parameter order.
      lock (ExcWebClientLockObj) {
        try {
          GetVPNTermStateDA GetVPNTermStateDA = new GetVPNTermStateDA(this.authServerAccessInfo);
          return GetVPNTermStateDA.Request(DomainName, QueryType, ActiveIdList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// サブドメイン情報を含んだVPN端末情報を元に、VPN端末状態情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="SubDomainIncludeVpnTermInfoList">サブドメイン情報を含んだVPN端末情報一覧</param>
    /// <param name="QueryType">使用者種別（デフォルトは「VPN状況のみ」で設定）</param>
    /// <returns>VPN端末状態一覧</returns>
    public Dictionary<string, clsVpnTermStateInfo> GetVPNTermState(string DomainName
                                                                 , List<clsSubDomainIncludeVpnTermInfo> SubDomainIncludeVpnTermInfoList
                                                                 , GetVPNTermStateRequest.enumQueryType QueryType = GetVPNTermStateRequest.enumQueryType.VpnStateOnly
                                                                 ) {
      // 戻り値：VPN端末状態一覧
      Dictionary<string, clsVpnTermStateInfo> retVpnTermStateInfoListUsingDictionary = new Dictionary<string, clsVpnTermStateInfo>();

      // 認証サーバーに問い合わせるためのVPN端末のアクティブIDを、情報が存在しているVPN端末のみ取得
      List<string> activeIdList = new List<string>();
      // Collects the ActiveId of every term in every subdomain, skipping null groups, null term
      // lists and null terms. A null input list still sends a request, with an empty ID list.
      if (SubDomainIncludeVpnTermInfoList != null) {
        for (int index = 0; index < SubDomainIncludeVpnTermInfoList.Count; index++) {
          if (SubDomainIncludeVpnTermInfoList[index] != null &&
              SubDomainIncludeVpnTermInfoList[index].VpnTermInfoList != null) {
            for (int inIndex = 0; inIndex < SubDomainIncludeVpnTermInfoList[index].VpnTermInfoList.Count; inIndex++) {
              if (SubDomainIncludeVpnTermInfoList[index].VpnTermInfoList[inIndex] != null) {
                // An ID found in several subdomains is sent as many times as it appears; the
                // dictionary built below keeps only one entry per key.
                activeIdList.Add(SubDomainIncludeVpnTermInfoList[index].VpnTermInfoList[inIndex].ActiveId);
              }
            }
          }
        }
      }

      // VPN端末状態情報をサーバーから取得
      GetVPNTermStateResponse vpnTermState = GetVPNTermState(DomainName, activeIdList, QueryType);
      // There are three outcomes. An OK code fills the dictionary. A code in the warning list is
      // logged and an empty dictionary is returned. Any other code, or a null Response, throws
      // GetVPNTermStateException.
      if (vpnTermState != null &&
          vpnTermState.Response != null &&
          vpnTermState.Response.ResponseCode == clsResponse.RESPONSE_CODE_OK) {

        // Dictionary形式に要素数分設定
        if (vpnTermState.VpnTermInfoList != null) {
          for (int index = 0; index < vpnTermState.VpnTermInfoList.Count; index++) {
            // The first state wins for a repeated ActiveId. For example, two states for ID X keep
            // the earlier one and drop the later.
            if (vpnTermState.VpnTermInfoList[index] != null &&
                !retVpnTermStateInfoListUsingDictionary.ContainsKey(vpnTermState.VpnTermInfoList[index].ActiveId)) {
              retVpnTermStateInfoListUsingDictionary.Add(vpnTermState.VpnTermInfoList[index].ActiveId, vpnTermState.VpnTermInfoList[index]);
            }
          }
        }
      }
      else if (vpnTermState.Response != null &&
               clsResponse.WARN_RESPONSE_CODE_LIST.Contains(vpnTermState.Response.ResponseCode)) {

        // 警告出力
        HandleLog4Net.WriteWarn(string.Format("[WARNING]GetVPNTermState Response code is Warning.({0})", vpnTermState.Response.ResponseCode));
      }
      else {

        // エラー発生
        throw new GetVPNTermStateException(string.Format("Response code is Error.({0})", vpnTermState.Response == null ? "null" : vpnTermState.Response.ResponseCode));
      }

      // The result is keyed by ActiveId; terms the server did not return are simply absent, so
      // callers should use TryGetValue or ContainsKey.
      return retVpnTermStateInfoListUsingDictionary;
    }


    /// <summary>
    /// ドメインを登録する
    /// </summary>
    /// <param name="newDomainInfo">ドメイン情報</param>
    /// <returns>ドメイン登録応答情報</returns>
    public RegistDomainResponse RegistDomain(clsDomainInfo newDomainInfo) {
      lock (ExcWebClientLockObj) {
        RegistDomainDA RegistDomainDA = new RegistDomainDA(this.authServerAccessInfo);
        // Domain creation takes no domain name argument; everything is in newDomainInfo.
        return RegistDomainDA.Request(newDomainInfo);
      }
    }


    /// <summary>
    /// ドメイントークンを登録する
    /// </summary>
    /// <param name="domainToken">ドメイントークン</param>
    /// <returns>ドメイントークン登録応答情報</returns>
    public RegistDomainTokenResponse RegistDomainToken(clsDomainToken domainToken) {
      lock (ExcWebClientLockObj) {
      RegistDomainTokenDA RegistDomainTokenDA = new RegistDomainTokenDA(this.authServerAccessInfo);
      // Same lock as every other server request, although this body is indented differently.
      return RegistDomainTokenDA.Request(domainToken);
      }
    }


    /// <summary>
    /// ドメインを変更する
    /// </summary>
    /// <param name="modifyDomain">ドメイン情報</param>
    /// <returns>ドメイン変更応答情報</returns>
    public SetDomainResponse SetDomain(clsDomainInfo modifyDomain) {
      lock (ExcWebClientLockObj) {
        SetDomainDA SetDomainDA = new SetDomainDA(this.authServerAccessInfo);
        // Pass-through with no timeout handling.
        return SetDomainDA.Request(modifyDomain);
      }
    }


    /// <summary>
    /// ドメインを取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <returns>ドメイン情報取得応答情報</returns>
    public GetDomainResponse GetDomain(string DomainName) {
      // Timeouts disconnect the VPN and then rethrow.
      lock (ExcWebClientLockObj) {
        try {
          GetDomainDA GetDomainDA = new GetDomainDA(this.authServerAccessInfo);
          return GetDomainDA.Request(DomainName);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// ドメインオプション情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <returns>ドメインオプション情報取得情報</returns>
    public GetDomainConfigResponse GetDomainConfig(string DomainName) {
      // Reads the domain's configuration under the same disconnect-on-timeout rule.
      lock (ExcWebClientLockObj) {
        try {
          GetDomainConfigDA GetDomainOptionDA = new GetDomainConfigDA(this.authServerAccessInfo);
          return GetDomainOptionDA.Request(DomainName);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// ドメインオプション情報を登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="DomainOptionInfoList">ドメインオプション情報</param>
    /// <returns>ドメインオプション情報登録応答情報</returns>
    public SetDomainConfigResponse SetDomainOption(string DomainName, List<clsDomainConfigInfo> DomainOptionInfoList) {
      // Writes the configuration list; a timeout triggers the usual disconnect attempt.
      lock (ExcWebClientLockObj) {
        try {
          SetDomainConfigDA SetDomainOptionDA = new SetDomainConfigDA(this.authServerAccessInfo);
          return SetDomainOptionDA.Request(DomainName, DomainOptionInfoList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// 管理者グループを登録する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="newGroupInfo">登録する個々の管理者グループ情報</param>
    /// <returns>管理者グループ登録応答情報</returns>
    public RegistGroupResponse RegistGroup(string DomainName, clsGroupInfo newGroupInfo) {
      // Group registration also disconnects the VPN when the session has timed out.
      lock (ExcWebClientLockObj) {
        try {
          RegistGroupDA RegistGroupDA = new RegistGroupDA(this.authServerAccessInfo);
          return RegistGroupDA.Request(DomainName, newGroupInfo);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// 管理者グループを変更する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="modifyGroupInfo">変更する個々の管理者グループ情報</param>
    /// <returns>管理者グループ変更応答情報</returns>
    public SetGroupResponse SetGroup(string DomainName, clsGroupInfo modifyGroupInfo) {
      // Same timeout pattern for group changes.
      lock (ExcWebClientLockObj) {
        try {
          SetGroupDA SetGroupDA = new SetGroupDA(this.authServerAccessInfo);
          return SetGroupDA.Request(DomainName, modifyGroupInfo);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// 管理者グループを削除する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="deleteGroupInfo">削除する個々の管理者グループ情報</param>
    /// <returns>管理者グループ削除応答情報</returns>
    public DeleteGroupResponse DeleteGroup(string DomainName, clsGroupInfo deleteGroupInfo) {
      // Same timeout pattern for group deletion.
      lock (ExcWebClientLockObj) {
        try {
          DeleteGroupDA DeleteGroupDA = new DeleteGroupDA(this.authServerAccessInfo);
          return DeleteGroupDA.Request(DomainName, deleteGroupInfo);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// サブドメインに対して管理者グループの割り当てを行う
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="SubDomainInfo">サブドメイン情報</param>
    /// <param name="GroupInfoList">管理者グループ情報（複数）</param>
    /// <returns>管理者グループ割り当て応答情報</returns>
    public AllocGroupResponse AllocGroup(string DomainName, clsSubDomainInfo SubDomainInfo, List<clsGroupInfo> GroupInfoList) {
      // Assigns the listed groups to one subdomain in a single request.
      lock (ExcWebClientLockObj) {
        try {
          AllocGroupDA AllocGroupDA = new AllocGroupDA(this.authServerAccessInfo);
          return AllocGroupDA.Request(DomainName, SubDomainInfo, GroupInfoList);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// 管理者グループの情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="QueryType">検索種別</param>
    /// <param name="SubDomainInfo">サブドメイン情報</param>
    /// <returns>管理者グループ情報取得応答情報</returns>
    public GetGroupResponse GetGroup(string DomainName, GetGroupRequest.enumQueryType QueryType, clsSubDomainInfo SubDomainInfo) {
      // Group lookup scoped by query type and subdomain.
      lock (ExcWebClientLockObj) {
        try {
          GetGroupDA GetGroupDA = new GetGroupDA(this.authServerAccessInfo);
          return GetGroupDA.Request(DomainName, QueryType, SubDomainInfo);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {

          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }

    /// <summary>
    /// ユーザツリー情報取得要求を行う
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="IsIncludeOperationalUser">オペレーティングユーザを検索する場合、true。</param>
    /// <returns>ユーザツリー情報取得応答情報</returns>
    public clsDomainTreeInfo GetDomainTreeInfo(string DomainName, bool IsIncludeOperationalUser = false) {
      lock (ExcWebClientLockObj) {
        try {
          // ユーザ情報取得要求（一括取得）
          clsDomainTreeDA domainTreeDa = new clsDomainTreeDA(this.authServerAccessInfo);
          // Uses BulkRequest rather than Request, so the whole tree comes back from one call.
          return domainTreeDa.BulkRequest(DomainName, IsIncludeOperationalUser);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {
          
          // VPN切断処理試行
          try {
            this.DisconnectVPN();
          }
          catch {
            // 処理なし。
          }
          throw sessionTime;
        }
      }
    }


    /// <summary>
    /// VPNクライアント初期化処理
    /// </summary>
    /// <param name="CAList">ユーザが接続している端末の「認証局」（nullの場合、空白で初期化。）</param>
    /// <exception cref="VPNManagementToolLib.DataModel.VPN.clsInitVPNClientException">VPN初期化処理に失敗</exception>
    public void InitVPNClient(List<string> CAList) {

      // Takes only the VPN-command lock, since this method makes no server request.
      lock (ExcVpnCmdLockObj) {
        try {
          clsVpnClientInitDA vpnClientInitDA = new clsVpnClientInitDA(this.vpnAccessInfo);
          // Writes the adapter name, MAC address and interface number into vpnAccessInfo.
          // ConnectVPN and ResumeRoute pass NicName and NicIFNumber from there, and only this
          // method sets them, so it has to run before those two.
          vpnClientInitDA.Initialize(CAList
                                   , out vpnAccessInfo.NicName
                                   , out vpnAccessInfo.NicMACAddress
                                   , out vpnAccessInfo.NicIFNumber);
        }
        catch (Exception ex) {
          // Every failure, whatever its type, is wrapped in clsInitVPNClientException with the
          // original as the inner exception.
          throw new clsInitVPNClientException("Initialization of VPN configuration failed.", ex);
        }
      }
    }


    /// <summary>
    /// VPNクライアント初期化処理（サブドメインが保持するVPN端末情報を元に、必要な認証局を用いてVPN初期化処理を行う。）
    /// </summary>
    /// <param name="SubDomainIncludeVpnTermInfoList">サブドメインが保持するVPN端末情報一覧</param>
    /// <exception cref="VPNManagementToolLib.DataModel.VPN.clsInitVPNClientException">VPN初期化処理に失敗</exception>
    public void InitVPNClient(List<clsSubDomainIncludeVpnTermInfo> SubDomainIncludeVpnTermInfoList) {

      // VPN情報を元に、Caのみ抽出
      List<string> subDomainCAList = null;
      // A null list stays null, so the other overload receives a null CA list. Otherwise one CA is
      // taken per entry, duplicates included, and every entry must have SubDomainInfo and
      // VpnServerInfo set.
      if (SubDomainIncludeVpnTermInfoList != null) {
        subDomainCAList = new List<string>();
        for (int index = 0; index < SubDomainIncludeVpnTermInfoList.Count; index++) {
          subDomainCAList.Add(SubDomainIncludeVpnTermInfoList[index].SubDomainInfo.VpnServerInfo.CA);
        }
      }

      // VPNクライアント初期化処理
      this.InitVPNClient(subDomainCAList);
    }



    /// <summary>
    /// VPN接続処理
    /// </summary>
    /// <param name="VpnServerInfo">VPNサーバ情報</param>
    /// <param name="SubDomainID">サブドメインID</param>
    /// <param name="VpnTermInfoList">VPN端末情報一覧</param>
    /// <param name="VpnUserName">VPN接続用ユーザ名（nullの場合、ログインユーザ名）</param>
    /// <param name="VpnPassword">VPN接続用パスワード（nullの場合、ログインパスワード）</param>
    /// <param name="VpnTermStateInfoList">VPN端末状態情報一覧（nullの場合、VPN端末情報一覧を元に認証サーバーの取得処理を内部で呼び出し）</param>
    public void ConnectVPN(clsVpnServerInfo VpnServerInfo
                         , string SubDomainID
                         , List<clsVpnTermInfo> VpnTermInfoList
                         , string VpnUserName = null
                         , string VpnPassword = null
                         , List<clsVpnTermStateInfo> VpnTermStateInfoList = null
                         ) {

      // ロックオブジェクト
      lock (ExcWebClientLockObj) {

        // Lock order is web then VPN command, the same as in ResetRoute and in the timeout
        // handlers that call DisconnectVPN while holding the web lock.
        lock (ExcVpnCmdLockObj) {

          // VPN接続用ユーザ名
          if (VpnUserName == null) {
            // Only null falls back to the ID stored by UserLogin or ResetLoginUserId; an empty
            // string is kept as the VPN user name.
            VpnUserName = this.authServerAccessInfo.LoginUserId;
          }
          // VPN接続用パスワード
          if (VpnPassword == null) {
            // Same null-only fallback for the password.
            VpnPassword = this.authServerAccessInfo.LoginUserPassword;
          }

          // VPN接続確認
          if (this.CheckConnectVPN()) {
            // 接続後、実施。

            // VPN切断処理試行
            this.DisconnectVPN();
          }

          // Term states are fetched from the server only when the caller did not supply them,
          // using the domain saved at login.
          try {
            // VPN端末状態情報
            List<clsVpnTermStateInfo> vpnTermStateInfoList;
            if (VpnTermStateInfoList == null) {
              GetVPNTermStateDA getVPNTermStateDA = new GetVPNTermStateDA(this.authServerAccessInfo);
              vpnTermStateInfoList = getVPNTermStateDA.GetVpnTermStateList(this.authServerAccessInfo.LoginDomainName, VpnTermInfoList);
            }
            else {
              vpnTermStateInfoList = VpnTermStateInfoList;
            }

            clsVpnConnectDA vpnConnectDA = new clsVpnConnectDA(this.vpnAccessInfo);
            // The returned connection info replaces the field, so a later DisconnectVPN,
            // ResetRoute or ResumeRoute works on this connection.
            vpnConnectInfo = vpnConnectDA.Connect(VpnServerInfo
                                                , SubDomainID
                                                , this.authServerAccessInfo.LoginUserId
                                                , VpnTermInfoList
                                                , vpnTermStateInfoList
                                                , VpnUserName
                                                , VpnPassword
                                                , this.vpnAccessInfo.NicName
                                                , this.vpnAccessInfo.NicIFNumber
                                                , this.authServerAccessInfo.ProxyInfo);
          }
          catch (clsSessionTimeoutReLoginException sessionTime) {

            // VPN切断処理試行
            try {
              // A timeout while fetching states or connecting undoes any partial connection before
              // rethrowing.
              this.DisconnectVPN();
            }
            catch {
              // 処理なし。
            }
            throw sessionTime;
          }

          // VPN接続情報をファイルに保存
          try {
            // Saving runs only after a successful connect; any other exception from Connect skips
            // it and propagates. Save failures are swallowed, so ConnectVPN still returns normally
            // with the VPN up.
            string path = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "VpnConnectInfo.bin");
            Common.XmlSerializeWithAesEncrypt(path, vpnConnectInfo, typeof(clsVpnConnectInfo), Common.ai, Common.ak);
          }
          catch {
            // プログラムを止めてしまうため。
          }
        }
      }
    }


    /// <summary>
    /// VPN切断処理
    /// </summary>
    public void DisconnectVPN() {

      // Disconnect receives the current field. It may be null when nothing was connected and the
      // constructor found no saved file.
      lock (ExcVpnCmdLockObj) {

        clsVpnDisconnectDA vpnDisconnectDA = new clsVpnDisconnectDA(this.vpnAccessInfo);
        // If this throws, the saved file, the SysTemp list and the field are all left as they
        // were.
        vpnDisconnectDA.Disconnect(this.vpnConnectInfo);

        // VPN接続情報をファイルから削除
        try {
          string path = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "VpnConnectInfo.bin");
          if (File.Exists(path)) {
            // After the connection file goes, DelRouteEnableInfo(0) clears the SysTemp ActiveId
            // list that SetRouteEnableInfo built up.
            File.Delete(path);
          }
          //切断したら、一時ファイル削除
          DelRouteEnableInfo(0);
        }
        finally {
          // The field is cleared even when deleting a file throws, so it does not keep info for a
          // connection that was already torn down.
          vpnConnectInfo = null;
        }
      }
    }


    /// <summary>
    /// VPN接続処理後のルーティングテーブルを接続情報に格納されているものにリセットする
    /// </summary>
    /// <param name="VpnTermInfoList">VPN端末情報一覧</param>
    /// <param name="VpnUserName">VPN接続用ユーザ名（nullの場合、ログインユーザ名）</param>
    /// <param name="VpnPassword">VPN接続用パスワード（nullの場合、ログインパスワード）</param>
    /// <param name="VpnTermStateInfoList">VPN端末状態情報一覧（nullの場合、VPN端末情報一覧を元に認証サーバーの取得処理を内部で呼び出し）</param>
    public void ResetRoute(List<clsVpnTermInfo> VpnTermInfoList
                         , string VpnUserName = null
                         , string VpnPassword = null
                         , List<clsVpnTermStateInfo> VpnTermStateInfoList = null
                         ) {

      // ロックオブジェクト
      lock (ExcWebClientLockObj) {

        // Same nested lock order as ConnectVPN.
        lock (ExcVpnCmdLockObj) {

          // VPN接続用ユーザ名
          if (VpnUserName == null) {
            VpnUserName = this.authServerAccessInfo.LoginUserId;
          }
          // VPN接続用パスワード
          if (VpnPassword == null) {
            VpnPassword = this.authServerAccessInfo.LoginUserPassword;
          }

          // Without a saved file there are no stored routes to reset to, so the method returns
          // before contacting the server.
          string path = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "VpnConnectInfo.bin");
          if (!File.Exists(path)) {
            return;
          }

          // The target routes come from the file, while the in-memory vpnConnectInfo is passed as
          // the live connection. Decrypt or deserialize errors propagate to the caller.
          try {
            // VPN接続情報をファイルから読込み
            clsVpnConnectInfo sv_vpnConnectInfo = (clsVpnConnectInfo)Common.XmlDeserializeWithAesDecrypt(path, typeof(clsVpnConnectInfo), Common.ai, Common.ak);

            // VPN端末状態情報
            List<clsVpnTermStateInfo> vpnTermStateInfoList;
            if (VpnTermStateInfoList == null) {
              GetVPNTermStateDA getVPNTermStateDA = new GetVPNTermStateDA(this.authServerAccessInfo);
              // States are fetched from the server only when not supplied, as in ConnectVPN.
              vpnTermStateInfoList = getVPNTermStateDA.GetVpnTermStateList(this.authServerAccessInfo.LoginDomainName, VpnTermInfoList);
            }
            else {
              vpnTermStateInfoList = VpnTermStateInfoList;
            }

            clsVpnConnectDA vpnConnectDA = new clsVpnConnectDA(this.vpnAccessInfo);
            // The routes saved at connect time are what the table is reset to.
            vpnConnectDA.ResetRoute(this.vpnConnectInfo
                                  , VpnTermInfoList
                                  , vpnTermStateInfoList
                                  , sv_vpnConnectInfo.RouteInfoList);
          }
          catch (clsSessionTimeoutReLoginException sessionTime) {

            // VPN切断処理試行
            try {
              this.DisconnectVPN();
            }
            catch {
              // 処理なし。
            }
            // Rethrown after the disconnect attempt, matching ConnectVPN.
            throw sessionTime;
          }
          // VPN接続情報をファイルに保存
          try {
            // Writes back the in-memory connection info, not the copy read from the file, and
            // swallows any write error.
            Common.XmlSerializeWithAesEncrypt(path, vpnConnectInfo, typeof(clsVpnConnectInfo), Common.ai, Common.ak);
          }
          catch {
            // プログラムを止めてしまうため。
          }
        }
      }
    }


    /// <summary>
    /// VPN接続処理後のルーティングテーブルを接続情報に格納されているものにリセットする
    /// </summary>
    /// <param name="VpnServerInfo">VPNサーバ情報</param>
    /// <param name="routeInfoList">ルーティング情報</param>
    /// <param name="VpnUserName">VPN接続用ユーザ名（nullの場合、ログインユーザ名）</param>
    /// <param name="VpnPassword">VPN接続用パスワード（nullの場合、ログインパスワード）</param>
    /// <returns>過剰取得の場合、false。</returns>
    public bool ResumeRoute(clsVpnServerInfo VpnServerInfo
                         , List<clsVpnConnectInfo.clsRouteInfo> routeInfoList
                         , string VpnUserName = null
                         , string VpnPassword = null
                         ) {

      bool retResult = false;
      // Takes only the VPN-command lock, so it can run while another thread holds the web lock for
      // a server request.
      lock (ExcVpnCmdLockObj) {

        // VPN接続用ユーザ名
        if (VpnUserName == null) {
          VpnUserName = this.authServerAccessInfo.LoginUserId;
        }
        // VPN接続用パスワード
        if (VpnPassword == null) {
          VpnPassword = this.authServerAccessInfo.LoginUserPassword;
        }

        clsVpnConnectDA vpnConnectDA = new clsVpnConnectDA(this.vpnAccessInfo);
        // this.vpnConnectInfo must be set, because the route list is stored on it right after this
        // call.
        retResult = vpnConnectDA.ResumeRoute(VpnServerInfo, this.vpnConnectInfo
                          , routeInfoList
                          , VpnUserName
                          , VpnPassword
                          , this.vpnAccessInfo.NicName
                          , this.vpnAccessInfo.NicIFNumber
                          , this.authServerAccessInfo.ProxyInfo);

        // 格納しなおし
        this.vpnConnectInfo.RouteInfoList = routeInfoList;
      }

      // The boolean comes straight from the connect logic. The new route list is kept only in
      // memory; VpnConnectInfo.bin is not rewritten here.
      return retResult;
    }


    /// <summary>
    /// VPN接続可否確認処理
    /// </summary>
    /// <returns>接続状態有無（true：接続済み / false：未接続）</returns>
    public bool CheckConnectVPN() {

      // ConnectVPN also calls this while already holding the lock; re-entry on the same thread is
      // allowed.
      lock (ExcVpnCmdLockObj) {

        AccountStatusGetDA accountStatusDA = new AccountStatusGetDA(this.vpnAccessInfo);
        return accountStatusDA.IsConnect();
      }
    }


    /// <summary>
    /// 利用者規約抽出
    /// </summary>
    /// <param name="deployPath">インストール場所</param>
    /// <returns>利用者規約</returns>
    public string GetUserAgreement(string deployPath) {

      // No lock is taken; the agreement text is read from the install path the caller gives.
      UserAgreementDA userAgreementDA = new UserAgreementDA(deployPath);

      // ファイル読込
      return userAgreementDA.LoadFile();
    }


    /// <summary>
    /// VPNクライアント接続パスワード復号
    /// </summary>
    /// <param name="passwordText">暗号文字列</param>
    /// <returns>復号パスワード文字列</returns>
    public string DecryptVpnClientConnectPassword(string passwordText) {
      // Uses the pv and pk pair rather than the ai and ak pair used for the saved file, so the
      // result depends on both initializers having completed those strings.
      return Common.AesDecrypt(passwordText, Common.pv, Common.pk);
    }


    /// <summary>
    /// VPNログ情報を取得する
    /// </summary>
    /// <param name="DomainName">ドメイン名</param>
    /// <param name="LogInfo">ログ取得可能情報</param>
    /// <param name="lstTermInfo">VPN端末情報</param>
    /// <param name="lstUserInfo">ユーザ情報</param>
    /// <returns>情報取得応答情報</returns>
    public GetLogInfoResponse GetLogInfo(string DomainName, clsLogInfo LogInfo, List<clsVpnTermInfo> lstTermInfo, List<clsUserInfo> lstUserInfo) {

      // Unlike most server calls here, a session timeout is rethrown without trying to disconnect
      // the VPN.
      lock (ExcWebClientLockObj) {

        try {
          // VPNログ情報を取得
          GetLogInfoDA getLogInfoDA = new GetLogInfoDA(this.authServerAccessInfo);
          return getLogInfoDA.Request(DomainName, LogInfo, lstTermInfo, lstUserInfo);
        }
        catch (clsSessionTimeoutReLoginException sessionTime) {
          throw sessionTime;
        }
      }
    }

    /// <summary>
    /// ルート情報有効確認
    /// </summary>
    /// <param name="pStrActiveId">アクティブID</param>
    /// <param name="pIntMode">処理Mode</param>
    /// <returns>アクティブIDのファイルが存在しない場合、true。</returns>
    public Boolean ChkRouteEnableInfo(string pStrActiveId, int pIntMode) {
      Boolean flgHit = false;
      string path = "";
      string sTempFolder = "";
      string FileName = "";
      // Per-ID marker files live in a SysTemp folder beside the assembly. For example, ActiveId
      // T01 maps to SysTemp\T01.bin.
      sTempFolder = @Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\SysTemp";
      FileName = pStrActiveId + ".bin";
      path = Path.Combine(sTempFolder, FileName);

      // The result is inverted: an existing file gives false and a missing one gives true. No
      // member of this class creates these per-ID files.
      if (File.Exists(path) == true) {
        flgHit = false;
      } else {
        flgHit = true;
      }
      return flgHit;
    }

    /// <summary>
    /// Scans SysTemp\VpnConnectTemp.bin, the list SetRouteEnableInfo appends to, for a line equal
    /// to the ActiveId. The comparison is exact and case-sensitive, with no trimming.
    /// </summary>
    public Boolean ChkRouteEnableInfoNow(string pStrActiveId, int pIntMode) {
      Boolean flgHit = false;
      string line = null;
      string sTempFolder = "";
      string FileName = "";
      string TargActiveId = "";
      StreamReader obj = null;
      sTempFolder = @Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\SysTemp";
      FileName = "VpnConnectTemp.bin";
      // A missing file or any read error is swallowed and yields false.
      try {

        // Reads with Encoding.Default, the same encoding SetRouteEnableInfo writes with, so
        // non-ASCII IDs compare consistently.
        obj = new StreamReader(Path.Combine(sTempFolder, FileName), System.Text.Encoding.Default);

        //ファイルの末尾になるまで繰り返す。
        while (obj.Peek() >= 0) {

          // 現在読み取り位置にある1行を読み込む。
          line = obj.ReadLine();

          TargActiveId = line;

          // Stops at the first match. For example, a file holding A, B and C returns true for B
          // after reading two lines.
          if (pStrActiveId == TargActiveId) {
            flgHit = true;
            break;
          }

        }
      }
      catch {
      }
      finally {
        if (obj != null) {
          // Closed in finally so the file is released even when reading fails partway.
          obj.Close();
        }
      }
      return flgHit;

    }
    /// <summary>
    /// Appends the ActiveId as one line and creates the file when it is absent. Repeated calls add
    /// duplicate lines, which ChkRouteEnableInfoNow tolerates because it stops at the first hit.
    /// </summary>
    public Boolean SetRouteEnableInfo(string pStrActiveId, int pIntMode) {
      Boolean flgHit = false;
      string sTempFolder = "";
      string FileName = "";
      sTempFolder = @Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\SysTemp";
      FileName = "VpnConnectTemp.bin";
      StreamWriter obj = null;
      try {

        // The SysTemp folder is not created here; if it is missing, the writer cannot open the
        // file and the error is swallowed.
        obj = new StreamWriter(sTempFolder + @"\" + FileName, true, System.Text.Encoding.Default);
        obj.WriteLine(pStrActiveId);
      }
      catch {
      }
      finally {
        if (obj != null) {
          obj.Close();
        }
      }

      // The result is false on every path, so it says nothing about whether the line was written.
      return flgHit;

    }
    /// <summary>
    /// Clears the whole ActiveId list at once; DisconnectVPN calls this after each disconnect.
    /// </summary>
    public Boolean DelRouteEnableInfo(int pIntMode) {
      Boolean ret = true;
      string sTempFolder = "";
      string FileName = "";
      sTempFolder = @Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\SysTemp";
      FileName = "VpnConnectTemp.bin";
      try {

        if (File.Exists(Path.Combine(sTempFolder, FileName))) {
          System.IO.File.Delete(Path.Combine(sTempFolder, FileName));
        }
      }
      catch {
        // Only a failing delete returns false; a file that does not exist counts as success.
        ret = false;
      }

      return ret;
    }
  }
}
