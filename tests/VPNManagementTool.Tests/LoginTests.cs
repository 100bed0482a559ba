/*
 * Drives the login screen end to end against the local server. A good login must open frmMain with
 * the domain tree built from the server's data. An empty domain or a wrong password must show only
 * messages and open no main window. Remembered login fields must survive a save and reload of
 * Settings. Each UI test wraps App.Start and a Ui in using blocks, so both are disposed even when
 * an assertion fails.
 */
using System.Linq;
using System.Windows.Forms;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using static VPNManagementTool.Tests.Harness.MainTree;
using VPNManagementToolLib.DataAccess;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>Logging in through frmLogin, the remembered domain and user ID; the main window's tree.</summary>
    public class LoginTests
    {
        [Fact]
        public void LoginOpensMainWindowWithTheDomainTree()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmMain main = app.Login("manager", "manager1");
                // The code below reads the tree this way: the first root is the domain, its first
                // child holds the access points and its second child holds the users.
                TreeNode domain = Ui.Get<TreeView>(main, "tvMenu").Nodes[0];
                Assert.Equal("example", domain.Text);
                // Single() fails the test unless the access-point folder holds exactly one node.
                TreeNode accessPoint = domain.Nodes[0].Nodes.Cast<TreeNode>().Single();
                Assert.Equal("HeadOffice", accessPoint.Text);
                // Contains is used rather than an exact list, so neither the order nor the nesting
                // returned by All affects the result.
                string[] below = All(accessPoint.Nodes).Select(n => n.Text).ToArray();
                Assert.Contains("Sales", below);
                Assert.Contains("Support", below);
                Assert.Contains("Terminal-A", below);
                Assert.Contains("Terminal-B", below);
                // User nodes are compared as an exact ordered array, so a change of sort order or
                // an extra user fails here.
                Assert.Equal(new[] { "Mary Manager", "Adam Admin", "Ursula User" },
                    domain.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                // Unexpected must stay empty, meaning the login raised no dialog that the test did
                // not plan for.
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void RememberedLoginIsReadBackFromDiskAndAnUnchangedServerAddressKeepsItsDefault()
        {
            // Settings are reset first so values from an earlier test cannot leak in. The server
            // address is read before any change so it can be compared at the end.
            App.ResetSettings();
            string server = Settings.Default.OptionAuthenticationServer;
            Settings.Default.LoginIsStorageInformation = true;
            Settings.Default.LoginDomainName = "example";
            Settings.Default.LoginUserID = "manager";
            Settings.Default.Save();

            // Reload discards the in-memory values and rereads the saved ones, so the asserts
            // below check what reached disk rather than what was just assigned.
            Settings.Default.Reload();
            Assert.True(Settings.Default.LoginIsStorageInformation);
            Assert.Equal("example", Settings.Default.LoginDomainName);
            Assert.Equal("manager", Settings.Default.LoginUserID);
            Assert.Equal("http://127.0.0.1:8080", server);
            // Saving the other login settings must neither overwrite nor drop the untouched server
            // address.
            Assert.Equal(server, Settings.Default.OptionAuthenticationServer);
        }

        [Fact]
        public void EmptyFieldShowsItsMessageAndWrongPasswordShowsTheServers()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                frmLogin login = App.OpenLogin();
                // The first submit leaves the domain empty and the second uses a wrong password;
                // neither may open frmMain.
                App.SubmitLogin(login, "", "manager", "manager1");
                App.SubmitLogin(login, "example", "manager", "wrong");
                // The empty-field text comes from ErrorResource, while the wrong-password text is
                // looked up by the server's code for auth/login, so both message sources are
                // checked, in this order.
                Assert.Equal(new[] { ErrorResource.Message_Empty_DomainName, ResponseMessageDA.GetMessage("auth/login", "E0010001") },
                    ui.Messages.ToArray());
                Assert.False(Application.OpenForms.OfType<frmMain>().Any());
            }
        }
    }
}
