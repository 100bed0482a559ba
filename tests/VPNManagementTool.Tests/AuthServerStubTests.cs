/*
 * Runs the library's login, domain-tree, terminal and user calls against an AuthServer started
 * in-process. xUnit builds a new class instance for each test, so each test gets its own seed
 * copy, server and library. The constructor copies the seed to a temp file, starts the server on
 * it, runs the two initialisers and points a library at server.BaseUrl; Dispose stops the server
 * and deletes the copy. The third test lowers the server's idle time to force silent re-logins,
 * and uses a second library instance to make one re-login fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AuthServerStub;
using VPNManagementToolLib;
using VPNManagementToolLib.DataModel.Auth;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>
    /// The library's server calls (login, domain tree, silent re-login) against the stand-in
    /// authentication server (stubs/AuthServerStub), started in-process on a temp copy of its seed.
    /// </summary>
    public class AuthServerStubTests : IDisposable
    {
        /// <summary>
        /// A temp file for each test instance, so whatever the server does with its seed never
        /// reaches stubs/AuthServerStub/seed.xml.
        /// </summary>
        private readonly string seedCopy = Path.GetTempFileName();
        private readonly AuthServer server;
        private readonly VPNManagementToolLibrary library;

        public AuthServerStubTests()
        {
            File.Copy(FindSeed(), seedCopy, true);
            // The 600 sits where App.Start passes its session idle seconds; the third test lowers
            // it through SessionIdleSeconds.
            server = new AuthServer(seedCopy, 0, 600, TextWriter.Null);
            server.Start();
            // Both initialisers run before any library instance is built, in the same order the
            // harness's Boot uses.
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            library = new VPNManagementToolLibrary(false);
            library.InitLib(server.BaseUrl, null);
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(seedCopy);
        }

        private static string FindSeed()
        {
            // Walks up from the test's base folder towards the root and takes the first
            // stubs/AuthServerStub/seed.xml it finds; reaching the root without one throws.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "AuthServerStub", "seed.xml");
                if (File.Exists(path))
                {
                    return path;
                }
            }
            throw new FileNotFoundException("stubs/AuthServerStub/seed.xml");
        }

        [Fact]
        public void LoginThenDomainTreeComesFromTheServer()
        {
            UserLoginResponse login = library.UserLogin("manager", "manager1", "example");
            Assert.Equal("E0000000", login.Response.ResponseCode);
            Assert.Equal("100", login.UserInfo.PermType);

            clsDomainTreeInfo tree = library.GetDomainTreeInfo("example");

            Assert.Equal("Example Corp", tree.DomainInfo.CompanyName);
            Assert.Equal("10", tree.DomainInfo.LicenseInfo.VpnTermLimit);
            clsSubDomainIncludeVpnTermInfo headOffice = Assert.Single(tree.SubDomainIncludeVpnTermInfoList);
            Assert.Equal("HeadOffice", headOffice.SubDomainInfo.SubDomainName);
            Assert.StartsWith("-----BEGIN CERTIFICATE-----", headOffice.SubDomainInfo.VpnServerInfo.CA);
            Assert.Equal(new[] { "A0000001", "A0000002" }, headOffice.VpnTermInfoList.Select(t => t.ActiveId));
            // Index 1 is the second terminal, A0000002.
            Assert.Equal("192.168.21.0", headOffice.VpnTermInfoList[1].LanAddress2);
            Assert.Equal(new[] { "manager", "admin", "user" }, tree.UserInfoList.Select(u => u.UserId));

            // A terminal's connection parameters are asked for within the session.
            GetVPNtermConnectParamsResponse connect = library.GetVpnTermConnectParams("example", new clsVpnTermInfo { ActiveId = "A0000001", NodePasswd = "nodepass-a" });
            Assert.Equal("E0000000", connect.Response.ResponseCode);
            Assert.Equal("Terminal-A", connect.ConnectParams.VpnTermInfo.TermName);
        }

        [Fact]
        public void WrongPasswordIsRefusedWithoutSession()
        {
            UserLoginResponse login = library.UserLogin("manager", "wrong", "example");

            Assert.Equal("E0010001", login.Response.ResponseCode);
            // A refused login still carries its response code but leaves SessionInfo null.
            Assert.Null(login.SessionInfo);
        }

        [Fact]
        public void CallAfterTheSessionEndedLogsInAgainAndSucceeds()
        {
            // With a one-second idle limit, the 1500 ms sleep below ends the admin session before
            // GetUser is called.
            server.SessionIdleSeconds = 1;
            Assert.Equal("E0000000", library.UserLogin("admin", "admin1", "example").Response.ResponseCode);
            Thread.Sleep(1500);

            // This call meets the ended session and has to log in again with the stored admin
            // credentials before it can answer.
            GetUserResponse users = library.GetUser("example", "admin");

            Assert.Equal("E0000000", users.Response.ResponseCode);
            Assert.Equal("Adam Admin", Assert.Single(users.UserInfoList).FullName);

            // A re-login refused once, while the password was changed elsewhere, keeps the stored
            // login, so the next call logs in again once the password is back.
            VPNManagementToolLibrary other = new VPNManagementToolLibrary(false);
            other.InitLib(server.BaseUrl, null);
            other.UserLogin("manager", "manager1", "example");
            other.SetPassword("example", new clsUserInfo { UserId = "admin", UserPasswd = "changed1" });
            Thread.Sleep(1500);
            // The library's session has idled out again, and its silent re-login with the stored
            // admin1 is refused, which surfaces as this exception.
            Assert.Throws<clsSessionTimeoutReLoginException>(() => library.GetUser("example", "admin"));
            // The other instance's session is also past the one-second limit by now, so this call
            // goes through its own re-login as manager, whose password never changed.
            other.SetPassword("example", new clsUserInfo { UserId = "admin", UserPasswd = "admin1" });
            Assert.Equal("E0000000", library.GetUser("example", "admin").Response.ResponseCode);
        }
    }
}
