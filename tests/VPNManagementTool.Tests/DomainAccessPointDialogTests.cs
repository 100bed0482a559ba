/*
 * Each test starts the app, logs in and registers a handler with ui.On for the dialog a menu item
 * opens, always before the Ui.Click that opens it, so the handler is in place to fill in and
 * confirm that dialog. After the click, the test checks what the main window shows, what the
 * library now holds, and what ui.Messages, ui.Unexpected and ui.Errors collected; most tests
 * expect all three to be empty. The static helpers find access point nodes in the tree, gather
 * terminal names below a node and fill the access point form and its terminal grid rows.
 */
using System.Collections.Generic;
using System.Linq;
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
    /// Modify domain, domain configuration, first access point prompt, access
    /// points: the dialogs opened from frmMain's menus, against the server stand-in.
    /// </summary>
    public class DomainAccessPointDialogTests
    {
        [Fact]
        public void ModifyDomainShowsTheEditsInThePane()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, Tree(main).Nodes[0]);
                // The label object is kept, so reading its Text after the dialog closes shows what
                // the pane displays then; comparing it with the text saved before checks that the
                // edit leaves the licensed date as it was.
                Label licensedOn = Ui.Get<Label>(Ui.Get<object>(main, "uctlDomainInformation"), "lblLicensedDate");
                string licensed = licensedOn.Text;
                ui.On<frmDomainSet>(f =>
                {
                    Ui.Type(f, "txtCompanyName", "Renamed Corp");
                    Ui.Type(f, "txtAdministratorEmail", "mary@example.com");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miModifyDomain");

                Assert.Equal("Renamed Corp", Ui.Get<Label>(Ui.Get<object>(main, "uctlDomainInformation"), "lblCompanyName").Text);
                Assert.NotEqual("", licensed);
                Assert.Equal(licensed, licensedOn.Text);
                clsDomainInfo stored = LibraryContext.Library.GetDomain("example").DomainInfoList[0];
                Assert.Equal("Renamed Corp", stored.CompanyName);
                Assert.Equal("mary@example.com", stored.AdminEmail);
                // StateOrProvince is never typed in the dialog, so this checks that a field the
                // user did not edit keeps its stored value through the save.
                Assert.Equal("Tokyo", stored.Address.StateOrProvince);
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void DomainConfigurationIsSaved()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("admin", "admin1"); // (offered to managers and administrators)
                // Seeding exactly one option gives the grid a row 0 to read and edit; Single()
                // below then also checks that saving did not add a second entry.
                LibraryContext.Library.SetDomainOption("example", new List<clsDomainConfigInfo> { new clsDomainConfigInfo { Key = "SessionLimit", Value = "5" } });
                ui.On<frmDomainConfigSetting>(f =>
                {
                    DataGridView grid = Ui.Get<DataGridView>(f, "dgvDomainConfig");
                    Assert.Equal("SessionLimit", grid.Rows[0].Cells["colKey"].Value);
                    grid.Rows[0].Cells["colValue"].Value = "8";
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miDomainOptionSetting");

                clsDomainConfigInfo stored = LibraryContext.Library.GetDomainConfig("example").DomainConfigInfoList.Single();
                Assert.Equal("8", stored.Value);
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void RegisterThenModifyAnAccessPointAndItsTerminals()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                ui.On<frmSubDomainInformation>(f =>
                {
                    FillAccessPoint(f, "Branch", "2");
                    DataGridView grid = Ui.Get<DataGridView>(f, "dgvVpnTerm");
                    SetTerminal(grid.Rows[0], "Router-1", null, "192.168.50.0", "255.255.255.0");
                    SetTerminal(grid.Rows[1], "Router-2", "10.2.0.20", null, null);
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miNewAccessPoint");

                TreeNode branch = AccessPoint(main, "Branch");
                // Terminals returns names sorted, so this comparison does not depend on the order
                // of nodes in the tree.
                Assert.Equal(new[] { "Router-1", "Router-2" }, Terminals(branch));
                clsVpnTermInfo router2 = UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList
                    .Single(s => s.SubDomainInfo.SubDomainName == "Branch").VpnTermInfoList.Single(t => t.TermName == "Router-2");
                Assert.Equal("10.2.0.20", router2.IpAddress);

                // Rename, remove Router-1 and add Router-3.
                Select(main, branch);
                ui.On<frmSubDomainInformation>(f =>
                {
                    Ui.Type(f, "txtAccessPointName", "Branch-East");
                    DataGridView grid = Ui.Get<DataGridView>(f, "dgvVpnTerm");
                    // Making a row-0 cell current selects Router-1 for btnDeleteVpnTerm. Router-2
                    // then moves up to row 0, so the row btnAddVpnTerm appends is row 1, where
                    // Router-3 is written.
                    grid.CurrentCell = grid.Rows[0].Cells["colTermName"];
                    Ui.Click(f, "btnDeleteVpnTerm");
                    Ui.Click(f, "btnAddVpnTerm");
                    SetTerminal(grid.Rows[1], "Router-3", null, null, null);
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miModifyAccessPoint");

                // AccessPoint returns null when no node has that text, so this checks that the old
                // name is gone after the rename.
                Assert.Null(AccessPoint(main, "Branch"));
                Assert.Equal(new[] { "Router-2", "Router-3" }, Terminals(AccessPoint(main, "Branch-East")));
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void DeletingTheLastAccessPointMakesTheNextLoginAskForOne()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, AccessPoint(main, "HeadOffice"));
                ui.On<frmSubDomainDelete>(f =>
                {
                    Assert.Equal("HeadOffice", Ui.Get<Label>(f, "lblAccessPointName").Text);
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miDeleteAccessPoint");
                Assert.Null(AccessPoint(main, "HeadOffice"));

                // The first session is closed and messages are pumped before logging in again; the
                // logout message this produces is the only one the test expects in ui.Messages.
                main.Close();
                Ui.Pump(300);
                string offeredName = null;
                // Both handlers are registered before the second login. The access point dialog
                // handler records the name it is offered and cancels, and PumpUntil waits until
                // that has happened.
                ui.On<frmAccessPointRegistConfirm>(f => Ui.Click(f, "btnOK"));
                ui.On<frmSubDomainInformation>(f =>
                {
                    offeredName = Ui.Get<TextBox>(f, "txtAccessPointName").Text;
                    Ui.Click(f, "btnCancel");
                });
                app.Login("manager", "manager1");
                Assert.True(Ui.PumpUntil(() => offeredName != null));

                Assert.Equal("example", offeredName);
                Assert.Equal(new[] { Resources.Message_Logout }, ui.Messages.ToArray());
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void AreaChangeMovesTheAccessPoint()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, AccessPoint(main, "HeadOffice"));
                ui.On<frmAreaChange>(f =>
                {
                    // The dialog is expected to show the current area, East. After West is chosen,
                    // the single access point's area number is expected to read "2".
                    Assert.Equal("East", Ui.Get<Label>(f, "lblCurrentArea").Text);
                    Ui.Get<ComboBox>(f, "cmbVpnArea").SelectedItem = "West";
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miModifyArea");

                Assert.Equal("2", UserContext.DomainTreeInfo.SubDomainIncludeVpnTermInfoList.Single().SubDomainInfo.VpnArea.VpnAreaNo);
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void EntriesThatBreakARuleShowTheirMessageAndSendNothing()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                ui.On<frmSubDomainInformation>(f =>
                {
                    DataGridView grid = Ui.Get<DataGridView>(f, "dgvVpnTerm");
                    FillAccessPoint(f, "Branch", "2");
                    Ui.Type(f, "txtDhcpStartIpAddress", "10.3.0.100");
                    Ui.Click(f, "btnOK");
                    Ui.Type(f, "txtDhcpStartIpAddress", "10.2.0.100");
                    SetTerminal(grid.Rows[0], "Router-1", null, null, null);
                    Ui.Click(f, "btnOK");
                    SetTerminal(grid.Rows[1], "Router-2", "10.2.0.120", null, null);
                    Ui.Click(f, "btnOK");
                    grid.Rows[1].Cells["colIpAddress"].Value = "10.2.0.20";
                    grid.Rows[1].Cells["colLanAddress"].Value = "192.168.60.0";
                    Ui.Click(f, "btnOK");
                    Ui.Type(f, "txtTerminalCount", "9");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel");
                });
                Ui.Click(main, "miNewAccessPoint");

                Select(main, Tree(main).Nodes[0]);
                ui.On<frmDomainSet>(f =>
                {
                    // A company name of a single space is expected to fail the minimum rule; the
                    // check of the stored company name after the dialogs confirms nothing was
                    // saved.
                    Ui.Type(f, "txtCompanyName", " ");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel");
                });
                Ui.Click(main, "miModifyDomain");

                Assert.Equal(new[]
                {
                    ErrorResource.Message_NewSubDomain_Invalid_AllocateIPAddress,
                    ErrorResource.Message_SubDomain_NoVPNTerminalName,
                    ErrorResource.Message_NewSubDomain_Invalid_AllocateIPAddress,
                    ErrorResource.Message_Empty_LocalNetworkSubnetMask,
                    ErrorResource.Message_NewSubDomain_TerminalCount_Max,
                    ErrorResource.Message_NewDomain_Company_Min,
                }, ui.Messages.ToArray());
                // Only the seeded HeadOffice remains, so none of the rejected OK clicks registered
                // an access point.
                Assert.Equal(new[] { "HeadOffice" }, LibraryContext.Library.GetSubDomain("example",
                    GetSubDomainRequest.enumQueryType.AllSubDomain, GetSubDomainRequest.enumResponseContentsType.AllContents, null)
                    .SubDomainInfoList.Select(s => s.SubDomainName).ToArray());
                Assert.Equal("Example Corp", LibraryContext.Library.GetDomain("example").DomainInfoList[0].CompanyName);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        [Fact]
        public void TerminalLicenceUsedUpDisablesNewAccessPoint()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                ui.On<frmSubDomainInformation>(f =>
                {
                    // Eight terminals are available before the dialog, and the form registers all
                    // eight, which is why New Access Point is expected to be disabled afterwards.
                    Assert.Equal("8", Ui.Get<Label>(f, "lblAvailableCount").Text);
                    FillAccessPoint(f, "Branch", "8");
                    DataGridView grid = Ui.Get<DataGridView>(f, "dgvVpnTerm");
                    for (int i = 0; i < 8; i++)
                    {
                        SetTerminal(grid.Rows[i], "Router-" + i, null, null, null);
                    }
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miNewAccessPoint");

                Assert.Equal(8, Terminals(AccessPoint(main, "Branch")).Length);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "miNewAccessPoint").Enabled);
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                Assert.Empty(ui.Errors);
            }
        }

        private static TreeNode AccessPoint(frmMain main, string name)
        {
            // Access points are looked up only among the children of the first child of the first
            // root node. FirstOrDefault gives null when no node has that name.
            return Tree(main).Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == name);
        }

        private static string[] Terminals(TreeNode node)
        {
            List<string> names = new List<string>();
            foreach (TreeNode child in node.Nodes)
            {
                // The recursion descends into every child, not only terminal nodes, so terminals
                // at any depth below the node are collected; a node counts only when its Tag is a
                // clsVpnTermInfo.
                if (child.Tag is clsVpnTermInfo) { names.Add(child.Text); }
                names.AddRange(Terminals(child));
            }
            return names.OrderBy(n => n).ToArray();
        }

        private static void FillAccessPoint(frmSubDomainInformation f, string name, string terminalCount)
        {
            Ui.Type(f, "txtAccessPointName", name);
            Ui.Type(f, "txtVirtHubIpAddress", "10.2.0.1");
            Ui.Type(f, "txtSubnetMask", "255.255.255.0");
            Ui.Type(f, "txtDhcpStartIpAddress", "10.2.0.100");
            Ui.Type(f, "txtDhcpCount", "50");
            Ui.Type(f, "txtTerminalCount", terminalCount);
        }

        /// <summary>A static address when ip is given, DHCP otherwise.</summary>
        private static void SetTerminal(DataGridViewRow row, string name, string ip, string lan, string lanMask)
        {
            row.Cells["colTermName"].Value = name;
            // For DHCP rows the address and mask cells are left null. The LAN address and LAN mask
            // are set independently, so a row can have a LAN address with no mask, as the rule
            // test needs.
            row.Cells["colIpAddressType"].Value = ip == null ? Resources.AssignmentIPAddressTypeDHCP : Resources.AssignmentIPAddressTypeStaticIP;
            row.Cells["colIpAddress"].Value = ip;
            row.Cells["colSubnetMask"].Value = ip == null ? null : "255.255.255.0";
            row.Cells["colLanAddress"].Value = lan;
            row.Cells["colLanSubnetMask"].Value = lanMask;
        }
    }
}
