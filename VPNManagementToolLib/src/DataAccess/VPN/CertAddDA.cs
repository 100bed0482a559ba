/*
 * Registers CA certificates with the local VPN client in one vpncmd run. AddCert writes each
 * certificate text to its own temp file, then writes a bulk command file with one CertAdd line per
 * certificate. It hands that file to BulkExecute, which runs vpncmd with /in so all the commands
 * execute in a single process. The temp files are removed in a finally block whatever happens, and
 * a nonzero exit code is raised as CertAddException only after that cleanup.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class CertAddDA : DataAccessBase
    {
        public CertAddDA(clsVpnAccessInfo vpnAccessInfo)
            : base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// vpncmdの実施
        /// </summary>
        /// <param name="BulkCommandFilePath"></param>
        /// <param name="Output"></param>
        /// <returns></returns>
        //======================================================================
        public int BulkExecute(string BulkCommandFilePath,out string Output)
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

            // The path is wrapped in quotes so that a temp directory containing spaces still
            // reaches vpncmd as one argument.
            arguments = string.Format("/CSV /CLIENT localhost{0} /in:\"{1}\"",
                vpnClientPassArg,
                BulkCommandFilePath);
            int retInt = this.VpnCmdExecute(arguments, out output);

            Output = output;
            return retInt;
        }

        //======================================================================
        /// <summary>
        /// 証明関連の処理を行う
        /// </summary>
        /// <param name="CAList"></param>
        //======================================================================
        public void AddCert(List<string> CAList)
        {
            string output;
            int ret;

            List<string> tempCertFileList = new List<string>();
            string tempBulkFileName  =null;
            try
            {
                for (int i = 0; i < CAList.Count;i++)
                {
                    // GetTempFileName creates an empty file with a unique name. Each certificate
                    // gets its own file so the CertAdd lines can refer to it by path.
                    string tempCertFileName = System.IO.Path.GetTempFileName();
                    // The file is written as UTF-8 without a byte-order mark, so its first bytes
                    // are the certificate text itself.
                    System.IO.File.WriteAllText(tempCertFileName, CAList[i], new UTF8Encoding(false));
                    tempCertFileList.Add(tempCertFileName);
                }

                tempBulkFileName = System.IO.Path.GetTempFileName();
                using (StreamWriter tempBulkFile = new StreamWriter(tempBulkFileName, false, new UTF8Encoding(false)))
                {
                    for (int i = 0; i < tempCertFileList.Count;i++ )
                    {
                        // For two certificates, the bulk file holds two lines, each one CertAdd
                        // followed by the quoted temp path, in list order. An empty list produces
                        // an empty bulk file.
                        tempBulkFile.WriteLine(string.Format("CertAdd \"{0}\"", tempCertFileList[i]));
                    }
                }

                ret = BulkExecute(tempBulkFileName, out output);
            }
            finally
            {
                // Deletion errors are swallowed, so one locked file does not stop the rest from
                // being removed or replace an exception already in flight.
                for (int i = 0; i < tempCertFileList.Count; i++)
                {
                    try
                    {
                        System.IO.File.Delete(tempCertFileList[i]);
                    }
                    catch
                    {
                    }
                }
                try
                {
                    if (tempBulkFileName != null)
                    {
                        System.IO.File.Delete(tempBulkFileName);
                    }
                }
                catch
                {
                }
            }

            // ret is checked only after the finally block, so the temp files are already gone when
            // the exception is thrown.
            if (ret != 0)
            {
                throw new CertAddException(string.Format("[{0}]Exit code is invalid.(ExitCode={1},Output={2})", "CertAdd", ret, output));
            }
        }
    }
}
