/*
 * Exercises frmMain against the local server after App.Start and app.Login. It covers logout and
 * re-login, re-login after the server session has ended, tray minimising, proxy settings, domain
 * information, refresh, node selection and icons, and menu rights per user. Tests reach private
 * controls and fields by name through Ui.Get, drive them with Ui.Click or Ui.Call, and then check
 * the messages the Ui recorded. The helpers at the end search the tree, read labels and fill the
 * proxy dialog. ForwardingProxy is a small HTTP relay that proves whether traffic really goes
 * through the proxy setting.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using static VPNManagementTool.Tests.Harness.MainTree;
using VPNManagementTool.UserControls;
using VPNManagementToolLib.DataModel.Auth;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>frmMain's own jobs: log out, session re-login, tray, proxy, domain information, refresh, tree and panes.</summary>
    public class MainWindowTests
    {
        [Fact]
        public void LogoutAsksThenReturnsToLoginOrEndsTheApplication()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The Answer delegate supplies the reply to each question shown. Cancel on the
                // logout question must leave the window open.
                ui.Answer = text => DialogResult.Cancel;
                Ui.Click(main, "miLogout");
                Assert.Equal(new[] { Resources.Message_Logout }, ui.Messages.ToArray());
                Assert.True(main.Visible);

                // With OK answered, the window is disposed, the server's session table is emptied
                // and exactly one login form returns.
                ui.Answer = text => DialogResult.OK;
                Ui.Click(main, "btnLogout");
                // The pause gives the close time to finish before the asserts run.
                Ui.Pump(200);
                Assert.True(main.IsDisposed);
                Assert.Empty(Sessions(app));
                frmLogin login = Application.OpenForms.OfType<frmLogin>().Single();

                App.SubmitLogin(login, "example", "manager", "manager1");
                // The assignment inside the lambda keeps the new main window once it appears.
                Assert.True(Ui.PumpUntil(() => (main = Application.OpenForms.OfType<frmMain>().FirstOrDefault()) != null));
                Ui.Pump(300);
                // With OptionIsLogout set, closing the window ends the program instead of
                // returning to login, so no form may remain open.
                Settings.Default.OptionIsLogout = true;
                main.Close();
                Ui.Pump(200);
                // Three messages in all: the cancelled question, the accepted one, and the one
                // asked by this last close.
                Assert.Equal(3, ui.Messages.Count);
                Assert.Empty(Application.OpenForms);
            }
        }

        [Fact]
        public void CallAfterTheSessionEndedLogsInAgain()
        {
            using (App app = App.Start(2))
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // A user is added on the server behind the window's back. Seeing it after the
                // refresh proves that the new login also reloaded the tree.
                LibraryContext.Library.RegistUser("example",
                    new clsUserInfo { UserId = "nora", UserPasswd = "nora1", PermType = "102", FullName = "Nora New" });
                // The server must hold exactly one session now, and its key is kept to compare
                // after the refresh.
                string before = Sessions(app).Keys.Cast<string>().Single();
                // The sleep must outlast the session, so the refresh has to log in again. The
                // single session key must then differ, and no message may appear.
                Thread.Sleep(3000);
                Ui.Click(main, "miRefresh");
                Assert.False(main.IsDisposed);
                Assert.NotEqual(before, Sessions(app).Keys.Cast<string>().Single());
                Assert.Contains("Nora New", Texts(Tree(main).Nodes[0].Nodes[1]));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void RefusedReLoginClosesTheWindowWithoutAskingAndReturnsToLogin()
        {
            using (App app = App.Start(2))
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The manager's password is changed on the server, so the automatic re-login is
                // refused.
                LibraryContext.Library.SetPassword("example", new clsUserInfo { UserId = "manager", UserPasswd = "changed1" });
                Settings.Default.OptionIsLogout = true;
                Thread.Sleep(3000);
                Ui.Click(main, "miRefresh");
                Ui.Pump(200);
                // Even with OptionIsLogout set, the refused re-login closes the window without a
                // question and leads back to a single login form.
                Assert.True(main.IsDisposed);
                Assert.Empty(ui.Messages);
                Assert.Single(Application.OpenForms.OfType<frmLogin>());
            }
        }

        [Fact]
        public void MinimisingHidesToTheTrayWhenSetAndDoubleClickRestores()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                NotifyIcon icon = Ui.Get<NotifyIcon>(main, "niAppIcon");
                // Without OptionIsMinimized, minimising leaves the window visible and the tray
                // icon hidden.
                Desktop.Iconify(main, true);
                Assert.Equal(FormWindowState.Minimized, main.WindowState);
                Assert.True(main.Visible);
                Assert.False(icon.Visible);
                // The window is restored before the option changes, so the second minimise starts
                // from the normal state.
                Desktop.Iconify(main, false);

                Settings.Default.OptionIsMinimized = true;
                Desktop.Iconify(main, true);
                Assert.False(main.Visible);
                Assert.True(icon.Visible);

                // The private double-click handler is invoked by name. Afterwards the window must
                // be visible in the normal state, with the icon hidden again.
                Ui.Call(main, "niAppIcon_DoubleClick", icon, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Desktop.Iconify(main, false);
                Assert.True(main.Visible);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Assert.False(icon.Visible);
            }
        }

        [Fact]
        public void ProxySettingsAreSavedAndUsedFromLoginAndMainWindows()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            using (ForwardingProxy proxy = new ForwardingProxy(app.Server.BaseUrl))
            {
                // A server the program reaches only through the proxy (loopback addresses never go through one).
                Settings.Default.OptionAuthenticationServer = "http://auth.invalid:" + new Uri(app.Server.BaseUrl).Port;
                // The library is reinitialised with the new address. A name under the reserved
                // .invalid domain never resolves, so a direct login must fail with the connection
                // message.
                LibraryContext.Library.InitLib(Settings.Default.OptionAuthenticationServer, null);
                frmLogin login = App.OpenLogin();
                App.SubmitLogin(login, "example", "manager", "manager1");
                Assert.Equal(new[] { ErrorResource.Message_UserLoginException }, ui.Messages.ToArray());

                // The handler fills the dialog opened from the login menu. The saved values must
                // then be connect type 1 with the host and port; direct is 0, as the later check
                // shows.
                ui.On<frmProxySetting>(f => SetProxy(f, true, "127.0.0.1", proxy.Port.ToString()));
                Ui.Click(login, "miProxySettings");
                Assert.Equal(new object[] { 1, "127.0.0.1", proxy.Port.ToString() },
                    new object[] { Settings.Default.ProxyConnectType, Settings.Default.ProxyHostName, Settings.Default.ProxyPortNo });
                frmMain main = app.Login("manager", "manager1");
                // Login now succeeds, and at least one request must have passed through the relay.
                Assert.True(proxy.Requests > 0);

                ui.On<frmProxySetting>(f => SetProxy(f, false, null, null));
                Ui.Click(main, "miProxySettings");
                Assert.Equal(0, Settings.Default.ProxyConnectType);
                // With a direct connection chosen, a refresh must not touch the relay, so the
                // request count stays the same.
                int before = proxy.Requests;
                Ui.Click(main, "miRefresh");
                Assert.Equal(before, proxy.Requests);

                // The proxy is set again, from the toolbar button this time, so the next refresh
                // must go through it.
                ui.On<frmProxySetting>(f => SetProxy(f, true, "127.0.0.1", proxy.Port.ToString()));
                Ui.Click(main, "btnProxySettings");
                Ui.Click(main, "miRefresh");
                Assert.True(proxy.Requests > before);
                // Only the message from the first, failed login may have appeared.
                Assert.Single(ui.Messages);
            }
        }

        [Fact]
        public void ProxyDialogRefusesBadValuesAndSavesNothing()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmLogin login = App.OpenLogin();
                // The bad entries go into one dialog in turn: an empty host, a host with an
                // underscore, and a port one above the TCP maximum of 65535. Each refusal must
                // show its message and leave the dialog open; Cancel then closes it.
                ui.On<frmProxySetting>(f =>
                {
                    SetProxy(f, true, "", "8080");
                    SetProxy(f, true, "proxy_host", "8080");
                    SetProxy(f, true, "proxy", "65536");
                    Ui.Click(f, "btnCancel");
                });
                Ui.Click(login, "miProxySettings");
                Assert.Equal(new[] { ErrorResource.Message_Empty_HostName, ErrorResource.Message_Value_HostName, ErrorResource.Message_Value_PortNo },
                    ui.Messages.ToArray());
                // Nothing was saved: the connect type stays 0 and the host stays empty.
                Assert.Equal(new object[] { 0, "" }, new object[] { Settings.Default.ProxyConnectType, Settings.Default.ProxyHostName });
            }
        }

        [Fact]
        public void DomainInformationDialogAndPaneShowLicenceTypeAndDaysLeft()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The expected days-left text is computed from the same end date against today's
                // UTC date. The test therefore follows the calendar; for example, 100 days before
                // the end the format is filled with 100.
                string daysLeft = string.Format(Resources.LicenseExpirationDate,
                    (new DateTime(2027, 12, 31) - DateTime.UtcNow.Date).Days);
                string[] shown = null;
                // The labels are read inside the handler, while the dialog is still open, before
                // btnOK closes it.
                ui.On<frmDomainInformation>(f =>
                {
                    shown = new[] { Label(f, "lblDomainName"), Label(f, "lblLicenseType"), Label(f, "lblExpirationDate") };
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miShowDomain");
                Assert.Equal(new[] { "example", "Single Plus (paid)", daysLeft }, shown);

                // Selecting the domain root must show the pane with the same three values as the
                // dialog.
                Select(main, Tree(main).Nodes[0]);
                uctlDomainInformation pane = Ui.Get<uctlDomainInformation>(main, "uctlDomainInformation");
                Assert.True(pane.Visible);
                Assert.Equal(new[] { "example", "Single Plus (paid)", daysLeft },
                    new[] { Label(pane, "lblDomainName"), Label(pane, "lblLicenseType"), Label(pane, "lblExpirationDate") });
            }
        }

        [Fact]
        public void RefreshShowsAChangeMadeOnTheServerMeanwhile()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                LibraryContext.Library.RegistUser("example",
                    new clsUserInfo { UserId = "nora", UserPasswd = "nora1", PermType = "102", FullName = "Nora New" });
                // Before the refresh, the tree still shows the state from login time.
                Assert.DoesNotContain("Nora New", Texts(Tree(main).Nodes[0].Nodes[1]));
                Ui.Click(main, "btnRefresh");
                Assert.Contains("Nora New", Texts(Tree(main).Nodes[0].Nodes[1]));
            }
        }

        [Fact]
        public void SelectingEachKindOfNodeShowsItsPane()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                TreeNode domain = Tree(main).Nodes[0];
                TreeNode accessPoint = domain.Nodes[0].Nodes[0];

                // Each kind of node must show its own pane only. VisiblePane also fails if two
                // panes are visible at once.
                Select(main, accessPoint);
                Assert.Equal("uctlSubDomainInformation", VisiblePane(main));
                uctlSubDomainInformation sub = Ui.Get<uctlSubDomainInformation>(main, "uctlSubDomainInformation");
                Assert.Equal(new[] { "HeadOffice", "10.1.0.1", "255.255.255.0" },
                    new[] { Label(sub, "lblAccessPointName"), Label(sub, "lblIPAddress"), Label(sub, "lblSubnetMask") });

                // A group node shows no pane at all but enables the group update menu.
                Select(main, Find(accessPoint, "Sales"));
                Assert.Null(VisiblePane(main));
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "miUpdateGroup").Enabled);

                Select(main, Find(accessPoint, "Terminal-B"));
                Assert.Equal("uctlVPNTerminalInformation", VisiblePane(main));
                uctlVPNTerminalInformation term = Ui.Get<uctlVPNTerminalInformation>(main, "uctlVPNTerminalInformation");
                Assert.Equal(new[] { "Terminal-B", "A0000002", "10.1.0.12", "192.168.21.0" },
                    new[] { Label(term, "lblTerminalName"), Label(term, "lblActiveID"), Label(term, "lblIPAddress"), Label(term, "lblNetworkAddress2") });

                Select(main, Find(domain.Nodes[1], "Adam Admin"));
                Assert.Equal("uctlUserInformation", VisiblePane(main));
                uctlUserInformation user = Ui.Get<uctlUserInformation>(main, "uctlUserInformation");
                Assert.Equal(new[] { "Adam Admin", "admin", "admin@example.com" },
                    new[] { Label(user, "lblFullName"), Label(user, "lblUserID"), Label(user, "lblEMail") });

                Select(main, domain);
                Assert.Equal("uctlDomainInformation", VisiblePane(main));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void ExpandingAndCollapsingSwitchesFolderIcons()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The ImageIndex values are the icons expected for each state; expanding and
                // collapsing must swap them for both groups and access points.
                TreeNode accessPoint = Tree(main).Nodes[0].Nodes[0].Nodes[0];
                TreeNode group = Find(accessPoint, "Sales");
                group.Expand();
                Assert.Equal(12, group.ImageIndex);
                group.Collapse();
                Assert.Equal(10, group.ImageIndex);
                accessPoint.Collapse();
                Assert.Equal(0, accessPoint.ImageIndex);
                accessPoint.Expand();
                Assert.Equal(4, accessPoint.ImageIndex);
            }
        }

        [Fact]
        public void AccessPointPaneListsItsTerminals()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, Tree(main).Nodes[0].Nodes[0].Nodes[0]);
                // Each grid row is joined from its first ten cells with "|", and the placeholder
                // row for new entries is skipped. Convert.ToString turns a null value into an
                // empty string, which is why the Terminal-A row ends with two empty fields.
                DataGridView grid = Ui.Get<DataGridView>(Ui.Get<uctlSubDomainInformation>(main, "uctlSubDomainInformation"), "dgvVpnTermInfo");
                Assert.Equal(new[]
                {
                    "Terminal-A|A0000001|" + Resources.AssignmentIPAddressTypeStaticIP + "|10.1.0.11|255.255.255.0|True|192.168.10.0|255.255.255.0||",
                    "Terminal-B|A0000002|" + Resources.AssignmentIPAddressTypeStaticIP + "|10.1.0.12|255.255.255.0|True|192.168.20.0|255.255.255.0|192.168.21.0|255.255.255.0",
                }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                    .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Take(10).Select(c => System.Convert.ToString(c.Value)))).ToArray());
            }
        }

        [Fact]
        public void NormalUserGetsNoUserOrAccessPointMenusAndAdministratorCannotDeleteTheManager()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                // Both an access point and a user are selected first, so every listed menu has had
                // its chance to be enabled. For a normal user, none of them may be enabled.
                frmMain main = app.Login("user", "user1");
                TreeNode domain = Tree(main).Nodes[0];
                Select(main, domain.Nodes[0].Nodes[0]);
                Select(main, Find(domain.Nodes[1], "Ursula User"));
                Assert.Equal(new string[0], new[] { "miNewUser", "miModifyUser", "miDeleteUser", "miNewAccessPoint", "miModifyAccessPoint" }
                    .Where(name => Ui.Get<ToolStripMenuItem>(main, name).Enabled).ToArray());
                Select(main, domain.Nodes[0].Nodes[0]);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "miDeleteAccessPoint").Enabled);
                // All windows are closed so the administrator's login starts fresh.
                App.CloseAll();

                main = app.Login("admin", "admin1");
                Select(main, Find(Tree(main).Nodes[0].Nodes[1], "Mary Manager"));
                // An administrator who tries to delete the manager must get the no-authority
                // message as the last one shown.
                Ui.Click(main, "miDeleteUser");
                Assert.Equal(ErrorResource.Message_UserOperate_AuthorityNone, ui.Messages.Last());
                Assert.Empty(ui.Unexpected);
            }
        }

        // ---- helpers ----

        private static IDictionary Sessions(App app)
        {
            // Reads the server's private sessions dictionary by field name. Its string keys are
            // what the re-login tests compare before and after.
            return Ui.Get<IDictionary>(app.Server, "sessions");
        }

        /// <summary>
        /// Depth-first search: each child is checked before its own descendants, the first match in
        /// that order wins, and null is returned when nothing matches.
        /// </summary>
        private static TreeNode Find(TreeNode parent, string text)
        {
            foreach (TreeNode child in parent.Nodes)
            {
                if (child.Text == text) { return child; }
                TreeNode found = Find(child, text);
                if (found != null) { return found; }
            }
            return null;
        }

        private static string[] Texts(TreeNode parent)
        {
            // Lists direct children only, unlike Find.
            return parent.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        private static string VisiblePane(frmMain main)
        {
            string[] panes = { "uctlDomainInformation", "uctlSubDomainInformation", "uctlVPNTerminalInformation", "uctlUserInformation" };
            // Returns null when no pane is visible. SingleOrDefault throws when more than one is
            // visible, so two panes shown at once also fail the test.
            return panes.SingleOrDefault(name => Ui.Get<Control>(main, name).Visible);
        }

        private static string Label(object owner, string name)
        {
            return Ui.Get<Label>(owner, name).Text;
        }

        /// <summary>
        /// Picks the radio button, fills the host and port only for a proxy, then presses OK. Any
        /// validation message comes from that OK.
        /// </summary>
        private static void SetProxy(frmProxySetting form, bool proxy, string host, string port)
        {
            Ui.Get<RadioButton>(form, proxy ? "rdoConnectProxy" : "rdoConnectDirect").Checked = true;
            if (proxy)
            {
                Ui.Get<uctlBorderTextBox>(form, "uctlTxtBoxHostName").textBox.Text = host;
                Ui.Get<uctlBorderTextBox>(form, "uctlTxtBoxPortNo").textBox.Text = port;
            }
            Ui.Click(form, "btnOK");
        }

        /// <summary>An HTTP proxy on loopback that passes each request (one per connection) to the server stand-in.</summary>
        private sealed class ForwardingProxy : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which the Port property reads back.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly string server;
            /// <summary>
            /// A public field so Interlocked can increment it on the relay thread while the tests
            /// read it.
            /// </summary>
            public int Requests;

            public ForwardingProxy(string server)
            {
                this.server = server;
                listener.Start();
                // A background thread, so a pending accept never keeps the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            private void Serve()
            {
                try
                {
                    // Loops until Dispose stops the listener; the accept then throws and the empty
                    // catch ends the thread.
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            string head = "";
                            // Reads the header byte by byte up to the blank line that ends it,
                            // taking each byte as one character, which suits ASCII headers.
                            while (!head.EndsWith("\r\n\r\n")) { head += (char)stream.ReadByte(); }
                            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            // A client that sent "Expect: 100-continue" waits for this interim
                            // reply before it sends its body.
                            if (head.IndexOf("100-continue", StringComparison.OrdinalIgnoreCase) >= 0) { Write(stream, "HTTP/1.1 100 Continue\r\n\r\n"); }
                            // "Content-Length:" is 15 characters, so the number starts at index
                            // 15. Without that header the length is 0 and no body is read.
                            int length = lines.Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                .Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                            byte[] body = new byte[length];
                            // Read may return fewer bytes than asked for, so the loop continues
                            // until the whole body has arrived.
                            for (int read = 0; read < length; ) { read += stream.Read(body, read, length - read); }
                            // The count goes up before forwarding, so a request is counted even if
                            // the upstream call then fails.
                            Interlocked.Increment(ref Requests);
                            // A proxy request line carries an absolute URI. Only its path and
                            // query are kept and appended to the real server address, and the body
                            // is posted there.
                            byte[] answer = new WebClient().UploadData(server + new Uri(lines[0].Split(' ')[1]).PathAndQuery, body);
                            // Connection: close matches the one-request-per-connection loop, and
                            // the length lets the client stop reading.
                            Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: application/xml; charset=utf-8\r\nConnection: close\r\nContent-Length: " + answer.Length + "\r\n\r\n");
                            stream.Write(answer, 0, answer.Length);
                        }
                    }
                }
                catch (Exception) { }
            }

            private static void Write(NetworkStream stream, string text)
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }

            public void Dispose()
            {
                // Stopping the listener makes the pending AcceptTcpClient throw, which ends the
                // relay thread.
                listener.Stop();
            }
        }
    }
}
