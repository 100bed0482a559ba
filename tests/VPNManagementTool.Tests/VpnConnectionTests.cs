/*
 * Tests the VPN features through the main window. These cover the per-terminal route checkboxes,
 * the local LAN setting, the status poller, and connecting, failing to connect and disconnecting.
 * They also cover resetting routes, resuming after a restart or standby, and the connection
 * watchdog. Each test starts the app, logs in as manager, acts through tree nodes, menus and pane
 * controls, then checks the Stubs state file and route table, files in the program folder and the
 * window's labels, images and menu states. Clean runs both in the constructor and in Dispose, so
 * marker files, the saved connection and LocalNetwork.xml do not carry over from one test into the
 * next. The helpers rebuild the library as a new process would, read the account state, shorten
 * route lines, click nodes and type addresses.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using static VPNManagementTool.Tests.Harness.MainTree;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>Routes per terminal, connect and disconnect, resume, local LAN,
    /// the connection watchdog, the status poller.</summary>
    public class VpnConnectionTests : IDisposable
    {
        /// <summary>
        /// SysTemp is where the per-terminal marker files are kept, each named after its ActiveId
        /// with a .bin extension.
        /// </summary>
        private static readonly string SysTemp = Path.Combine(App.ProgramDir, "SysTemp");

        public VpnConnectionTests() { Clean(); }

        public void Dispose() { Clean(); }

        private static void Clean()
        {
            Stubs.Cleanup(); // (the route markers and the saved connection)
            // File.Delete does nothing when the file is absent, so Clean also works before the
            // first test.
            File.Delete(Path.Combine(App.ProgramDir, "LocalNetwork.xml"));
        }

        [Fact]
        public void RouteCheckboxesWriteAndDeleteTheTerminalsMarkerFiles()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Control pane = Ui.Get<Control>(main, "uctlSubDomainInformation");
                DataGridView grid = Ui.Get<DataGridView>(pane, "dgvVpnTermInfo");
                Select(main, "HeadOffice");
                // Cell 1 holds the terminal's ActiveId and cell 5 its route checkbox, which starts
                // checked.
                DataGridViewRow rowA = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "A0000001");
                Assert.Equal(true, rowA.Cells[5].Value);

                // a click on Terminal-A's checkbox
                grid.CurrentCell = rowA.Cells[5];
                // Begin edit, set the editing value and mark the cell dirty: together they leave
                // the grid as a real click would, so the handler called next sees the box
                // unchecked.
                grid.BeginEdit(false);
                ((DataGridViewCheckBoxCell)rowA.Cells[5]).EditingCellFormattedValue = false;
                grid.NotifyCurrentCellDirty(true);
                Ui.Call(pane, "dgvVpnTermInfo_CellContentClick", grid, new DataGridViewCellEventArgs(5, rowA.Index));
                // The unchecked terminal gets a marker holding "0", and the still-checked one has
                // no file at all.
                Assert.Equal("0", File.ReadAllText(Path.Combine(SysTemp, "A0000001.bin")));
                Assert.False(File.Exists(Path.Combine(SysTemp, "A0000002.bin")));

                // Checking all deletes every marker; cancelling all writes one marker per
                // terminal, two here.
                Ui.Click(pane, "btnAllCheck");
                Assert.Empty(Directory.GetFiles(SysTemp));
                Ui.Click(pane, "btnAllCancel");
                Assert.Equal(new[] { "A0000001.bin", "A0000002.bin" },
                    Directory.GetFiles(SysTemp).Select(Path.GetFileName).OrderBy(n => n).ToArray());

                // Selecting the access point again reloads the grid from the markers, so every box
                // now shows unchecked.
                Select(main, "HeadOffice");
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(false, r.Cells[5].Value));
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void LocalLanOfATerminalIsCheckedSavedAndShown()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // A right click selects the terminal node so that the local network menu item acts
                // on it.
                Select(main, "Terminal-A", MouseButtons.Right);
                ui.On<frmLocalNetworkSetting>(f =>
                {
                    TypeAddress(f, "ipcLocalNetwork", "192.168.30.5");
                    TypeAddress(f, "ipcSubnetMask", "255.0.255.0");
                    Ui.Click(f, "btnOK");
                    // With a valid mask the second OK saves and closes the form.
                    TypeAddress(f, "ipcSubnetMask", "255.255.255.0");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel"); // (only if still open)
                });
                Ui.Click(main, "miSetLocalNetwork");

                Assert.Equal(new[] { ErrorResource.Message_Value_SubnetMask }, ui.Messages.ToArray());
                string saved = File.ReadAllText(Path.Combine(App.ProgramDir, "LocalNetwork.xml"));
                Assert.Contains("<activeId>A0000001</activeId>", saved);
                Assert.Contains("<localNetworkIpAddress>192.168.30.0</localNetworkIpAddress>", saved);
                Assert.Contains("<localNetworkSubnetMask>255.255.255.0</localNetworkSubnetMask>", saved);
                Control pane = Ui.Get<Control>(main, "uctlVPNTerminalInformation");
                // The terminal pane shows the saved values as soon as the dialog closes.
                Assert.Equal("192.168.30.0", Ui.Get<Label>(pane, "lblNetworkAddress1").Text);
                Assert.Equal("255.255.255.0", Ui.Get<Label>(pane, "lblLocalSubNetMask1").Text);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void LocalLanHalfEnteredIsRefusedAndBothBlankClearIt()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, "Terminal-A", MouseButtons.Right);
                ui.On<frmLocalNetworkSetting>(f =>
                {
                    // "..." splits into four empty parts, so every octet box is cleared; clearing
                    // only the mask must be refused with the empty-mask message.
                    TypeAddress(f, "ipcSubnetMask", "...");
                    Ui.Click(f, "btnOK");
                    // Once both fields are blank, OK is accepted and clears the stored local
                    // network.
                    TypeAddress(f, "ipcLocalNetwork", "...");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel"); // (only if still open)
                });
                Ui.Click(main, "miSetLocalNetwork");

                Assert.Equal(new[] { ErrorResource.Message_Empty_LocalNetworkSubnetMask }, ui.Messages.ToArray());
                string saved = File.ReadAllText(Path.Combine(App.ProgramDir, "LocalNetwork.xml"));
                // The self-closing element is how the empty address is written to the file.
                Assert.Contains("<localNetworkIpAddress />", saved);
                Assert.Equal("", Ui.Get<Label>(Ui.Get<Control>(main, "uctlVPNTerminalInformation"), "lblNetworkAddress1").Text);
            }
        }

        [Fact]
        public void StatusPollerTickShowsTerminalsAndUsersThatCameOnline()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                // The poller's interval is set before login.
                Settings.Default.VpnTermStateUpdateIntervalMinute = 1;
                frmMain main = app.Login("manager", "manager1");
                TreeNode terminalA = Find(main, "Terminal-A"), terminalB = Find(main, "Terminal-B"), ursula = Find(main, "Ursula User");
                // Starting images with nobody online; the tick must change the first and third and
                // leave Terminal-B alone.
                Assert.Equal(new[] { 8, 8, 6 }, new[] { terminalA.ImageIndex, terminalB.ImageIndex, ursula.ImageIndex });

                // The server now has Terminal-A and Ursula connected (same port, a seed with their sessions).
                string seed = File.ReadAllText(Path.Combine(app.Dir, "seed.xml")).Replace("</Domain>",
                    "<VpnSessionList><VpnSession><ActiveId>A0000001</ActiveId><SubDomainId>1</SubDomainId></VpnSession>"
                    + "<VpnSession><UserId>user</UserId><SubDomainId>1</SubDomainId></VpnSession></VpnSessionList></Domain>");
                File.WriteAllText(Path.Combine(app.Dir, "online.xml"), seed);
                // The first server is disposed first so that the new one can take the same port,
                // which the app's library still uses.
                app.Server.Dispose();
                using (var server = new AuthServerStub.AuthServer(Path.Combine(app.Dir, "online.xml"), new Uri(app.Server.BaseUrl).Port, 600, null))
                {
                    server.Start();
                    // one tick of the poller, on a worker thread as its timer runs it
                    object poller = Ui.Get<object>(main, "vpnTermStateUpdate");
                    // Task.Run puts the tick on a worker thread, and PumpUntil keeps the UI thread
                    // handling messages so any work the tick hands back to the window can finish.
                    var tick = System.Threading.Tasks.Task.Run(() => Ui.Call(poller, "start", (object)null));
                    Assert.True(Ui.PumpUntil(() => tick.IsCompleted));
                    Assert.Equal(new[] { 9, 8, 11 }, new[] { terminalA.ImageIndex, terminalB.ImageIndex, ursula.ImageIndex });
                    // An empty status message means the tick finished without an error.
                    Assert.Equal("", Ui.Get<ToolStripStatusLabel>(main, "lblMessage").Text);
                    // The windows are closed while this server is still running, before its using
                    // block disposes it.
                    App.CloseAll();
                }
            }
        }

        [Fact]
        public void ConnectToTheAccessPointConnectsTheAccountAndAddsTheTerminalsLanRoutes()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                TreeNode headOffice = Select(main, "HeadOffice");
                Ui.Click(main, "miConnectVPN");

                Assert.Empty(ui.Messages);
                Assert.True(AccountConnected());
                // RouteTargets keeps destination, mask and gateway and sorts them, so only the
                // three LAN routes matter, not the interface index.
                Assert.Equal(new[] { "192.168.10.0 255.255.255.0 10.1.0.11", "192.168.20.0 255.255.255.0 10.1.0.12", "192.168.21.0 255.255.255.0 10.1.0.12" },
                    RouteTargets());
                Assert.Equal("HeadOffice", Ui.Get<ToolStripStatusLabel>(main, "lblConnectSubDomain").Text);
                // Either of two images is accepted for a connected access point.
                Assert.Contains(headOffice.ImageIndex, new[] { 1, 5 });
                Assert.True(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);
                Assert.False(Ui.Get<ToolStripItem>(main, "miConnectVPN").Enabled);
                // The saved connection file is what a later start reads to resume.
                Assert.True(File.Exists(Path.Combine(App.ProgramDir, "VpnConnectInfo.bin")));
                // The access point's pane shows each terminal's LAN as routed (white).
                Select(main, "HeadOffice");
                DataGridView grid = Ui.Get<DataGridView>(Ui.Get<Control>(main, "uctlSubDomainInformation"), "dgvVpnTermInfo");
                // White in cell 6 marks a terminal whose LAN is routed.
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(System.Drawing.Color.White, r.Cells[6].Style.BackColor));
            }
        }

        [Fact]
        public void ConnectFailureShowsItsMessageAndLeavesNoAccountNorSavedConnection()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, "HeadOffice");
                // route.exe can't be run, so adding the routes fails after the account has connected
                Environment.SetEnvironmentVariable("ComSpec", Path.Combine(app.Dir, "none", "cmd.exe"));
                Ui.Click(main, "miConnectVPN");

                // Exactly one message, the connect error, and the connect menu item stays
                // available.
                Assert.Equal(new[] { ErrorResource.Message_ConnectVPNException }, ui.Messages.ToArray());
                Assert.False(AccountConnected());
                // The account line itself is gone from the client state, so nothing is left to
                // reconnect.
                Assert.DoesNotContain("Account VPNManagementToolAccount", File.ReadAllLines(Stubs.VpnCmdStatePath));
                Assert.False(File.Exists(Path.Combine(App.ProgramDir, "VpnConnectInfo.bin")));
                Assert.True(Ui.Get<ToolStripItem>(main, "miConnectVPN").Enabled);
                Assert.False(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);
            }
        }

        [Fact]
        public void DisconnectRemovesTheAccountTheRoutesAndTheSavedConnection()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                TreeNode headOffice = Find(main, "HeadOffice");
                // Connecting from a terminal node still connects its whole access point, so all
                // three LAN routes are added.
                Select(main, "Terminal-A");
                Ui.Click(main, "btnConnectVPN");
                Assert.Equal(3, Stubs.Routes().Length);

                Ui.Click(main, "miDisconnectVPN");
                Assert.DoesNotContain("Account VPNManagementToolAccount", File.ReadAllLines(Stubs.VpnCmdStatePath));
                Assert.Empty(Stubs.Routes());
                Assert.False(File.Exists(Path.Combine(App.ProgramDir, "VpnConnectInfo.bin")));
                // The label goes back to its default resource text once no access point is
                // connected.
                Assert.Equal(Resources.ConnectSubDomain, Ui.Get<ToolStripStatusLabel>(main, "lblConnectSubDomain").Text);
                Assert.Contains(headOffice.ImageIndex, new[] { 0, 4 });
                Assert.True(Ui.Get<ToolStripItem>(main, "miConnectVPN").Enabled);
                Assert.False(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void ResetRouteRecomputesTheRoutesHonouringTheCheckboxes()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, "HeadOffice");
                Ui.Click(main, "miConnectVPN");
                Select(main, "HeadOffice");
                Control pane = Ui.Get<Control>(main, "uctlSubDomainInformation");
                DataGridView grid = Ui.Get<DataGridView>(pane, "dgvVpnTermInfo");
                // Only the cell value is changed here, with no click handler, so no marker file is
                // written; the reset reads the grid as it stands.
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "A0000002").Cells[5].Value = false;

                // Answers Yes to the reset question and OK to any other box, so only the reset
                // confirmation can go ahead.
                ui.Answer = text => text == Resources.Message_ResetRoute ? DialogResult.Yes : DialogResult.OK;
                Ui.Click(pane, "btnResetRoute");

                Assert.Equal(new[] { Resources.Message_ResetRoute }, ui.Messages.ToArray());
                // Only Terminal-A's route is left; both of Terminal-B's LAN routes are removed.
                Assert.Equal(new[] { "192.168.10.0 255.255.255.0 10.1.0.11" }, RouteTargets());
                DataGridViewRow rowA = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "A0000001");
                DataGridViewRow rowB = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "A0000002");
                Assert.Equal(System.Drawing.Color.White, rowA.Cells[6].Style.BackColor);
                // LightGray marks the terminal whose LAN is no longer routed.
                Assert.Equal(System.Drawing.Color.LightGray, rowB.Cells[6].Style.BackColor);
            }
        }

        [Fact]
        public void RestartWithASavedConnectionResumesItsRoutes()
        {
            // Declared outside both using blocks so that finally can delete the copies, even when
            // the second session fails.
            string savedConnection, savedClient;
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, "HeadOffice");
                Ui.Click(main, "miConnectVPN");
                // what the machine keeps when the program ends without disconnecting
                savedConnection = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                savedClient = savedConnection + ".vpncmd";
                File.Copy(Path.Combine(App.ProgramDir, "VpnConnectInfo.bin"), savedConnection);
                File.Copy(Stubs.VpnCmdStatePath, savedClient);
            }
            try
            {
                // The saved connection is put back before the library is rebuilt and the app
                // starts again.
                File.Copy(savedConnection, Path.Combine(App.ProgramDir, "VpnConnectInfo.bin"));
                // A fresh library instance, so nothing from the first session stays in memory.
                NewProcess();
                using (App app = App.Start())
                using (Ui ui = new Ui())
                {
                    // The client state is restored after App.Start, and there are still no routes
                    // before login.
                    File.Copy(savedClient, Stubs.VpnCmdStatePath);
                    Assert.Empty(Stubs.Routes());
                    frmMain main = app.Login("manager", "manager1");

                    // Logging in finds the saved connection and adds the three LAN routes again.
                    Assert.Equal(3, Stubs.Routes().Length);
                    Assert.True(AccountConnected());
                    Assert.Contains(Find(main, "HeadOffice").ImageIndex, new[] { 1, 5 });
                    Assert.True(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);
                    Assert.False(Ui.Get<ToolStripItem>(main, "miConnectVPN").Enabled);
                }
            }
            finally
            {
                File.Delete(savedConnection);
                File.Delete(savedClient);
            }
        }

        [Fact]
        public void ResumeFromStandbyAddsTheDroppedRoutesAgain()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, "HeadOffice");
                Ui.Click(main, "miConnectVPN");
                // Emptying the table drops every route, as a standby can.
                File.WriteAllText(Stubs.RouteTablePath, "");

                // what SystemEvents.PowerModeChanged runs on resume (the handler connectVPN gave the watchdog)
                var watchdog = Ui.Get<Threads.CheckConnectVPN>(main, "checkConnectVPN");
                // The resume handler is called directly with a Resume event, and it must add all
                // three routes back.
                watchdog.powerModeChangedEventHandler(null, new Microsoft.Win32.PowerModeChangedEventArgs(Microsoft.Win32.PowerModes.Resume));
                Assert.Equal(new[] { "192.168.10.0 255.255.255.0 10.1.0.11", "192.168.20.0 255.255.255.0 10.1.0.12", "192.168.21.0 255.255.255.0 10.1.0.12" },
                    RouteTargets());
            }
        }

        [Fact]
        public void WatchdogNoticesAConnectionDroppedOutsideAndResetsTheWindow()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                Settings.Default["VpnCheckIntervalMilliSecond"] = 200; // application-scoped: set as its config would
                frmMain main = app.Login("manager", "manager1");
                Select(main, "HeadOffice");
                Ui.Click(main, "miConnectVPN");
                Assert.True(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);

                // The connection drops outside the program; only the watchdog can notice it.
                Stubs.DropConnection();
                ToolStripStatusLabel message = Ui.Get<ToolStripStatusLabel>(main, "lblMessage");
                // Pumps UI messages for up to 10000 until the status shows the watchdog's error;
                // with a 200 ms check interval this leaves many checks.
                Assert.True(Ui.PumpUntil(() => message.Text == ErrorResource.Status_CheckConnectVPNError, 10000));
                // After the drop the window is back in the disconnected state: default label,
                // connect enabled, disconnect disabled.
                Assert.Equal(Resources.ConnectSubDomain, Ui.Get<ToolStripStatusLabel>(main, "lblConnectSubDomain").Text);
                Assert.True(Ui.Get<ToolStripItem>(main, "miConnectVPN").Enabled);
                Assert.False(Ui.Get<ToolStripItem>(main, "miDisconnectVPN").Enabled);
                Assert.Contains(Find(main, "HeadOffice").ImageIndex, new[] { 0, 4 });
                // the watchdog re-arms itself after a drop; end it with the window
                Ui.Call(Ui.Get<object>(main, "checkConnectVPN"), "Release");
            }
        }

        /// <summary>A new program process: the library (LibraryContext.Library) made afresh, as its static constructor does.</summary>
        private static void NewProcess()
        {
            // Replaces the private static library field with a new instance made with the
            // certificate validation setting.
            typeof(Context.LibraryContext).GetField("library", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new VPNManagementToolLib.VPNManagementToolLibrary(Settings.Default.IsCertificateValidation));
        }

        /// <summary>Whether the vpncmd stand-in has the program's account connected.</summary>
        private static bool AccountConnected()
        {
            // No state file means no account has been set up, so the answer is false.
            if (!File.Exists(Stubs.VpnCmdStatePath)) { return false; }
            string[] lines = File.ReadAllLines(Stubs.VpnCmdStatePath);
            int account = Array.IndexOf(lines, "Account VPNManagementToolAccount");
            // Only the lines from the account line up to the next "Account " line belong to it;
            // for example, "Connected true" under another account does not count.
            return account >= 0 && lines.Skip(account + 1).TakeWhile(l => !l.StartsWith("Account ")).Contains("Connected true");
        }

        /// <summary>The route stand-in's table as "destination mask gateway", sorted.</summary>
        private static string[] RouteTargets()
        {
            return Stubs.Routes().Select(r => string.Join(" ", r.Split(' ').Take(3))).OrderBy(r => r).ToArray();
        }

        /// <summary>Clicks the tree node with this text as a person would.</summary>
        private static TreeNode Select(frmMain main, string text, MouseButtons button = MouseButtons.Left)
        {
            // Finds the node by its text, clicks it with the given button, then pumps messages so
            // the window can update its panes.
            TreeNode node = Find(main, text);
            MainTree.Select(main, node, button);
            Ui.Pump(100);
            return node;
        }

        /// <summary>Types an address into the four octet boxes of an IPAddressControl.</summary>
        private static void TypeAddress(Form form, string name, string address)
        {
            TextBox[] octets = Ui.Get<Control>(form, name).Controls.OfType<TextBox>().ToArray();
            string[] parts = address.Split('.');
            // Exactly four parts are expected; an address with fewer dots makes parts[i] throw.
            for (int i = 0; i < 4; i++) { octets[i].Text = parts[i]; }
        }
    }
}
