/*
 * Wraps the AccountPasswordSet command. Execute sets a standard password on the account named
 * ACCOUNT_NAME through VpnCmdExecute. SetPassword throws AccountPasswordSetException for any
 * nonzero exit code.
 */
using System;
using VPNManagementToolLib.Util;
using VPNManagementToolLib.DataModel.VPN;

namespace VPNManagementToolLib.DataAccess.VPN
{
    /// <summary>
    /// AccountPasswordSetコマンドのデータアクセスクラス
    /// </summary>
    class AccountPasswordSetDA : DataAccessBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnAccessInfo">接続情報</param>
        public AccountPasswordSetDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        /// <summary>
        /// VLANコマンドを実行する。無事に実行出来たら0を返す。
        /// </summary>
        /// <param name="Password">パスワード</param>
        /// <returns></returns>
        public int Execute(string Password, out string Output)
        {
            // VLANコマンド実行
            string arg, output;
            String strPassword;
            // Only a non-empty client password adds the first /PASSWORD option.
            if ((_vpnAccessInfo.vpnclientConnectionPassword == null) ||
                (_vpnAccessInfo.vpnclientConnectionPassword.Length <= 0))
            {
                strPassword = "";
            }
            else
            {
                strPassword = " /PASSWORD:" + _vpnAccessInfo.vpnclientConnectionPassword;
            }
            // Two /PASSWORD: options can appear. The optional one before /cmd comes from the
            // client connection info; the one after ACCOUNT_NAME is the new account password. For
            // example, client password "c" and Password "n" give "/CSV /CLIENT localhost
            // /PASSWORD:c /cmd AccountPasswordSet ", then ACCOUNT_NAME, then " /PASSWORD:n
            // /TYPE:standard".
            arg = string.Format("/CSV /CLIENT localhost{0} /cmd AccountPasswordSet {1} /PASSWORD:{2} /TYPE:standard", strPassword, ACCOUNT_NAME, Password);
            int result = VpnCmdExecute(arg, out output);

            Output = output;
            return result;
        }

        /// <summary>
        /// アカウントのパスワードを設定する。
        /// </summary>
        /// <param name="Password">パスワード</param>
        public void SetPassword(string Password)
        {
            string output;
            int result = Execute(Password, out output);
            // Only exit code 0 is success; the exception message includes the code and the output.
            if (result != 0)
            {
                throw new AccountPasswordSetException(
                    string.Format("[AccountPasswordSet]Exit code is invalid.(ExitCode={0},Output={1})",
                        result, output));
            }
        }
    }
}
