/*
 * Turns on server certificate verification for the tool's vpncmd account. EnableServerCert calls
 * Execute, which adds the client connection password only when it is non-empty, builds an
 * AccountServerCertEnable command for the fixed account name and runs it through the base class's
 * VpnCmdExecute. Any nonzero exit code, including the -1 reported after a timeout, becomes an
 * AccountServerCertEnableException that carries the captured output.
 */
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class AccountServerCertEnableDA : DataAccessBase
    {
        public AccountServerCertEnableDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// vpncmdの実施
        /// </summary>
        /// <param name="Output"></param>
        /// <returns></returns>
        //======================================================================
        public int Execute(out string Output)
        {
            string arguments;
            string output;

            //----------------------------------------------------------------------------
            // 接続パスワード指定の設定
            //----------------------------------------------------------------------------
            string vpnClientPassArg = "";
            if (_vpnAccessInfo.vpnclientConnectionPassword != null && _vpnAccessInfo.vpnclientConnectionPassword.Length > 0)
            {
                vpnClientPassArg = string.Format(" /PASSWORD:{0}", _vpnAccessInfo.vpnclientConnectionPassword);
            }

            // With no connection password, the arguments are "/CSV /CLIENT localhost /cmd
            // AccountServerCertEnable VPNManagementToolAccount".
            arguments = string.Format(
                "/CSV /CLIENT localhost{0} /cmd AccountServerCertEnable {1}",
                vpnClientPassArg,
                ACCOUNT_NAME);
            int retInt = this.VpnCmdExecute(arguments, out output);

            Output = output;
            return retInt;
        }

        //======================================================================
        /// <summary>
        /// 指定アカウントでVPN Serverに接続するときに
        /// サーバー証明書の検証を行うように設定する。
        /// </summary>
        //======================================================================
        public void EnableServerCert()
        {
            string output;
            int ret = Execute(out output);

            // No exit code is tolerated here, unlike the status checks, so a connect sequence that
            // calls this stops at this step if vpncmd fails.
            if (ret != 0)
            {
                throw new AccountServerCertEnableException(string.Format("[{0}]Exit code is invalid.(ExitCode={1},Output={2})", "AccountServerCertEnable", ret, output));
            }
        }
    }
}
