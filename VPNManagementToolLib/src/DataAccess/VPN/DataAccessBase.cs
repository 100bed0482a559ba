/*
 * Base class for every vpncmd data-access class here. It holds the VPN access settings, the fixed
 * account name and the timeouts, and it runs the external commands. VpnCmdExecute starts the 64-
 * or 32-bit vpncmd, chosen by the OS, from the configured directory, and RouteExecute starts
 * route.exe from the ComSpec directory. Both capture output asynchronously into per-instance
 * buffers and wait up to 5000 ms; they kill a process still running and return -1, otherwise they
 * return its exit code. Captured text comes back with every line ending normalised to CRLF.
 */
using System;
using System.Text;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;
using System.Diagnostics;
using System.IO;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class DataAccessBase
    {
        /// <summary>
        /// Every derived command targets this one account name, so the tool manages a single vpncmd
        /// account.
        /// </summary>
        protected const string ACCOUNT_NAME = "VPNManagementToolAccount";
        /// <summary>
        /// Timeouts are in milliseconds. A command still running after this long is killed and
        /// reported as -1.
        /// </summary>
        protected int VPNCMD_EXEC_MAX_WAIT_MS = 5000;
        protected int ROUTE_EXEC_MAX_WAIT_MS = 5000;
        /// <summary>
        /// This default object is kept when the constructor receives null, so derived classes can
        /// read settings without null checks.
        /// </summary>
        protected clsVpnAccessInfo _vpnAccessInfo = new clsVpnAccessInfo();

        /// <summary>
        /// These buffers are filled by the DataReceived handlers and cleared at the start of each
        /// run, so one instance should run only one command at a time.
        /// </summary>
        protected StringBuilder outputConsole = new StringBuilder();
        protected StringBuilder errorConsole = new StringBuilder();

        public DataAccessBase(clsVpnAccessInfo vpnAccessInfo)
        {
            if (vpnAccessInfo != null)
            {
                // The caller's object is stored by reference, so the backslash trim below also
                // changes the caller's instance.
                this._vpnAccessInfo = vpnAccessInfo;

                // 最後が‘\’で終わっていたら取り除く
                if (_vpnAccessInfo.vpncmdDeployDirectoryPath != null
                    && _vpnAccessInfo.vpncmdDeployDirectoryPath.Length > 0
                    && _vpnAccessInfo.vpncmdDeployDirectoryPath[_vpnAccessInfo.vpncmdDeployDirectoryPath.Length - 1] == '\\')
                {
                    // Only one trailing backslash is removed; for example, "C:\vpn\" becomes
                    // "C:\vpn". The later "{0}\\vpncmd.exe" format then produces a single
                    // separator.
                    _vpnAccessInfo.vpncmdDeployDirectoryPath = _vpnAccessInfo.vpncmdDeployDirectoryPath.Substring(0, _vpnAccessInfo.vpncmdDeployDirectoryPath.Length - 1);
                }
            }
        }

        //======================================================================
        /// <summary>
        /// VPNコマンド実行
        /// </summary>
        /// <param name="Arguments"></param>
        /// <param name="Output"></param>
        /// <returns></returns>
        //======================================================================
        protected int VpnCmdExecute(string Arguments,
                         out string Output)
        {
            outputConsole.Clear();
            int ret = -1;
            Output = null;

            Process p = new Process();

            try
            {

                //----------------------------------------------------------------------------
                // プロセス情報の指定
                //----------------------------------------------------------------------------
                if (Environment.Is64BitOperatingSystem)
                {
                    p.StartInfo.FileName = string.Format("{0}\\vpncmd_x64.exe", _vpnAccessInfo.vpncmdDeployDirectoryPath);
                }
                else
                {
                    p.StartInfo.FileName = string.Format("{0}\\vpncmd.exe", _vpnAccessInfo.vpncmdDeployDirectoryPath);
                }
                p.StartInfo.UseShellExecute = false; //シェルを使用しない
                p.StartInfo.RedirectStandardOutput = true; //標準出力をリダイレクトする
                p.StartInfo.RedirectStandardInput = false; //標準入力をリダイレクトしない
                p.StartInfo.CreateNoWindow = true; //新しいウィンドウを作らない
                p.StartInfo.Arguments = Arguments;
                
                // vpncmd output is decoded as UTF-8, while route.exe below uses the system default
                // code page.
                p.StartInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;

                p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);

                p.Start();
                // Asynchronous reading has to start after Start. Reading this way keeps vpncmd
                // from blocking on a full output pipe while this thread waits for it to exit.
                p.BeginOutputReadLine();

                // When the timed wait returns true, the parameterless WaitForExit also waits for
                // the asynchronous output events to finish, so outputConsole is complete before it
                // is read.
                if (p.WaitForExit(VPNCMD_EXEC_MAX_WAIT_MS))
                {
                    p.WaitForExit();
                }

                // After a timeout, the process is killed and ret keeps -1, which every caller
                // shown treats as a failing exit code.
                if (!p.HasExited)
                {
                    p.Kill();
                }
                else
                {
                    ret = p.ExitCode;
                }

                p.CancelOutputRead();
            }
            finally
            {
                p.Close();
                p.Dispose();
            }

            // For example, "a\nb\r\nc\r" becomes "a\r\nb\r\nc\r\n". The first two replaces fold
            // every ending to \n, so the last one cannot double an existing CRLF.
            Output = outputConsole.ToString().Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");

            return ret;
        }
        
        //======================================================================
        /// <summary>
        /// route.exe実行
        /// </summary>
        /// <param name="Arguments"></param>
        /// <param name="Output"></param>
        /// <param name="Error"></param>
        /// <returns></returns>
        //======================================================================
        protected int RouteExecute(string Arguments, 
                         out string Output,
                         out string Error)
        {
            outputConsole.Clear();
            errorConsole.Clear();
            int ret = -1;
            Output = null;
            Error = null;
            
            Process p = new Process();
            
            try
            {
                // route.exe is taken from the folder of the command interpreter named by the
                // ComSpec environment variable.
                p.StartInfo.FileName = string.Format("{0}\\route.exe",Path.GetDirectoryName(Environment.GetEnvironmentVariable("ComSpec")));
                p.StartInfo.UseShellExecute = false; //シェルを使用しない
                p.StartInfo.RedirectStandardOutput = true; //標準出力をリダイレクトする
                p.StartInfo.RedirectStandardError = true; //標準エラーをリダイレクトする
                p.StartInfo.RedirectStandardInput = false; //標準入力をリダイレクトしない
                p.StartInfo.CreateNoWindow = true; //新しいウィンドウを作らない
                p.StartInfo.Arguments = Arguments;

                p.StartInfo.StandardOutputEncoding = System.Text.Encoding.Default;

                //成功時処理
                p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);

                //エラー時処理
                p.ErrorDataReceived += new DataReceivedEventHandler(p_ErrorDataReceived);

                p.Start();
                p.BeginOutputReadLine();
                // Standard error is read asynchronously too, so neither pipe can fill up and stall
                // route.exe while the other is being drained.
                p.BeginErrorReadLine();

                //タイムアウト
                if (p.WaitForExit(ROUTE_EXEC_MAX_WAIT_MS))
                {
                    p.WaitForExit();
                }

                if (!p.HasExited)
                {
                    p.Kill();
                }
                else
                {
                    ret = p.ExitCode;
                }

                p.CancelOutputRead();
                p.CancelErrorRead();
            }
            finally
            {
                p.Close();
                p.Dispose();
            }

            Output = outputConsole.ToString().Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            Error = errorConsole.ToString().Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");

            return ret;
        }

        //======================================================================
        /// <summary>
        /// 標準出力の読み込みイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //======================================================================
        protected void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // The final event of a stream carries null Data, which AppendLine adds as an empty
            // line.
            outputConsole.AppendLine(e.Data);
        }

        //======================================================================
        /// <summary>
        /// 標準エラーの読み込みイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //======================================================================
        protected void p_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            errorConsole.AppendLine(e.Data);
        }
    }
}
