/*
 * Wraps the AccountDisconnect command for the account named ACCOUNT_NAME. Execute builds the
 * argument string and runs it with VpnCmdExecute. DisconnectAccount accepts exit codes 0, 36 and
 * 37 and throws AccountDisconnectException for any other code.
 */
using System;
using VPNManagementToolLib.Util;
using VPNManagementToolLib.DataModel.VPN;

namespace VPNManagementToolLib.DataAccess.VPN
{
    /// <summary>
    /// AccountDisconnectコマンドのデータアクセスクラス
    /// </summary>
    class AccountDisconnectDA : DataAccessBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnAccessInfo">接続情報</param>
        public AccountDisconnectDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        /// <summary>
        /// VLANコマンドを実行する。無事に実行出来たら0を返す。
        /// </summary>
        /// <returns></returns>
        public int Execute(out string Output)
        {
            // VLANコマンド実行
            string arg, output;
            String strPassword;
            // A null or empty client password adds no option. Otherwise " /PASSWORD:" plus the
            // password follows "localhost".
            if ((_vpnAccessInfo.vpnclientConnectionPassword == null) ||
                (_vpnAccessInfo.vpnclientConnectionPassword.Length <= 0))
            {
                strPassword = "";
            }
            else
            {
                strPassword = " /PASSWORD:" + _vpnAccessInfo.vpnclientConnectionPassword;
            }
            // With password "p": "/CSV /CLIENT localhost /PASSWORD:p /cmd AccountDisconnect " then
            // ACCOUNT_NAME.
            arg = string.Format("/CSV /CLIENT localhost{0} /cmd AccountDisconnect {1}", strPassword, ACCOUNT_NAME);
            int result = VpnCmdExecute(arg, out output);

            Output = output;
            return result;
        }

        /// <summary>
        /// アカウントを切断する。
        /// </summary>
        public void DisconnectAccount()
        {
            string output;
            int result = Execute(out output);
            // Codes 36 and 37 return normally, just like 0. For example, exit code 1 throws, while
            // 36 does not.
            if (result != 0 && result != 36 && result != 37)
            {
                throw new AccountDisconnectException(
                    string.Format("[AccountDisconnect]Exit code is invalid.(ExitCode={0},Output={1})",
                        result, output));
            }
        }
    }
}
