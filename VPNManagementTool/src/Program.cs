/*
 * Starts the VPN management client: it reads an optional language switch, installs exit and crash
 * handlers, and refuses to run a second copy through a machine-wide named mutex. It then launches
 * a helper VPN client process if one is configured. Next it initialises the shared library from
 * user settings, with or without proxy details. Finally it runs the login form inside the
 * application context. Every startup failure shows a message box, writes a log entry and returns
 * from Main before any form opens.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementToolLib;
using VPNManagementToolLib.Util;

namespace VPNManagementTool
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced while the application runs;
        /// ownership is taken once, at the single-instance check in Main.
        /// </summary>
        private static Mutex mutex;
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Only the first argument is examined, and case does not matter, so "/EN" also selects
            // English; any other value leaves the UI culture as the system default.
            if (args.Length != 0)
            {
                if (args[0].ToLower().Equals("/en"))
                {
                    Thread.CurrentThread.CurrentUICulture =
                    CultureInfo.CreateSpecificCulture("en");
                }
                else if (args[0].ToLower().Equals("/ja"))
                {
                    Thread.CurrentThread.CurrentUICulture =
                    CultureInfo.CreateSpecificCulture("ja");
                }
            }
            // These visual settings must be applied before the first window is created; Windows
            // Forms throws if the text-rendering default is set after that.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );

            //アプリケーション終了時の処理を設定
            Application.ApplicationExit += new EventHandler( Application_ApplicationExit );
            //未ハンドルの例外が発生した場合に実行される処理を設定
            Application.SetCompatibleTextRenderingDefault( false );
            // UI-thread exceptions are routed here and non-UI-thread exceptions to the domain
            // handler below; both end in processUnknownException.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler( Application_ThreadException );
            Thread.GetDomain().UnhandledException +=
                    new UnhandledExceptionEventHandler( Thread_UnhandledException );

            // The logger has to be configured before the first WriteInfo or WriteError call,
            // including those in the error paths below.
            HandleLog4Net.SetLogger( MethodBase.GetCurrentMethod().DeclaringType );
            HandleLog4Net.WriteInfo( string.Format( "[START] {0}", Properties.Resources.SystemName ) );

            //多重起動チェック
            mutex = new Mutex(false, "Global\\"+Properties.Settings.Default.ApplicationName);


            // Directory of the running assembly; relative paths from settings (command tool,
            // response XML, license info, client folder) are resolved against it.
            string deplyPath = null;
            try
            {
                deplyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

 

            }
            catch ( Exception e )
            {
                MessageBox.Show(Properties.ErrorResource.Message_InitLibException,
                    Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("[ERROR]InitLib:{0}", Properties.ErrorResource.Log_InitLibException), e);
                return;
            }

            // A zero timeout means the check returns at once. False means another process, in any
            // user session because of the Global\ prefix, already owns the mutex, so this instance
            // stops.
            if (!mutex.WaitOne(0, false))
            {
                HandleLog4Net.WriteError(string.Format("[ERROR]MutexCheck:{0}", Properties.ErrorResource.Log_Error_MutexCheck));
                MessageBox.Show(Properties.ErrorResource.Message_Error_MutexCheck,
                    Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // CallUpgrade carries user settings over from a previous application version once.
            // Clearing the flag is persisted by Save in Application_ApplicationExit, so later
            // starts skip the upgrade.
            if (Properties.Settings.Default.CallUpgrade)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.CallUpgrade = false;
            }

            // Runs before library initialisation and never aborts startup; its failures are only
            // logged.
            startVpnclient();

            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();

            // レスポンスコードの定義情報のパスの指定
            VPNManagementToolLib.DataAccess.ResponseMessageDA.SetMessagePath( deplyPath, Properties.Settings.Default.ResponseMessageXml );
            VPNManagementToolLib.DataAccess.ResponseMessageDA.ShowResponseCode = Properties.ErrorResource.Message_ShowResponse;
            // ライセンス種別の定義情報のパスの指定
            VPNManagementToolLib.DataAccess.LicenseTypeInfoDA.SetLicenseInfoPath( deplyPath, Properties.Settings.Default.UserAgreementDeployPath );
            
            try
            {

                string clientCmdPath;
                // A rooted setting is used as is; otherwise it is appended to the deploy
                // directory, e.g. "tools\cmd.exe" with deploy path "C:\App" gives
                // "C:\App\tools\cmd.exe".
                if ( Path.IsPathRooted( Properties.Settings.Default.VpnCmdDeployPath ) )
                {
                    clientCmdPath = Properties.Settings.Default.VpnCmdDeployPath;
                }
                else
                {
                    clientCmdPath = deplyPath + "\\" + Properties.Settings.Default.VpnCmdDeployPath;
                }

                // 暗号化されている接続パスワードを平文に戻す
                string password = LibraryContext.Library.DecryptVpnClientConnectPassword(Properties.Settings.Default.VpnClientConnectPassword);
                
                // ProxyConnectType is stored as an int and compared with the enum value for a
                // direct connection; any other value takes the proxy branch.
                if (Properties.Settings.Default.ProxyConnectType == (int)EnumDatas.Types.InternetConnectType.ConnectDirect)
                {
                    // プロキシなしの場合はプロキシ情報にnullを指定する
                    LibraryContext.Library.InitLib(Properties.Settings.Default.OptionAuthenticationServer, null,
                        clientCmdPath, password, Properties.Settings.Default.VLANAdapterName,
                        Properties.Settings.Default.CommandRetryCount, Properties.Settings.Default.CommandRetryIntervalMilliSecond);
                }
                else
                {
                    // The proxy fields are copied into the shared UserContext.ProxyInfo, so the
                    // same object passed to InitLib is also reachable by other code through
                    // UserContext.
                    UserContext.ProxyInfo.HostName = Properties.Settings.Default.ProxyHostName;
                    UserContext.ProxyInfo.Port = Properties.Settings.Default.ProxyPortNo;
                    UserContext.ProxyInfo.User = Properties.Settings.Default.ProxyUser;
                    UserContext.ProxyInfo.Password = Properties.Settings.Default.ProxyPassword;
                    LibraryContext.Library.InitLib(Properties.Settings.Default.OptionAuthenticationServer, UserContext.ProxyInfo, 
                        clientCmdPath, password, Properties.Settings.Default.VLANAdapterName,
                        Properties.Settings.Default.CommandRetryCount, Properties.Settings.Default.CommandRetryIntervalMilliSecond);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show( Properties.ErrorResource.Message_InitLibException,
                    Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                HandleLog4Net.WriteError(string.Format("[ERROR]InitLib:{0}", Properties.ErrorResource.Log_InitLibException), e);
                return;
            }

            // Application.Run returns once the context exits, which happens when its main form
            // closes; the using block then disposes the context before the END log line.
            using ( Context.AppContext appCtx = Context.AppContext.Instance )
            {
                //アプリケーションを実行
                appCtx.MainForm = new frmLogin();
                Application.Run( appCtx );
            }
            HandleLog4Net.WriteInfo( string.Format( "[END] {0}", Properties.Resources.SystemName ) );
        }

        /// <summary>
        /// Logs the exception, then informs the user; it does not end the application itself.
        /// </summary>
        private static void processUnknownException(Exception ex)
        {
            VPNManagementToolLib.Util.HandleLog4Net.WriteError( Properties.ErrorResource.Log_Error_Application, ex );
            // エラーメッセージ
            MessageBox.Show( Properties.ErrorResource.Message_Error_Application,
                Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }

        /// <summary>
        /// アプリケーション終了時に設定を保存します。
        /// </summary>
        private static void Application_ApplicationExit( object sender , EventArgs e )
        {
            // This is where setting changes made during the run, including the cleared CallUpgrade
            // flag, are written to storage.
            Properties.Settings.Default.Save( );
        }

        /// <summary>
        /// 例外が発生した時のイベント
        /// </summary>
        private static void Application_ThreadException( object sender , ThreadExceptionEventArgs e )
        {
            //例外処理内容を記述
            processUnknownException( e.Exception );
        }

        /// <summary>
        /// スレッド上での例外が発生した場合に実行される処理を設定します。
        /// </summary>
        private static void Thread_UnhandledException( object sender , UnhandledExceptionEventArgs e )
        {
            //例外処理内容を記述
            processUnknownException( e.ExceptionObject as Exception );
        }

        /// <summary>
        /// Vconnectを起動します。
        /// </summary>
        private static void startVpnclient( )
        {
            // A null or empty setting skips the helper client entirely.
            string vpnClientPath = Properties.Settings.Default.VpnClientDeployPath;
            if (vpnClientPath != null && vpnClientPath.Length > 0)
            {
                string exeName = "vpnclient";
                // The executable name follows OS bitness, so a 64-bit Windows looks for and
                // launches "vpnclient_x64".
                if ( Environment.Is64BitOperatingSystem)
                {
                    exeName = "vpnclient_x64";
                }
                
                string deplyPath = null;
                // デプロイパスを取得
                deplyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if ( vpnClientPath.Length == 0)
                {
                    VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("[ERROR]startVpnclient:{0}", Properties.ErrorResource.Log_InitVPNClientException));
                    return;
                }

                try
                {
                    // Counts running processes with the chosen name across the machine. With 0 or
                    // 1 a new process is started; with 2 or more nothing is launched.
                    Process[] vpnProcess = Process.GetProcessesByName(exeName);
                    bool isStartMyProcess = false;
                    if (vpnProcess == null || vpnProcess.Length == 0)
                    {
                        // プロセス起動
                        isStartMyProcess = true;
                    }
                    else if (vpnProcess.Length < 2)
                    {
                        // 別ユーザで起動はしていないため起動する
                        isStartMyProcess = true;
                    }

                    if (isStartMyProcess)
                    {
                        Process pForVpnclient = new Process();
                        try
                        {
                            // Vconnectのパスを編集
                            if (Path.IsPathRooted(vpnClientPath))
                            {
                                // A rooted setting such as "D:\Client" gives
                                // "D:\Client\vpnclient.exe"; a relative "client" with deploy path
                                // "C:\App" gives "C:\App\client\vpnclient.exe".
                                pForVpnclient.StartInfo.FileName = string.Format("{0}\\{1}.exe", vpnClientPath, exeName);
                            }
                            else
                            {
                                pForVpnclient.StartInfo.FileName = string.Format("{0}\\{1}\\{2}.exe", deplyPath, vpnClientPath, exeName);
                            }
                            
                            // UseShellExecute must be false for CreateNoWindow to take effect, so
                            // the helper starts with no console window.
                            pForVpnclient.StartInfo.UseShellExecute = false;
                            pForVpnclient.StartInfo.CreateNoWindow = true;
                            pForVpnclient.StartInfo.Arguments = "/uihelp";
                            try
                            {
                                // A failed start, for example a missing executable, is logged and
                                // swallowed, so the login form still appears.
                                pForVpnclient.Start();
                                VPNManagementToolLib.Util.HandleLog4Net.WriteInfo("startVpnclient:Start " + exeName);

                            }
                            catch (Exception pe)
                            {
                                VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("[ERROR]startVpnclient:{0}", Properties.ErrorResource.Log_InitVPNClientException), pe);
                            }
                        }
                        finally
                        {
                            // Vconnectプロセスを解放
                            pForVpnclient.Close();
                            // Only the local Process object is released here; the started helper
                            // process keeps running.
                            pForVpnclient.Dispose();
                        }
                    }


                }
                catch (InvalidOperationException e)
                {
                    // Only InvalidOperationException is caught here; other exception types leave
                    // this method.
                    VPNManagementToolLib.Util.HandleLog4Net.WriteError(string.Format("[ERROR]startVpnclient:{0}", Properties.ErrorResource.Log_InitVPNClientException), e);
                }
            }
        }
        /// <summary>
        /// 指定フォルダのファイルシステムパスを取得
        /// </summary>
        public static string getFileSystemPath( Environment.SpecialFolder folder )
        {
            // Builds "<special folder>\<CompanyName>\<ProductName>", for example under the
            // ApplicationData folder.
            string folderPath = string.Format( "{0}\\{1}\\{2}" , Environment.GetFolderPath( folder ) ,
                Application.CompanyName , Application.ProductName );

            string spath = null;

            // Locking on typeof(Application) serialises callers within this process, so two
            // threads cannot both create the folder at once.
            lock ( typeof( Application ) )
            {
                // Returns null when creation fails with one of the caught exception types, after
                // logging it; callers must handle a null result.
                if ( !Directory.Exists( folderPath ) )
                {
                    try
                    {
                        Directory.CreateDirectory( folderPath );
                        spath = folderPath;
                    }
                    catch ( PathTooLongException ex )
                    {
                        HandleLog4Net.WriteError( "[ERROR]getFileSystemPath" , ex );
                    }
                    catch ( DirectoryNotFoundException ex )
                    {
                        HandleLog4Net.WriteError( "[ERROR]getFileSystemPath" , ex );
                    }
                    catch ( IOException ex )
                    {
                        HandleLog4Net.WriteError( "[ERROR]getFileSystemPath" , ex );
                    }
                    catch ( UnauthorizedAccessException ex )
                    {
                        HandleLog4Net.WriteError( "[ERROR]getFileSystemPath" , ex );
                    }
                    catch ( NotSupportedException ex )
                    {
                        HandleLog4Net.WriteError( "[ERROR]getFileSystemPath" , ex );
                    }
                }
                else
                {
                    spath = folderPath;
                }
            }
            return spath;
        }
    }
}
