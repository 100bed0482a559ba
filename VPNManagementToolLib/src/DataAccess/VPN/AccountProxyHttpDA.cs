/*
 * Sets the HTTP proxy on the tool's single vpncmd account by running vpncmd's AccountProxyHttp
 * command against the local client. SetHttpProxy is the entry point. It skips a null proxy, calls
 * Execute to build the arguments and run them through the base class's VpnCmdExecute, and turns
 * any nonzero exit code into an AccountProxyHttpException that carries the captured output.
 */
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class AccountProxyHttpDA :DataAccessBase
    {
        public AccountProxyHttpDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// vpncmdの実施
        /// </summary>
        /// <param name="ProxyInfo"></param>
        /// <param name="Output"></param>
        /// <returns></returns>
        //======================================================================
        public int Execute(clsProxyInfo ProxyInfo, out string Output)
        {
            string arguments;
            string output;
            string authArg = "";

            //----------------------------------------------------------------------------
            // 接続パスワード指定の設定
            //----------------------------------------------------------------------------
            string vpnClientPassArg = "";
            // The client connection password is added only when it is non-empty. It sits before
            // /cmd, so vpncmd reads it as the login to the local client, while the /PASSWORD added
            // later belongs to the AccountProxyHttp command itself.
            if (_vpnAccessInfo.vpnclientConnectionPassword != null && _vpnAccessInfo.vpnclientConnectionPassword.Length > 0)
            {
                vpnClientPassArg = string.Format(" /PASSWORD:{0}", _vpnAccessInfo.vpnclientConnectionPassword);
            }

            //----------------------------------------------------------------------------
            // 認証情報指定の設定
            //----------------------------------------------------------------------------
            if (ProxyInfo.User != null && ProxyInfo.User.Length > 0)
            {
                authArg += string.Format(" /USERNAME:{0}", ProxyInfo.User);
            }
            if (ProxyInfo.Password != null && ProxyInfo.Password.Length > 0)
            {
                authArg += string.Format(" /PASSWORD:{0}", ProxyInfo.Password);
            }

            // With HostName "h", Port 8080, User "u" and no passwords, this yields "/CSV /CLIENT
            // localhost /cmd AccountProxyHttp VPNManagementToolAccount /SERVER:h:8080
            // /USERNAME:u".
            arguments = string.Format(
                "/CSV /CLIENT localhost{0} /cmd AccountProxyHttp {1} /SERVER:{2}:{3}{4}",
                vpnClientPassArg,
                ACCOUNT_NAME,
                ProxyInfo.HostName,
                ProxyInfo.Port,
                authArg);
            int retInt = this.VpnCmdExecute(arguments, out output);

            Output = output;
            return retInt;
        }

        //======================================================================
        /// <summary>
        /// VPNクライアントにプロキシ設定を行う
        /// </summary>
        /// <param name="ProxyInfo"></param>
        //======================================================================
        public void SetHttpProxy(clsProxyInfo ProxyInfo)
        {
            // A null proxy leaves the account's proxy setting as it is, and no command is run.
            if (ProxyInfo == null)
            {
                return;
            }

            string output;
            int ret = Execute(ProxyInfo, out output);

            // A timeout also lands here, because VpnCmdExecute returns -1 when it has to kill
            // vpncmd.
            if (ret != 0)
            {
                throw new AccountProxyHttpException(string.Format("[{0}]Exit code is invalid.(ExitCode={1},Output={2})", "AccountProxyHttp", ret, output));
            }
        }
    }
}
