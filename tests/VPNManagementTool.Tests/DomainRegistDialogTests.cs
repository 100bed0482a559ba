/*
 * These tests drive the new-domain registration that starts from the login window's btnNewDomain
 * button. The chain runs frmDomainRegist, then frmDomainProvisionalRegistComplete, then
 * frmDomainTokenRegist, then frmDomainRegistComplete. Each dialog is answered by a Ui handler that
 * fires once, so every handler is registered before the click that opens the chain. The token the
 * server prints to its console is read back and typed in as the person's mailed token. One test
 * follows the whole path into frmMain, and the others check that broken rules and server refusals
 * produce their messages in order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VPNManagementTool.Properties;
using VPNManagementTool.Tests.Harness;
using VPNManagementToolLib.DataAccess;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>A new domain from the login screen (frmDomainRegist → provisional → token → complete); token entry.</summary>
    public class DomainRegistDialogTests
    {
        /// <summary>
        /// Every field gets a valid value, so each call varies only the domain and the second
        /// password. Because txtPassword is always "owner123", any other password2 gives a
        /// mismatch.
        /// </summary>
        private static void Fill(frmDomainRegist f, string domain, string password2)
        {
            Ui.Type(f, "txtDomainName", domain);
            Ui.Type(f, "txtUserID", "owner");
            Ui.Type(f, "txtPassword", "owner123");
            Ui.Type(f, "txtPassword2", password2);
            Ui.Type(f, "txtEmail", "owner@example.org");
            Ui.Type(f, "txtEmail2", "owner@example.org");
            Ui.Type(f, "txtFirstName", "Olive");
            Ui.Type(f, "txtLastName", "Owner");
            Ui.Type(f, "txtCompany", "Newco");
            Ui.Type(f, "txtPrefectures", "Tokyo");
            Ui.Type(f, "txtCities", "Chiyoda");
            Ui.Type(f, "txtTelNo", "03-0000-0000");
            Ui.Get<ComboBox>(f, "cmbCountry").SelectedIndex = 0;
        }

        private static string TokenOf(App app, string domain)
        {
            // Only the last match is used, so a token printed later for the same domain wins over
            // an earlier one. Last throws if the server printed no token for this domain.
            return Regex.Matches(app.ServerConsole, "domain token for '" + domain + "': (\\S+)").Cast<Match>().Last().Groups[1].Value;
        }

        [Fact]
        public void NewDomainIsRegisteredConfirmedWithItsTokenAndLoggedInto()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                string interval = null;
                // The handlers must be in place before btnNewDomain is clicked, because that click
                // returns only after the whole chain of modal dialogs has closed.
                ui.On<frmDomainRegist>(f => { Fill(f, "newco", "owner123"); Ui.Click(f, "btnOK"); });
                ui.On<frmDomainProvisionalRegistComplete>(f =>
                {
                    interval = Ui.Get<Label>(f, "lblTokenExpireInterval").Text;
                    Ui.Click(f, "btnOK");
                });
                ui.On<frmDomainTokenRegist>(f => { Ui.Type(f, "txtToken", TokenOf(app, "newco")); Ui.Click(f, "btnOK"); });
                ui.On<frmDomainRegistComplete>(f => Ui.Click(f, "btnOK"));
                frmLogin login = App.OpenLogin();
                Ui.Click(login, "btnNewDomain");

                Assert.Empty(ui.Messages);
                Assert.Empty(ui.Unexpected);
                // The provisional dialog shows the server's token expiry interval, which is 72
                // here.
                Assert.Equal("72", interval);
                Assert.Equal("newco", Ui.Get<TextBox>(login, "txtDomainName").Text);
                Assert.Equal("owner", Ui.Get<TextBox>(login, "txtUserID").Text);
                // After confirmation the login window is filled with the new domain and its user,
                // but the password is left for the person to type.
                Assert.Equal("", Ui.Get<TextBox>(login, "txtPassword").Text);

                // A domain with no access point yet: the main window offers to create one; declined here.
                ui.On<frmAccessPointRegistConfirm>(f => f.DialogResult = DialogResult.Cancel);
                // If either of these windows appeared unanswered, it would be closed and listed in
                // Unexpected.
                ui.On<frmSubDomainInformation>(f => f.DialogResult = DialogResult.Cancel);
                App.SubmitLogin(login, "newco", "owner", "owner123");
                frmMain main = null;
                // PumpUntil waits until frmMain has built its tree, so the first node can be read.
                Assert.True(Ui.PumpUntil(() =>
                {
                    main = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
                    return main != null && Ui.Get<TreeView>(main, "tvMenu").Nodes.Count > 0;
                }));
                Assert.Equal("newco", Ui.Get<TreeView>(main, "tvMenu").Nodes[0].Text);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void BrokenRulesShowTheirMessageAndSendNothingAndRefusalsShowTheServersMessage()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                bool stayedOpen = false;
                ui.On<frmDomainRegist>(f =>
                {
                    // Each Fill and OK pair breaks one rule, in the order of the expected
                    // messages. An empty domain name comes first, then mismatched passwords, then
                    // a space in the domain name, then a space in the password, and finally the
                    // existing domain "example", which the server refuses.
                    Fill(f, "", "owner123");
                    Ui.Click(f, "btnOK");
                    Fill(f, "newco", "other123");
                    Ui.Click(f, "btnOK");
                    Fill(f, "new co", "owner123");
                    Ui.Click(f, "btnOK");
                    Fill(f, "newco", "pass word");
                    // Fill resets txtPassword to "owner123", so it is set to match here. That gets
                    // past the mismatch check and reaches the password value rule.
                    Ui.Type(f, "txtPassword", "pass word");
                    Ui.Click(f, "btnOK");
                    Fill(f, "example", "owner123");
                    Ui.Click(f, "btnOK");
                    // The dialog must still be visible after the server's refusal, so it is read
                    // before Cancel closes it.
                    stayedOpen = f.Visible;
                    Ui.Click(f, "btnCancel");
                });
                frmLogin login = App.OpenLogin();
                Ui.Click(login, "btnNewDomain");

                Assert.True(stayedOpen);
                Assert.Equal(new[] { ErrorResource.Message_NewDomain_DomainName_Min, ErrorResource.Message_NewDomain_Password_Mismatch,
                    ErrorResource.Message_Value_DomainName, ErrorResource.Message_Value_Password,
                    ResponseMessageDA.GetMessage("domain/regist", "E0010004") }, ui.Messages.ToArray());
                Assert.StartsWith("A domain with this name already exists.", ui.Messages[4]);
                // No token line means the server never accepted any of these registrations.
                Assert.DoesNotContain("domain token", app.ServerConsole);
                Assert.Empty(ui.Unexpected);
            }
        }

        [Fact]
        public void TokenDialogWantsATokenAndStaysOpenOnAWrongOne()
        {
            using (App app = App.Start())
            using (Ui ui = new Ui())
            {
                ui.On<frmDomainRegist>(f => { Fill(f, "newco", "owner123"); Ui.Click(f, "btnOK"); });
                ui.On<frmDomainProvisionalRegistComplete>(f => Ui.Click(f, "btnOK"));
                ui.On<frmDomainTokenRegist>(f =>
                {
                    // OK with an empty token gives the length message. A wrong token is then
                    // refused by the server, and the dialog stays open until Cancel.
                    Ui.Click(f, "btnOK");
                    Ui.Type(f, "txtToken", "not-the-token");
                    Ui.Click(f, "btnOK");
                    Ui.Click(f, "btnCancel");
                });
                frmLogin login = App.OpenLogin();
                Ui.Click(login, "btnNewDomain");

                Assert.Equal(new[] { ErrorResource.Message_Domain_Token_Min, ResponseMessageDA.GetMessage("domain/regist_complete", "E0010008") },
                    ui.Messages.ToArray());
                Assert.StartsWith("The domain token is incorrect.", ui.Messages[1]);
                Assert.Empty(ui.Unexpected);
                // Not confirmed: the login fields are left as they were.
                Assert.NotEqual("newco", Ui.Get<TextBox>(login, "txtDomainName").Text);
            }
        }
    }
}
