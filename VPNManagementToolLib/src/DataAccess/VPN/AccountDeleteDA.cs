/*
 * Wraps the AccountDelete command. Execute removes the account named ACCOUNT_NAME through
 * VpnCmdExecute and returns the raw exit code. DeleteAccount throws AccountDeleteException for any
 * nonzero code. AccountCreateDA calls DeleteAccount when creation reports exit code 34.
 */
using System;
using VPNManagementToolLib.Util;
using VPNManagementToolLib.DataModel.VPN;

namespace VPNManagementToolLib.DataAccess.VPN
{
    /// <summary>
    /// AccountDeleteコマンドのデータアクセスクラス
    /// </summary>
    class AccountDeleteDA : DataAccessBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnAccessInfo">接続情報</param>
        public AccountDeleteDA(clsVpnAccessInfo vpnAccessInfo)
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
            // The /PASSWORD option is added only for a non-empty client password, with a leading
            // space that separates it from "localhost".
            if ((_vpnAccessInfo.vpnclientConnectionPassword == null) ||
                (_vpnAccessInfo.vpnclientConnectionPassword.Length <= 0))
            {
                strPassword = "";
            }
            else
            {
                strPassword = " /PASSWORD:" + _vpnAccessInfo.vpnclientConnectionPassword;
            }

            // Example with no client password: "/CSV /CLIENT localhost /cmd AccountDelete "
            // followed by ACCOUNT_NAME.
            arg = string.Format("/CSV /CLIENT localhost{0} /cmd AccountDelete {1}", strPassword, ACCOUNT_NAME);
            int result = VpnCmdExecute(arg, out output);

            Output = output;
            return result;
        }

        /// <summary>
        /// アカウントを削除する。
        /// </summary>
        public void DeleteAccount()
        {
            string output;
            int result = Execute(out output);
            // Only exit code 0 counts as success. The exception message carries the code and the
            // command output.
            if (result != 0)
            {
                throw new AccountDeleteException(
                    string.Format("[AccountDelete]Exit code is invalid.(ExitCode={0},Output={1})",
                        result, output));
            }
        }
    }
}
