/*
 * Drives the user and group dialogs of the main window from start to finish. Each test starts the
 * app with its server and logs in as manager. It then sets up handlers for the dialog forms it
 * expects, and only after that clicks the menu item that shows them. Afterwards it checks the main
 * tree, the shared user context and the library's own answers, along with the messages and
 * unexpected windows the Ui helper collected. The private helpers fill the registration form, pick
 * a parent group in the group list, and list the user nodes.
 */
using System;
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
    /// <summary>Users (new, modify, password, delete) and groups, through frmMain's menus.</summary>
    public class UserGroupDialogTests
    {
        [Fact]
        public void NewUserWithAccessRestrictedToOneTerminal()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The handler is set up before the menu click below, because that click is what
                // shows the registration form; every step inside it runs while the dialog is open.
                ui.On<frmUserRegist>(f =>
                {
                    // Each dialog handler in this file first checks that Ui.Clipped finds nothing
                    // on the form as shown.
                    Assert.Empty(Ui.Clipped(f));
                    FillUser(f, "newbie", "secret1", "secret1", "nora@example.com", "nora@example.com");
                    // This handler is nested and set up before the btnAccessCfg click, which is
                    // what shows the access settings form from inside the registration dialog.
                    ui.On<frmUserAccessCfg>(cfg =>
                    {
                        Ui.Get<CheckBox>(cfg, "chbAccessCfg").Checked = true;
                        // Single throws when no row or several rows carry a GridDataItem with
                        // IdNoData A0000001, so a missing or duplicated terminal fails the test
                        // here.
                        DataGridViewRow row = Ui.Get<DataGridView>(cfg, "dGdUserAccessCfg").Rows.Cast<DataGridViewRow>()
                            .Single(r => r.Tag is ClsGroupCommon.GridDataItem && ((ClsGroupCommon.GridDataItem)r.Tag).IdNoData == "A0000001");
                        // Only this row's first cell is set; the check at the end expects exactly
                        // this one ActiveId back from the server.
                        row.Cells[0].Value = 1;
                        Ui.Click(cfg, "btnOK");
                    });
                    Ui.Click(f, "btnAccessCfg");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miNewUser");

                // The node text is the first and last name FillUser always types, Nora and Newman,
                // rather than the user ID.
                Assert.Contains("Nora Newman", UserNodes(main).Select(n => n.Text));
                // Reads the stored settings back through the library, so the check does not depend
                // on what the dialog or tree shows.
                GetAccessCfgResponse cfgResponse = LibraryContext.Library.GetAccessCfg("example", new clsUserInfo { UserId = "newbie" });
                Assert.Equal("1", cfgResponse.VpnTermAccessCfg);
                // Every sub-domain's terminal list is flattened, so A0000001 must be the only
                // terminal across all access points, not just the first.
                Assert.Equal(new[] { "A0000001" }, cfgResponse.SubDomainInfoList.SelectMany(s => s.VpnTermInfoList).Select(t => t.ActiveId).ToArray());
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void ModifyingOwnNameAndIdUpdatesTheLoggedInUser()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // Mary Manager is the logged-in account's node, so the edit below changes the
                // user's own record.
                Select(main, UserNodes(main).Single(n => n.Text == "Mary Manager"));
                ui.On<frmUserInformation>(f =>
                {
                    Assert.Empty(Ui.Clipped(f));
                    // The ID is changed as well as the name, so the context and the node Tag must
                    // both pick up the new ID.
                    Ui.Type(f, "txtUserID", "mary");
                    Ui.Type(f, "txtFirstName", "Maria");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miModifyUser");

                // UserContext holds the logged-in user; it must follow the edit, not keep the
                // values from login.
                Assert.Equal("mary", UserContext.UserInfo.UserId);
                Assert.Equal("Maria Manager", UserContext.UserInfo.FullName);
                TreeNode node = UserNodes(main).Single(n => n.Text == "Maria Manager");
                // The node Tag is the user object itself, and it must carry the new ID, not the
                // old one.
                Assert.Equal("mary", ((clsUserInfo)node.Tag).UserId);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void ChangedOwnPasswordLogsIn()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                Select(main, UserNodes(main).Single(n => n.Text == "Mary Manager"));
                ui.On<frmPasswordEdit>(f =>
                {
                    Assert.Empty(Ui.Clipped(f));
                    Ui.Type(f, "txtPassword", "changed9");
                    Ui.Type(f, "txtPassword2", "changed9");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miChangeUserPassword");

                Assert.Equal("changed9", UserContext.UserInfo.UserPasswd);
                // Both logins go straight to the library: the new password must give the same code
                // as a working login, and the old one any other code.
                Assert.Equal("E0000000", LibraryContext.Library.UserLogin("manager", "changed9", "example").Response.ResponseCode);
                Assert.NotEqual("E0000000", LibraryContext.Library.UserLogin("manager", "manager1", "example").Response.ResponseCode);
                Assert.Empty(ui.Messages);

                // With the server gone the change fails, and its logged error leaves the password out.
                app.Server.Stop();
                // Called directly after the server has stopped, so the library itself fails; any
                // exception type is accepted.
                Exception failed = Assert.ThrowsAny<Exception>(() => LibraryContext.Library.SetPassword("example",
                    new clsUserInfo { UserId = "manager", UserPasswd = "secret77" }));
                // ToString includes the message, any inner exceptions and the stack, so the
                // password must appear in none of them.
                Assert.DoesNotContain("secret77", failed.ToString());
            }
        }

        [Fact]
        public void DeletedUserLeavesTheTree()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // Ursula User is the third of the three seeded user nodes; the other two must keep
                // their order after the delete.
                Select(main, UserNodes(main).Single(n => n.Text == "Ursula User"));
                ui.On<frmUserDelete>(f => { Assert.Empty(Ui.Clipped(f)); Ui.Click(f, "btnOK"); });
                Ui.Click(main, "miDeleteUser");

                Assert.Equal(new[] { "Mary Manager", "Adam Admin" }, UserNodes(main).Select(n => n.Text).ToArray());
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void GroupIsCreatedRenamedMovedAndDeleted()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");

                // New top-level group in the selected access point (its heading row is preselected).
                Select(main, Find(main, "HeadOffice"));
                ui.On<frmGroupRegist>(f =>
                {
                    Assert.Empty(Ui.Clipped(f));
                    Ui.Type(f, "txtGroupName", "Dev");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miCreateGroup");
                // With the access point selected, the group lands directly under HeadOffice, not
                // under an existing group.
                Assert.Equal("HeadOffice", Find(main, "Dev").Parent.Text);

                // Renamed and moved under Sales.
                Select(main, Find(main, "Dev"));
                ui.On<frmGroupUpdate>(f =>
                {
                    Assert.Empty(Ui.Clipped(f));
                    Ui.Type(f, "txtGroupName", "Development");
                    // The same form renames the group and picks its new parent, and one OK applies
                    // both.
                    SelectGroupRow(f, "Sales");
                    Ui.Click(f, "btnOK");
                });
                Ui.Click(main, "miUpdateGroup");
                // Find gives null when no node has the text, so the old name must be gone rather
                // than left beside the new one.
                Assert.Null(Find(main, "Dev"));
                Assert.Equal("Sales", Find(main, "Development").Parent.Text);

                Select(main, Find(main, "Development"));
                ui.On<frmGroupDelete>(f => { Assert.Empty(Ui.Clipped(f)); Ui.Click(f, "btnOK"); });
                Ui.Click(main, "miDeleteGroup");
                Assert.Null(Find(main, "Development"));
                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void RefusalsShowTheirMessages()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");

                // An existing ID, then mismatched password and e-mail repeats; nothing is sent.
                ui.On<frmUserRegist>(f =>
                {
                    // The ID admin is already taken in the seed, so this first try must be refused
                    // with the overlap message.
                    FillUser(f, "admin", "secret1", "secret1", "a@example.com", "a@example.com");
                    Ui.Click(f, "btnOK");
                    // The ID is free now, but the second password differs from the first.
                    FillUser(f, "other", "secret1", "secret2", "a@example.com", "a@example.com");
                    Ui.Click(f, "btnOK");
                    // The passwords match, but the repeated e-mail differs from the first.
                    FillUser(f, "other", "secret1", "secret1", "a@example.com", "b@example.com");
                    Ui.Click(f, "btnOK");
                    // Cancel closes the dialog, which all three refused tries left open.
                    Ui.Click(f, "btnCancel");
                });
                Ui.Click(main, "miNewUser");

                // Sales moved under its own child Support.
                Select(main, Find(main, "Sales"));
                ui.On<frmGroupUpdate>(f =>
                {
                    // Support is a child of Sales, so making it the new parent would loop the tree
                    // and must be refused; Cancel then closes the still-open form.
                    SelectGroupRow(f, "Support");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel");
                });
                Ui.Click(main, "miUpdateGroup");

                // The four messages must come in the order of the four refusals, with no others in
                // between.
                Assert.Equal(new[] { ErrorResource.Message_UserIDError_Overlap, ErrorResource.Message_SetPassword_ConfirmError,
                    ErrorResource.Message_User_Email_Mismatch, ErrorResource.Message_UpdateGroup_ChildTarget }, ui.Messages.ToArray());
                // Still three user nodes, so none of the refused registrations created a user.
                Assert.Equal(3, UserNodes(main).Count());
                Assert.Equal("HeadOffice", Find(main, "Sales").Parent.Text);
            }
        }

        /// <summary>
        /// Types all seven fields of the form; the first and last names are fixed, so any user
        /// created through it shows as Nora Newman.
        /// </summary>
        private static void FillUser(frmUserRegist f, string id, string password, string password2, string email, string email2)
        {
            Ui.Type(f, "txtUserID", id);
            Ui.Type(f, "txtPassword", password);
            Ui.Type(f, "txtPassword2", password2);
            Ui.Type(f, "txtFirstName", "Nora");
            Ui.Type(f, "txtLastName", "Newman");
            Ui.Type(f, "txtEmail", email);
            Ui.Type(f, "txtEmail2", email2);
        }

        /// <summary>
        /// EndsWith also matches an item whose Name has text before the group name; Single fails
        /// when no group item matches or several do.
        /// </summary>
        private static void SelectGroupRow(Form f, string groupName)
        {
            ListBox list = Ui.Get<ListBox>(f, "lstParentGroup");
            list.SelectedItem = list.Items.Cast<ClsGroupCommon.GroupItem>().Single(i => i.IsGroup && i.Name.EndsWith(groupName));
        }

        private static IEnumerable<TreeNode> UserNodes(frmMain main)
        {
            // The user list is the children of the second child of the tree's first root node.
            return Ui.Get<TreeView>(main, "tvMenu").Nodes[0].Nodes[1].Nodes.Cast<TreeNode>();
        }

    }
}
