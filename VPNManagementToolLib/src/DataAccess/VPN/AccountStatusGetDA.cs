/*
 * Queries vpncmd's AccountStatusGet for the tool's account and turns the result into booleans.
 * Execute builds and runs the command. IsConnect looks only at the exit code, while
 * IsConnectCompleted also parses the CSV output for the session status row. Both treat exit codes
 * 36 and 37 as not connected and throw AccountStatusGetException for any other nonzero code, so
 * callers must handle that exception as well as a false result.
 */
using System;
using System.Linq;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class AccountStatusGetDA : DataAccessBase
    {
        public AccountStatusGetDA(clsVpnAccessInfo vpnAccessInfo)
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

            arguments = string.Format(
                "/CSV /CLIENT localhost{0} /cmd AccountStatusGet {1}",
                vpnClientPassArg,
                ACCOUNT_NAME);
            int retInt = VpnCmdExecute(arguments, out output);

            Output = output;
            return retInt;
        }

        //======================================================================
        /// <summary>
        /// 仮想LANカードとVPNサーバーが接続しているかどうかを返します。
        /// </summary>
        /// <returns></returns>
        //======================================================================
        public bool IsConnect()
        {
            string output;
            int ret;

            bool retBool = false;

            ret = Execute(out output);
            if (ret != 0)
            {
                // Only these two codes count as an ordinary disconnected state. Every other
                // nonzero code, including -1 from a timed-out vpncmd, is thrown.
                switch (ret)
                {
                    case 36:// 指定したアカウントが存在していない
                    case 37:// 指定したアカウントが存在しているが、接続先 VPN Server またはブリッジが指定されていない
                        retBool = false;
                        break;
                    default:
                        throw new AccountStatusGetException(string.Format("[{0}]Exit code is invalid.(ExitCode={1},Output={2})", "AccountStatusGet", ret, output));
                }
            }
            // The result is therefore true exactly when vpncmd exited with 0.
            if (ret == 0)
            {
                retBool = true;
            }

            return retBool;
        }

        //======================================================================
        /// <summary>
        /// 拠点間VPN通信が可能な状態かどうかを取得
        /// </summary>
        /// <returns></returns>
        //======================================================================
        public bool IsConnectCompleted()
        {
            string output;
            int ret;

            bool retBool = false;

            ret = Execute(out output);
            if (ret != 0)
            {
                // Unlike IsConnect, a 36 or 37 does not end the method here. Execution falls
                // through to the parsing below with retBool still false.
                switch (ret)
                {
                    case 36:// 指定したアカウントが存在していない
                    case 37:// 指定したアカウントが存在しているが、接続先 VPN Server またはブリッジが指定されていない
                        retBool = false;
                        break;
                    default:
                        throw new AccountStatusGetException(string.Format("[{0}]Exit code is invalid.(ExitCode={1},Output={2})", "AccountStatusGet", ret, output));
                }
            }

            //----------------------------------------------------------------------------
            // 出力のSession Statusから接続完了かどうかを判定
            //----------------------------------------------------------------------------
            Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(
                new System.IO.StringReader(Common.ReplaceStringByRegex(Common.GetStringByRegex(output, "\\r\\n\\r\\n[\\w\\W]*\\r\\n\\r\\n"), "\r\n\r\n", "")));
            // The parser gets the part of the output that the regex bounds by blank-line pairs
            // (CRLF CRLF), with those pairs removed. This relies on VpnCmdExecute having
            // normalised every line ending to CRLF. TextFieldParser also keeps quoted fields that
            // contain commas as one field.
            parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
            parser.SetDelimiters(new string[] { "," });
            while (!parser.EndOfData)
            {
                string[] words = parser.ReadFields();
                // Rows with fewer than two fields are skipped.
                if (words != null && words.Length >= 2)
                {
                    // The first row whose item column contains "Session Status" decides the
                    // result: true only if its value contains "Connection Completed". If no such
                    // row appears, the method returns false, even when the exit code was 0.
                    if (words[0] != null && words[0].Contains("Session Status"))
                    {
                        if (words[1] != null && words[1].Contains("Connection Completed"))
                        {
                            retBool = true;
                        }
                        else
                        {
                            retBool = false;
                        }
                        break;
                    }
                }
            }

            return retBool;
        }
    }
}
