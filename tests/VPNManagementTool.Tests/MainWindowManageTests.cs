using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using VPNManagementToolLib.DataModel.Auth;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>
    /// The main window's management jobs: J29 area change availability, J31 group allocation,
    /// J32e the user pane, J32f a user's access settings, J33/J34 logs and their CSV.
    /// </summary>
    public class MainWindowManageTests
    {
        private static TreeView Tree(frmMain main)
        {
            return Ui.Get<TreeView>(main, "tvMenu");
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes)) { yield return child; }
            }
        }

        private static TreeNode Node(frmMain main, string text)
        {
            return All(Tree(main).Nodes).First(n => n.Text == text);
        }

        private static void Select(frmMain main, TreeNode node)
        {
            Ui.Call(main, "tvMenu_NodeMouseClick", Tree(main), new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        [Fact]
        public void AreaChangeIsOfferedForAnAccessPointWhenTheServerHasSeveralAreas()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, Node(main, "HeadOffice"));
                ToolStripItem area = Ui.Get<ToolStripItem>(main, "miModifyArea");
                Assert.True(area.Available);
                Assert.True(area.Enabled);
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
                    groups.ClearSelected();
                    terms.SetSelected(terms.Items.Cast<ClsGroupCommon.VpnTermData>().ToList().FindIndex(t => t.TermName == "Terminal-B"), true);
                    Ui.Click(f, "btnRightDirection");           // no group row selected
                    groups.SelectedIndex = groups.Items.Cast<ClsGroupCommon.GroupItem>().ToList()
                        .FindIndex(g => g.TargetGroupNo == "2024010100002" && string.IsNullOrEmpty(g.ActiveId));
                    Ui.Click(f, "btnRightDirection");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miAllocGroup");

                Assert.Equal(new[] { ErrorResource.Message_NewGroup_AllocItemSelectError, Resources.Message_GroupAlloc }, ui.Messages.ToArray());
                Assert.Contains(Node(main, "Support").Nodes.Cast<TreeNode>(), n => n.Text == "Terminal-B");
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
                Select(main, Node(main, "Adam Admin"));
                UserControl pane = Ui.Get<UserControl>(main, "uctlUserInformation");
                Assert.True(pane.Visible);
                Assert.Equal("Adam Admin", Ui.Get<Label>(pane, "lblFullName").Text);
                Assert.Equal("admin", Ui.Get<Label>(pane, "lblUserID").Text);
                Assert.Equal("admin@example.com", Ui.Get<Label>(pane, "lblEMail").Text);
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
                Select(main, Node(main, "Ursula User"));
                ui.Answer = text => DialogResult.Yes;
                ui.On<frmUserAccessCfg>(f =>
                {
                    Ui.Get<CheckBox>(f, "chbAccessCfg").Checked = true;
                    DataGridViewRow sales = Ui.Get<DataGridView>(f, "dGdUserAccessCfg").Rows.Cast<DataGridViewRow>()
                        .Single(r => ((ClsGroupCommon.GridDataItem)r.Tag).IdNoData == "2024010100001");
                    sales.Cells[0].Value = "1";            // the column's TrueValue, as a click commits it
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miUserAccessSetting");

                Assert.Equal(new[] { Resources.Message_UserAccessCfg }, ui.Messages.ToArray());
                GetAccessCfgResponse cfg = LibraryContext.Library.GetAccessCfg("example", new clsUserInfo { UserId = "user" });
                Assert.Equal("1", cfg.VpnTermAccessCfg);
                clsAccessSubDomainInfo access = cfg.SubDomainInfoList.Single(s => s.SubDomainId == "1");
                Assert.Equal(new[] { "2024010100001" }, access.GroupInfoList.Where(g => g.IsChildGroup != "1").Select(g => g.GroupNo).ToArray());
                Assert.Empty(access.VpnTermInfoList);

                App.CloseAll();
                main = app.Login("user", "user1");
                string[] shown = All(Tree(main).Nodes).Select(n => n.Text).ToArray();
                Assert.Contains("Terminal-A", shown);
                Assert.DoesNotContain("Terminal-B", shown);
                Assert.Empty(ui.Unexpected);
            }
        }
    }
}
