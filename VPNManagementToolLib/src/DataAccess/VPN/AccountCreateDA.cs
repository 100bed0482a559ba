/*
 * Wraps the AccountCreate command for the account named ACCOUNT_NAME. Execute builds the arguments
 * from server, hub, user name and NIC name and runs them through VpnCmdExecute. CreateAccount
 * checks the exit code; when the code is 34, it deletes the existing account with AccountDeleteDA
 * and then retries.
 */
using System;
using VPNManagementToolLib.Util;
using VPNManagementToolLib.DataModel.VPN;

namespace VPNManagementToolLib.DataAccess.VPN
{
    /// <summary>
    /// AccountCreateコマンドのデータアクセスクラス
    /// </summary>
    class AccountCreateDA : DataAccessBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnAccessInfo">接続情報</param>
        public AccountCreateDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        /// <summary>
        /// VLANコマンドを実行する。無事に実行出来たら0を返す。
        /// </summary>
        /// <param name="Server">サーバ名もしくはIPアドレス</param>
        /// <param name="Hub">HubName</param>
        /// <param name="UserName">UserName</param>
        /// <param name="NicName">kernel driver nic</param>
        /// <returns></returns>
        public int Execute(
              string Server
            , string Hub
            , string UserName
            , string NicName
            , out string Output
            )
        {
            // VLANコマンド実行
            string arg, output;
            String strPassword;
            // The /PASSWORD option is added only for a non-empty client password.
            if ((_vpnAccessInfo.vpnclientConnectionPassword == null) ||
                (_vpnAccessInfo.vpnclientConnectionPassword.Length <= 0))
            {
                strPassword = "";
            }
            else
            {
                strPassword = " /PASSWORD:" + _vpnAccessInfo.vpnclientConnectionPassword;
            }
            // Example with no client password: "/CSV /CLIENT localhost /cmd AccountCreate ", then
            // ACCOUNT_NAME, then " /SERVER:vpn1 /HUB:H /USERNAME:u /NICNAME:n" for server "vpn1",
            // hub "H", user "u" and NIC "n".
            arg = string.Format("/CSV /CLIENT localhost{0} /cmd AccountCreate {1} /SERVER:{2} /HUB:{3} /USERNAME:{4} /NICNAME:{5}"
                , strPassword, ACCOUNT_NAME, Server, Hub, UserName, NicName);
            int result = VpnCmdExecute(arg, out output);

            Output = output;
            return result;
        }

        /// <summary>
        /// アカウントを作成する。
        /// </summary>
        /// <param name="Server">サーバ名もしくはIPアドレス</param>
        /// <param name="Hub">HubName</param>
        /// <param name="UserName">UserName</param>
        /// <param name="NicName">kernel driver nic</param>
        public void CreateAccount(
            string Server
            , string Hub
            , string UserName
            , string NicName
        )
        {
            string output;
            int result = Execute(Server, Hub, UserName, NicName, out output);
            if (result != 0)
            {
                if (result == 34) //同じサーバ名、ハブ名、ユーザ名のアカウントがクライアントにすでに存在するため、作成できない場合
                {
                    try
                    {
                        // The delete uses the same access info and removes the account named
                        // ACCOUNT_NAME.
                        AccountDeleteDA accountDeleteDA = new AccountDeleteDA(_vpnAccessInfo);
                        accountDeleteDA.DeleteAccount();
                    }
                    catch (Exception ex)
                    {
                        // A failed delete is wrapped in AccountCreateException, so callers see it
                        // as a create failure.
                        throw new AccountCreateException(ex);
                    }
                    // The retry is a recursive call that goes through the same checks, so another
                    // 34 triggers another delete and retry.
                    CreateAccount(Server, Hub, UserName, NicName);
                }
                else
                {

                    // Any other nonzero code fails with the exit code and command output in the
                    // message.
                    throw new AccountCreateException(
                        string.Format("[AccountCreate]Exit code is invalid.(ExitCode={0},Output={1})",
                            result, output));
                }
            }
        }
    }
}
