/*
 * Drives the main window end to end against a started app and its server, logging in as a manager
 * or a user and working its menus, dialogs and tree as a person would. Each test starts the app,
 * logs in, and registers dialog handlers with the Ui harness before the menu click that opens the
 * dialog. It then checks what the window showed, the messages the harness recorded, and the
 * server's state read back through LibraryContext.Library. Helpers open and close dialogs, pick
 * combo items and turn grid rows into strings. Some tests edit the server seed beforehand, adding
 * finished sessions or removing an area.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using static VPNManagementTool.Tests.Harness.MainTree;
using VPNManagementToolLib.DataModel.Auth;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>
    /// The main window's management jobs: area change availability, group allocation,
    /// the user pane, a user's access settings, logs and their CSV.
    /// </summary>
    public class MainWindowManageTests
    {
        private static TreeNode Node(frmMain main, string text)
        {
            // Matches the node text exactly and takes the first match in All's order; First throws
            // if no node in the tree has that text.
            return All(Tree(main).Nodes).First(n => n.Text == text);
        }

        [Fact]
        public void TurningTheAccessSwitchOffClearsTheLoadedRestriction()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // Seeds a restriction ("1") with one group and one terminal, so the dialog has
                // ticked rows to load before the switch is turned off.
                LibraryContext.Library.SetAccessCfg("example", new clsUserInfo { UserId = "user" }, "1", new List<clsAccessSubDomainInfo>
                {
                    new clsAccessSubDomainInfo { SubDomainId = "1", GroupInfoList = new List<clsGroupInfo> { new clsGroupInfo { GroupNo = "2024010100001" } },
                        VpnTermInfoList = new List<clsVpnTermInfo> { new clsVpnTermInfo { ActiveId = "A0000002" } } },
                });
                Select(main, Node(main, "Ursula User"));
                // Every question is answered Yes, which includes the save confirmation.
                ui.Answer = text => DialogResult.Yes;
                object[] loaded = null;
                ui.On<frmUserAccessCfg>(f =>
                {
                    // Only the rows for the seeded group and terminal are kept, matched by the
                    // IdNoData of each row's Tag; the first cell of each is the tick that the
                    // assertion below expects to be true.
                    loaded = Ui.Get<DataGridView>(f, "dGdUserAccessCfg").Rows.Cast<DataGridViewRow>()
                        .Where(r => new[] { "2024010100001", "A0000002" }.Contains(((ClsGroupCommon.GridDataItem)r.Tag).IdNoData))
                        .Select(r => r.Cells[0].Value).ToArray();
                    Ui.Get<CheckBox>(f, "chbAccessCfg").Checked = false;
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miUserAccessSetting");

                Assert.Equal(new object[] { true, true }, loaded); // (a check box cell shows only a bool as ticked under Mono)
                // After saving with the switch off, the server holds "0" and the subdomain's group
                // list is empty, even though a group was seeded into it.
                GetAccessCfgResponse cfg = LibraryContext.Library.GetAccessCfg("example", new clsUserInfo { UserId = "user" });
                Assert.Equal("0", cfg.VpnTermAccessCfg);
                Assert.Empty(cfg.SubDomainInfoList.Single(s => s.SubDomainId == "1").GroupInfoList);
            }
        }

        /// <summary>Opens Ursula User's access settings, turns the restriction on, clicks the given cells
        /// (column, row's group number or active id) and saves, answering Yes to the save question.</summary>
        private static void SaveUrsulasAccess(frmMain main, Ui ui, params (int column, string id)[] clicks)
        {
            Select(main, Node(main, "Ursula User"));
            // Only the save question gets Yes; any other message box is answered OK, so errors are
            // recorded rather than blocking.
            ui.Answer = text => text == Resources.Message_UserAccessCfg ? DialogResult.Yes : DialogResult.OK;
            ui.On<frmUserAccessCfg>(f =>
            {
                Ui.Get<CheckBox>(f, "chbAccessCfg").Checked = true;
                DataGridView grid = Ui.Get<DataGridView>(f, "dGdUserAccessCfg");
                foreach ((int column, string id) in clicks)
                {
                    // Each click finds its row by the IdNoData of the row's Tag; Single throws if
                    // no row or more than one row has that id.
                    Ui.ClickCell(grid, column, grid.Rows.Cast<DataGridViewRow>().Single(r => ((ClsGroupCommon.GridDataItem)r.Tag).IdNoData == id).Index);
                }
                // Moves focus onto the OK button before it is clicked.
                Ui.Get<Button>(f, "btnOK").Focus();
                Ui.Click(f, "btnOK");
            });
            Ui.Click(main, "miUserAccessSetting");
        }

        [Fact]
        public void TerminalTickedBeforeItsGroupWasTickedAndClearedIsSaved()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The terminal is ticked first. The group's column-0 cell is then clicked twice,
                // with a column-1 click between, so the group should end unticked while the
                // terminal stays.
                SaveUrsulasAccess(main, ui, (0, "A0000001"), (0, "2024010100001"), (1, "2024010100001"), (0, "2024010100001"));

                clsAccessSubDomainInfo access = LibraryContext.Library.GetAccessCfg("example", new clsUserInfo { UserId = "user" })
                    .SubDomainInfoList.Single(s => s.SubDomainId == "1");
                // With those clicks no group is saved, but the terminal ticked at the start
                // remains.
                Assert.Empty(access.GroupInfoList);
                Assert.Equal(new[] { "A0000001" }, access.VpnTermInfoList.Select(t => t.ActiveId).ToArray());

                // With the server gone the dialog cannot load; it says so and closes.
                app.Server.Stop();
                Ui.Click(main, "miUserAccessSetting");
                // The first message comes from the earlier save. The second is the application
                // error the dialog reports when it cannot load once the server is stopped.
                Assert.Equal(new[] { Resources.Message_UserAccessCfg, ErrorResource.Message_Error_Application }, ui.Messages.ToArray());
                Assert.Empty(ui.Unexpected);
            }
        }

        /// <summary>Opens the log window from the menu, runs act in it, then closes it.</summary>
        private static void Logs(frmMain main, Ui ui, Action<frmLogInformation> act)
        {
            // The finally closes the log window even if act throws, so a failed assertion inside
            // it does not leave the window open.
            ui.On<frmLogInformation>(f =>
            {
                try { act(f); }
                finally { Ui.Click(f, "btnClose"); }
            });
            Ui.Click(main, "miLogInfo");
        }

        private static DataGridView Search(frmLogInformation f, string grid)
        {
            // The search button refreshes the grid, so the grid is read only after the click.
            Ui.Click(f, "btnSearch");
            return Ui.Get<DataGridView>(f, grid);
        }

        private static string[] Row(DataGridViewRow row)
        {
            // Every cell value is cast to string; a null cell stays null, but a value of another
            // type throws InvalidCastException.
            return row.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray();
        }

        private static void Choose(object owner, string combo, string item)
        {
            ComboBox box = Ui.Get<ComboBox>(owner, combo);
            // IndexOf compares with Equals, so item must equal a stored item; if nothing matches,
            // the index is -1, which clears the selection.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        /// <summary>The range from yesterday to today, as a person picks it.</summary>
        private static void LastTwoDays(frmLogInformation f)
        {
            Ui.Get<DateTimePicker>(f, "dtpLogDate").Value = DateTime.Today.AddDays(-1);
            Ui.Get<DateTimePicker>(f, "dtpLogDateTo").Value = DateTime.Today;
        }

        /// <summary>The seed with one finished VPN connection of `user` and one of Terminal-B, an hour ago.</summary>
        private static string WithConnections(string seed)
        {
            // Times are UTC in yyyyMMddHHmmss with the invariant culture; for example, at(-2) is
            // two hours before now, so each session lasts one hour.
            Func<double, string> at = h => DateTime.UtcNow.AddHours(h).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            string sessions = "<VpnSessionList>"
                + "<VpnSession><UserId>user</UserId><SubDomainId>1</SubDomainId><StartTime>" + at(-2) + "</StartTime><EndTime>" + at(-1)
                + "</EndTime><SendBytes>2048</SendBytes><RecvBytes>100</RecvBytes></VpnSession>"
                + "<VpnSession><ActiveId>A0000002</ActiveId><SubDomainId>1</SubDomainId><StartTime>" + at(-2) + "</StartTime><EndTime>" + at(-1)
                + "</EndTime><SendBytes>3000000</SendBytes><RecvBytes>5</RecvBytes></VpnSession>"
                + "</VpnSessionList></Domain>";
            // Replace changes every "</Domain>" in the seed. The sessions close with their own
            // "</Domain>", so the tag is kept after the inserted list.
            return seed.Replace("</Domain>", sessions);
        }

        [Fact]
        public void ManagementLogShowsTheServersOperationsFilteredByOperationAndOperator()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // These two server calls are what produce the two management log rows checked
                // below.
                LibraryContext.Library.SetAccessCfg("example", new clsUserInfo { UserId = "user" }, "0", new List<clsAccessSubDomainInfo>());
                LibraryContext.Library.RegistGroup("example", new clsGroupInfo { GroupName = "Ops", SubDomainId = "1" });
                string[][] all = null, groups = null, byAdmin = null;
                Logs(main, ui, f =>
                {
                    LastTwoDays(f);
                    // Rows are read as string arrays, with the date/time cell first.
                    all = Search(f, "dgvLogManage").Rows.Cast<DataGridViewRow>().Select(Row).ToArray();
                    Choose(f, "cmbLogOperation", Resources.LogAdmItemName_RegistGroup);
                    groups = Search(f, "dgvLogManage").Rows.Cast<DataGridViewRow>().Select(Row).ToArray();
                    // The operation filter is set back to All, so the last search filters by
                    // operator alone.
                    Choose(f, "cmbLogOperation", Resources.LogAdmItemName_All);
                    Choose(f, "cmbOpeUserName", "Adam Admin/admin");
                    byAdmin = Search(f, "dgvLogManage").Rows.Cast<DataGridViewRow>().Select(Row).ToArray();
                });

                Assert.Equal(new[]
                {
                    new[] { Resources.LogAdmItemName_RegistUserAccessSetting, "Mary Manager/manager", "", "Ursula User/user", "" },
                    new[] { Resources.LogAdmItemName_RegistGroup, "Mary Manager/manager", "HeadOffice", "", "" },
                }, all.Select(r => r.Skip(1).ToArray()).ToArray());
                // The date part uses local time and the dd/MM/yyyy pattern.
                Assert.All(all, r => Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), r[0]));
                // The operation filter keeps only the second row, the group registration.
                Assert.Equal(new[] { all[1] }, groups);
                // Both operations were done by the manager, so filtering by the admin operator
                // leaves no rows.
                Assert.Empty(byAdmin);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void ConnectionLogFiltersByUserOrTerminalOperationAndDates()
        {
            using (App app = App.Start(editSeed: WithConnections))
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                int all = -1, older = -1;
                string[][] user = null, terminalEnd = null;
                string[] headers = null;
                bool typeLocked = false;
                Logs(main, ui, f =>
                {
                    LastTwoDays(f);
                    // Items[1] selects the second log kind, which fills the connection grid
                    // dgvLogVpnConn.
                    Choose(f, "cmbLogKind", Ui.Get<ComboBox>(f, "cmbLogKind").Items[1].ToString());
                    all = Search(f, "dgvLogVpnConn").Rows.Count;
                    // Index 1 selects a user-type filter before a user name is chosen.
                    Ui.Get<ComboBox>(f, "cmbVPNUserType").SelectedIndex = 1;
                    Choose(f, "cmbVPNUserName", "Ursula User/user");
                    user = Search(f, "dgvLogVpnConn").Rows.Cast<DataGridViewRow>().Select(Row).ToArray();
                    headers = Ui.Get<DataGridView>(f, "dgvLogVpnConn").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                    Choose(f, "cmbLogOperation", Resources.LogVpnItemName_VPNTermEnd);
                    // Choosing a terminal-end operation is expected to switch the type combo to
                    // index 2 and disable it.
                    typeLocked = !Ui.Get<ComboBox>(f, "cmbVPNUserType").Enabled && Ui.Get<ComboBox>(f, "cmbVPNUserType").SelectedIndex == 2;
                    Choose(f, "cmbVPNUserName", "Terminal-B/A0000002");
                    terminalEnd = Search(f, "dgvLogVpnConn").Rows.Cast<DataGridViewRow>().Select(Row).ToArray();
                    // Five to three days ago lies before both seeded sessions, which ended an hour
                    // ago, so the search should find nothing.
                    Ui.Get<DateTimePicker>(f, "dtpLogDate").Value = DateTime.Today.AddDays(-5);
                    Ui.Get<DateTimePicker>(f, "dtpLogDateTo").Value = DateTime.Today.AddDays(-3);
                    older = Search(f, "dgvLogVpnConn").Rows.Count;
                });

                // Two seeded sessions, each shown as a start row and an end row, give 4.
                Assert.Equal(4, all);
                // Cells after the time: operation, "L4/L3" (access point), L[5] (connecting user), interval, sent, received, raw sent, raw received.
                Assert.Equal(new[]
                {
                    new[] { Resources.LogVpnItemName_UserStart, "HeadOffice/1", "Ursula User", "", "", "", "", "" },
                    new[] { Resources.LogVpnItemName_UserEnd, "HeadOffice/1", "Ursula User", "01:00:00", "2.00KB", "100", "2048", "100" },
                }, user.Select(r => r.Skip(1).ToArray()).ToArray());
                // The position of a value in the full row is also its column index, because Row
                // keeps the time cell and headers lists every column in order.
                Assert.Equal("Access point / VPN terminal", headers[Array.IndexOf(user[0], "HeadOffice/1")]);
                Assert.Equal("User", headers[Array.IndexOf(user[0], "Ursula User")]);
                Assert.True(typeLocked);
                // 3000000 bytes divided by 1048576 is about 2.86, shown as MB; for the user, 2048
                // divided by 1024 is 2.00KB.
                Assert.Equal(new[] { Resources.LogVpnItemName_VPNTermEnd, "Terminal-B/A0000002", "", "01:00:00", "2.86MB", "5", "3000000", "5" },
                    terminalEnd.Single().Skip(1).ToArray());
                Assert.Equal(0, older);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void SaveWritesTheShownLogAsCsvAndAsksBeforeOverwriting()
        {
            using (App app = App.Start(editSeed: WithConnections))
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                string path = Path.Combine(app.Dir, "log.csv");
                // The file already exists, so every save must ask the overwrite question.
                File.WriteAllText(path, "old");
                int asked = 0;
                // asked++ == 0 is true only on the first question, so the first overwrite is
                // refused and every later one is accepted.
                ui.Answer = text => text == Resources.Message_CSVOutputRewrite ? (asked++ == 0 ? DialogResult.No : DialogResult.Yes) : DialogResult.OK;
                string afterNo = null;
                // Looked up by reflection as a non-public nested type of CommonDialog, and used to
                // register a handler for the save dialog's window.
                Type fileDialogForm = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
                // Each window has its own file dialog; the first save is refused at the overwrite question.
                for (int i = 0; i < 2; i++)
                {
                    Logs(main, ui, f =>
                    {
                        LastTwoDays(f);
                        Choose(f, "cmbLogKind", Ui.Get<ComboBox>(f, "cmbLogKind").Items[1].ToString());
                        Choose(f, "cmbLogOperation", Resources.LogVpnItemName_UserEnd);
                        Search(f, "dgvLogVpnConn");
                        // Registered inside the log window's handler, so each window's save dialog
                        // gets its own handler that types the path and confirms.
                        ui.On(fileDialogForm, d =>
                        {
                            SaveFileDialog dialog = Ui.Get<SaveFileDialog>(f, "fdlgCSVSave");
                            Ui.Type(dialog, "fileNameComboBox", path);
                            Ui.Click(dialog, "openSaveButton");
                        });
                        // The dialog opens in the test's folder (else Mono starts in the last folder it used, which may be gone).
                        Ui.Get<SaveFileDialog>(f, "fdlgCSVSave").InitialDirectory = app.Dir;
                        Ui.Click(f, "btnSave");
                    });
                    // The ?? keeps the contents read after the first, refused save; the second
                    // pass does not replace it.
                    afterNo = afterNo ?? File.ReadAllText(path);
                }

                // Two overwrite questions, one per pass; only the accepted second pass reports
                // completion.
                Assert.Equal(new[] { Resources.Message_CSVOutputRewrite, Resources.Message_CSVOutputRewrite, Resources.Message_CSVOutputComplete },
                    ui.Messages.ToArray());
                Assert.Equal("old", afterNo);
                string[] lines = File.ReadAllLines(path);
                // One header line and one row, because the operation filter keeps only the session
                // end.
                Assert.Equal(2, lines.Length);
                Assert.Equal("Date/time,Operation,Access point / VPN terminal,User,Duration,Sent,Received", lines[0]);
                // The CSV has raw byte counts (2048, 100) rather than the formatted 2.00KB shown
                // in the grid.
                Assert.EndsWith("," + Resources.LogVpnItemName_UserEnd + ",HeadOffice/1,Ursula User,01:00:00,2048,100", lines[1]);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AreaChangeIsOfferedForAnAccessPointOnlyWhenTheServerHasSeveralAreas(bool twoAreas)
        {
            // Cuts from the second <VpnArea> (the first one after the first </VpnArea>) up to
            // </VpnAreaList>, leaving only the first area in the list.
            Func<string, string> oneArea = seed => seed.Remove(seed.IndexOf("<VpnArea>", seed.IndexOf("</VpnArea>")),
                seed.IndexOf("</VpnAreaList>") - seed.IndexOf("<VpnArea>", seed.IndexOf("</VpnArea>")));
            using (App app = App.Start(editSeed: twoAreas ? null : oneArea))
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, Node(main, "HeadOffice"));
                ToolStripItem area = Ui.Get<ToolStripItem>(main, "miModifyArea");
                // Available tracks the number of areas, while Enabled stays true for the manager
                // in both cases.
                Assert.Equal(twoAreas, area.Available);
                Assert.True(area.Enabled);

                // The windows are closed before logging in again as the plain user.
                App.CloseAll();
                main = app.Login("user", "user1");
                Select(main, Node(main, "HeadOffice"));
                // For the user, the item is disabled whatever the number of areas.
                Assert.False(Ui.Get<ToolStripItem>(main, "miModifyArea").Enabled);
            }
        }

        [Fact]
        public void AllocateTerminalBToSupportShowsItThereAndTheServerHasIt()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, Node(main, "HeadOffice"));
                ui.Answer = text => DialogResult.Yes;
                ui.On<frmGroupAlloc>(f =>
                {
                    ListBox terms = Ui.Get<ListBox>(f, "lstVpnTerm");
                    ListBox groups = Ui.Get<ListBox>(f, "lstGroupAlloc");
                    // No group row is selected, so the first move should fail with the allocation
                    // selection error.
                    groups.ClearSelected();
                    terms.SetSelected(terms.Items.Cast<ClsGroupCommon.VpnTermData>().ToList().FindIndex(t => t.TermName == "Terminal-B"), true);
                    Ui.Click(f, "btnRightDirection");           // no group row selected
                    // Picks the group row itself, whose ActiveId is empty, rather than a terminal
                    // row listed under that group.
                    groups.SelectedIndex = groups.Items.Cast<ClsGroupCommon.GroupItem>().ToList()
                        .FindIndex(g => g.TargetGroupNo == "2024010100002" && string.IsNullOrEmpty(g.ActiveId));
                    Ui.Click(f, "btnRightDirection");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miAllocGroup");

                // The selection error from the first move, then the allocation confirmation from
                // OK.
                Assert.Equal(new[] { ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.Message_GroupAlloc }, ui.Messages.ToArray());
                Assert.Contains(Node(main, "Support").Nodes.Cast<TreeNode>(), n => n.Text == "Terminal-B");
                // The server's terminal list for subdomain "1" must now give Terminal-B the target
                // group number.
                GetVPNTermResponse terms2 = LibraryContext.Library.GetVPNTerm("example", GetVPNTermRequest.enumQueryType.TargetSubDomainId, "1", null);
                Assert.Equal("2024010100002", terms2.VpnTermInfoList.Single(t => t.TermName == "Terminal-B").GroupNo);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void UserNodeShowsTheUserPane()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // Selecting a user node shows the user information pane instead of a group view.
                Select(main, Node(main, "Adam Admin"));
                UserControl pane = Ui.Get<UserControl>(main, "uctlUserInformation");
                Assert.True(pane.Visible);
                Assert.Equal("Adam Admin", Ui.Get<Label>(pane, "lblFullName").Text);
                Assert.Equal("admin", Ui.Get<Label>(pane, "lblUserID").Text);
                Assert.Equal("admin@example.com", Ui.Get<Label>(pane, "lblEMail").Text);
                // The seeded admin has no department, so the label is empty.
                Assert.Equal("", Ui.Get<Label>(pane, "lblDepartmentName").Text);
                Assert.Equal(Resources.UserPermTypeAdministrator, Ui.Get<Label>(pane, "lblPermType").Text);
            }
        }

        [Fact]
        public void RestrictUserToSalesThenUserSeesOnlySalesTerminals()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // Only column 0 of the group row is clicked, after the restriction switch was
                // turned on.
                SaveUrsulasAccess(main, ui, (0, "2024010100001"));

                Assert.Equal(new[] { Resources.Message_UserAccessCfg }, ui.Messages.ToArray());
                GetAccessCfgResponse cfg = LibraryContext.Library.GetAccessCfg("example", new clsUserInfo { UserId = "user" });
                // "1" is the restriction flag that was turned on in the dialog.
                Assert.Equal("1", cfg.VpnTermAccessCfg);
                clsAccessSubDomainInfo access = cfg.SubDomainInfoList.Single(s => s.SubDomainId == "1");
                // Only entries whose IsChildGroup is not "1" are compared, so exactly the ticked
                // group must be listed.
                Assert.Equal(new[] { "2024010100001" }, access.GroupInfoList.Where(g => g.IsChildGroup != "1").Select(g => g.GroupNo).ToArray());
                Assert.Empty(access.VpnTermInfoList);

                App.CloseAll();
                main = app.Login("user", "user1");
                // The tree shown to the restricted user must hold the terminal in the allowed
                // group and not the other one.
                string[] shown = All(Tree(main).Nodes).Select(n => n.Text).ToArray();
                Assert.Contains("Terminal-A", shown);
                Assert.DoesNotContain("Terminal-B", shown);
                Assert.Empty(ui.Unexpected);
            }
        }
    }
}
