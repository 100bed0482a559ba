// Test harness: a fresh server stand-in (seed copy) and the program booted against it as Program.Main
// does (keys, message data, library set-up), then logins through frmLogin as a person does.
//
// Usage:
//   using (var app = App.Start())               // server + program set-up; settings reset to defaults
//   using (var ui = new Ui()) {
//       frmMain main = app.Login("manager", "manager1");   // frmLogin -> frmMain, tree built
//       ...
//   }                                           // closes every window, stops the server
// app.ServerConsole holds what the server printed (e.g. the token of a new domain).
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementToolLib;
using VPNManagementToolLib.DataAccess;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VPNManagementTool.Tests.Harness
{
    public sealed class App : IDisposable
    {
        public AuthServerStub.AuthServer Server { get; private set; }
        private readonly StringWriter console = new StringWriter();
        public string Dir { get; private set; }

        public string ServerConsole { get { lock (console) { return console.ToString(); } } }

        /// <summary>The folder of the program (and of the test assembly).</summary>
        public static string ProgramDir
        {
            get { return Path.GetDirectoryName(typeof(frmLogin).Assembly.Location); }
        }

        /// <param name="editSeed">Optional change to the seed's text before the server loads it.</param>
        public static App Start(int sessionIdleSeconds = 600, Func<string, string> editSeed = null)
        {
            App app = new App();
            app.Dir = Path.Combine(Path.GetTempPath(), "vpnmt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(app.Dir);
            string seed = Path.Combine(app.Dir, "seed.xml");
            File.Copy(Path.Combine(ProgramDir, "seed.xml"), seed);
            if (editSeed != null) { File.WriteAllText(seed, editSeed(File.ReadAllText(seed))); }
            app.Server = new AuthServerStub.AuthServer(seed, 0, sessionIdleSeconds, TextWriter.Synchronized(app.console));
            app.Server.Start();

            ResetSettings();
            Settings.Default.OptionAuthenticationServer = app.Server.BaseUrl;
            Stubs.Prepare(app.Dir);
            Boot();
            return app;
        }

        /// <summary>Every setting back to its default, as at a first start: Mono's settings provider's user.config
        /// is deleted and the settings read again. (Mono's Settings.Reset saves the values it had read.)</summary>
        public static void ResetSettings()
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            Settings.Default.CallUpgrade.ToString(); // (the provider finds its files at the first read)
            foreach (SettingsProvider provider in Settings.Default.Providers)
            {
                object files = provider.GetType().GetField("impl", any).GetValue(provider);
                var map = (ExeConfigurationFileMap)files.GetType().GetField("exeMapCurrent", any).GetValue(files);
                foreach (string file in new[] { map.RoamingUserConfigFilename, map.LocalUserConfigFilename })
                {
                    if (File.Exists(file)) { File.Delete(file); }
                }
            }
            Settings.Default.Reload();
        }

        /// <summary>What Program.Main does before the login window opens.</summary>
        public static void Boot()
        {
            string deplyPath = ProgramDir;
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            ResponseMessageDA.SetMessagePath(deplyPath, Settings.Default.ResponseMessageXml);
            ResponseMessageDA.ShowResponseCode = ErrorResource.Message_ShowResponse;
            LicenseTypeInfoDA.SetLicenseInfoPath(deplyPath, Settings.Default.UserAgreementDeployPath);
            string password = LibraryContext.Library.DecryptVpnClientConnectPassword(Settings.Default.VpnClientConnectPassword);
            LibraryContext.Library.InitLib(Settings.Default.OptionAuthenticationServer, null,
                Stubs.VpnCmdDir, password, Settings.Default.VLANAdapterName,
                Settings.Default.CommandRetryCount, Settings.Default.CommandRetryIntervalMilliSecond);
        }

        /// <summary>Opens the login window as Program.Main does.</summary>
        public static frmLogin OpenLogin()
        {
            frmLogin login = new frmLogin();
            Context.AppContext.Instance.MainForm = login;
            login.Show();
            Ui.Pump(100);
            return login;
        }

        /// <summary>Fills the login window and presses OK.</summary>
        public static void SubmitLogin(frmLogin login, string domain, string user, string password)
        {
            Ui.Type(login, "txtDomainName", domain);
            Ui.Type(login, "txtUserID", user);
            Ui.Type(login, "txtPassword", password);
            Ui.Click(login, "btnOK");
        }

        /// <summary>Logs in through frmLogin and waits for frmMain with its tree.</summary>
        public frmMain Login(string user, string password, string domain = "example")
        {
            frmLogin login = OpenLogin();
            SubmitLogin(login, domain, user, password);
            frmMain main = null;
            bool shown = Ui.PumpUntil(() =>
            {
                main = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
                return main != null && Ui.Get<TreeView>(main, "tvMenu").Nodes.Count > 0;
            });
            if (!shown) { throw new InvalidOperationException("frmMain did not open"); }
            Ui.Pump(300);
            return main;
        }

        /// <summary>Closes every window the way a person would (answering the logout question).</summary>
        public static void CloseAll()
        {
            using (Ui ui = new Ui())
            {
                for (int i = 0; i < 5 && Application.OpenForms.Count > 0; i++)
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal) { form.DialogResult = DialogResult.Cancel; }
                        else { form.Close(); }
                    }
                    Ui.Pump(200);
                }
            }
        }

        public void Dispose()
        {
            CloseAll();
            Server.Dispose();
            Stubs.Cleanup();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
