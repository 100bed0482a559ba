/*
 * Drives frmOptionSetting and frmVersionInfo through handlers registered with ui.On, which fill in
 * and close each dialog as it opens from the login or main window. The tests then reload Settings
 * to check what was saved. They also check the running program: which server the next login uses,
 * the update timer's period, and whether closing the main window ends the program.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>Option settings (from frmLogin and frmMain); version and user agreement.</summary>
    public class SettingsDialogTests
    {
        private static void SetOptions(frmOptionSetting f, string server, int minutes, bool minimized, bool logout)
        {
            // A null server leaves the address field untouched.
            if (server != null) { Ui.Type(f, "txtAuthenticationServer", server); }
            ComboBox interval = Ui.Get<ComboBox>(f, "cmbVpnTermStateUpdateInterval");
            // Picks the item whose key equals the minutes; Single fails if the combo offers no
            // such key.
            interval.SelectedItem = interval.Items.Cast<KeyValuePair<int, string>>().Single(i => i.Key == minutes);
            Ui.Get<CheckBox>(f, "chkIsMinimized").Checked = minimized;
            Ui.Get<CheckBox>(f, "chkIsLogout").Checked = logout;
            Ui.Click(f, "btnOK");
        }

        [Fact]
        public void ServerAddressFromTheLoginScreenIsSavedAndUsedForTheNextCall()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                // The test server does not listen at this address, so a login sent there must
                // fail.
                const string nowhere = "http://127.0.0.1:9/";
                string shown = null;
                ui.On<frmOptionSetting>(f => SetOptions(f, nowhere, 0, false, false));
                frmLogin login = App.OpenLogin();
                Ui.Click(login, "miOptionSettings");
                // Reload proves the address was written to disk, not just held in memory.
                Settings.Default.Reload();
                Assert.Equal(nowhere, Settings.Default.OptionAuthenticationServer);

                App.SubmitLogin(login, "example", "manager", "manager1");
                Assert.Equal(new[] { ErrorResource.Message_UserLoginException }, ui.Messages.ToArray());

                ui.On<frmOptionSetting>(f =>
                {
                    // The dialog must reopen showing the address saved last time, before the
                    // handler sets it back to the real server.
                    shown = Ui.Get<TextBox>(f, "txtAuthenticationServer").Text;
                    SetOptions(f, app.Server.BaseUrl, 0, false, false);
                });
                Ui.Click(login, "miOptionSettings");
                Assert.Equal(nowhere, shown);
                App.SubmitLogin(login, "example", "manager", "manager1");
                Assert.True(Ui.PumpUntil(() => Application.OpenForms.OfType<frmMain>().Any()));
                // Only the first failed login's message was shown; the login with the restored
                // address shows none.
                Assert.Single(ui.Messages);
            }
        }

        [Fact]
        public void OptionsFromTheMainWindowSetTheUpdateIntervalAndLogoutBehaviour()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                bool shownDefaults = false;
                ui.On<frmOptionSetting>(f =>
                {
                    // The dialog must open with no interval, both boxes cleared and the address
                    // the app was started with.
                    shownDefaults = Ui.Get<ComboBox>(f, "cmbVpnTermStateUpdateInterval").Text == "None"
                        && !Ui.Get<CheckBox>(f, "chkIsMinimized").Checked && !Ui.Get<CheckBox>(f, "chkIsLogout").Checked
                        && Ui.Get<TextBox>(f, "txtAuthenticationServer").Text == app.Server.BaseUrl;
                    SetOptions(f, null, 5, true, true);
                });
                Ui.Click(main, "miOptionSettings");
                Assert.True(shownDefaults);

                Settings.Default.Reload();
                Assert.Equal(5, Settings.Default.VpnTermStateUpdateIntervalMinute);
                Assert.True(Settings.Default.OptionIsMinimized);
                Assert.True(Settings.Default.OptionIsLogout);
                // The update object's private time field holds the interval in milliseconds: 5 ×
                // 60 × 1000 = 300000.
                Assert.Equal(5 * 60 * 1000, Ui.Get<int>(Ui.Get<object>(main, "vpnTermStateUpdate"), "time"));

                // (Minimising itself cannot be driven here: Xvfb has no window manager to iconify the window.)

                // Logging out ends the program instead of going back to the login screen.
                main.Close();
                // Close asks the logout question once, and then no login form may appear.
                Assert.True(Ui.PumpUntil(() => main.IsDisposed));
                Ui.Pump(300);
                Assert.Equal(new[] { Resources.Message_Logout }, ui.Messages.ToArray());
                Assert.False(Application.OpenForms.OfType<frmLogin>().Any());
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void VersionDialogShowsTheUserAgreement()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                string agreement = null, version = null;
                ui.On<frmVersionInfo>(f =>
                {
                    agreement = Ui.Get<TextBox>(f, "txtUserAgreement").Text;
                    version = Ui.Get<Label>(f, "lblVersion").Text;
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miVersion");
                Assert.StartsWith("User Agreement", agreement);
                Assert.Contains("Keep your user ID and password secret.", agreement);
                // The label must read "Ver." followed by the version of the program's assembly,
                // not of the test assembly.
                Assert.Equal("Ver." + typeof(frmMain).Assembly.GetName().Version, version);
                Assert.Empty(ui.Unexpected);
            }
        }
    }
}
