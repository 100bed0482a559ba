/*
 * Runs the library's VPN client steps without the main window. The constructor makes a fresh temp
 * folder with a copy of seed.xml, starts AuthServer on that copy, prepares Stubs there,
 * initializes the library, logs in and keeps the single access point. Each test then calls
 * InitVPNClient, ConnectVPN, CheckConnectVPN and DisconnectVPN in that order. It reads the Stubs
 * state file and route table to see what each step did. Dispose stops the server and removes the
 * Stubs files and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using AuthServerStub;
using VPNManagementTool.Tests.Harness;
using VPNManagementToolLib;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.DataModel.VPN;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>
    /// The library's VPN client jobs (init, connect, watchdog check, disconnect) through the
    /// vpncmd and route stand-ins and the server stand-in, as the program joins them.
    /// </summary>
    public class VpnClientTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives each test instance its own folder, so tests never share a
        /// seed copy or Stubs files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vpnmt-" + Guid.NewGuid().ToString("N"));
        private readonly AuthServer server;
        private readonly VPNManagementToolLibrary lib;
        private readonly clsSubDomainIncludeVpnTermInfo headOffice;
        private readonly string ifNumber;

        public VpnClientTests()
        {
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(App.ProgramDir, "seed.xml"), Path.Combine(dir, "seed.xml"));
            server = new AuthServer(Path.Combine(dir, "seed.xml"), 0, 600, TextWriter.Null);
            server.Start();
            Stubs.Prepare(dir);

            // The adapter the vpncmd stand-in reports carries this machine's first IPv4 interface's MAC.
            ifNumber = NetworkInterface.GetAllNetworkInterfaces()
                .First(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6
                            && n.Supports(NetworkInterfaceComponent.IPv4)
                            && n.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork))
                .GetIPProperties().GetIPv4Properties().Index.ToString();

            // Both static initializers run, first then second, before the library instance is made
            // and used.
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            lib = new VPNManagementToolLibrary(false);
            lib.InitLib(server.BaseUrl, null, Stubs.VpnCmdDir, "client-pass", "VPN", 1, 100);
            // The login must succeed before the domain tree can be read; Single below then fails
            // unless the seed holds exactly one access point.
            Assert.Equal("E0000000", lib.UserLogin("manager", "manager1", "example").Response.ResponseCode);
            headOffice = lib.GetDomainTreeInfo("example").SubDomainIncludeVpnTermInfoList.Single();
        }

        public void Dispose()
        {
            server.Dispose();
            Stubs.Cleanup();
            Directory.Delete(dir, true);
        }

        private void Connect()
        {
            // Connects with the access point's server info, its ID and its whole terminal list, as
            // the main window does for an access point.
            lib.ConnectVPN(headOffice.SubDomainInfo.VpnServerInfo, headOffice.SubDomainInfo.SubDomainId, headOffice.VpnTermInfoList);
        }

        [Fact]
        public void ConnectAddsTheTerminalsLanRoutesAndDisconnectRemovesThem()
        {
            lib.InitVPNClient(new List<clsSubDomainIncludeVpnTermInfo> { headOffice });
            // Initializing writes the CA certificate into the client state before any connect.
            Assert.Contains("Ca -----BEGIN CERTIFICATE-----", File.ReadAllText(Stubs.VpnCmdStatePath));
            Assert.False(lib.CheckConnectVPN());

            Connect();
            Assert.True(lib.CheckConnectVPN());
            Assert.Contains("User manager", File.ReadAllText(Stubs.VpnCmdStatePath));
            // One route per terminal LAN, each going through that terminal's gateway on this
            // machine's interface; the second terminal carries two LANs.
            Assert.Equal(new[]
            {
                "192.168.10.0 255.255.255.0 10.1.0.11 " + ifNumber,
                "192.168.20.0 255.255.255.0 10.1.0.12 " + ifNumber,
                "192.168.21.0 255.255.255.0 10.1.0.12 " + ifNumber,
            }, Stubs.Routes());
            // The connection info is saved on connect and must be gone after disconnect.
            string saved = Path.Combine(App.ProgramDir, clsVpnConnectInfo.FILE_NAME);
            Assert.True(File.Exists(saved));

            lib.DisconnectVPN();
            Assert.False(lib.CheckConnectVPN());
            Assert.Empty(Stubs.Routes());
            Assert.False(File.Exists(saved));
            // No "Account " line is left, so disconnect removed the account, not just its
            // connection.
            Assert.DoesNotContain("Account ", File.ReadAllText(Stubs.VpnCmdStatePath));
        }

        [Fact]
        public void ADroppedConnectionIsSeenAndRoutesThatWereThereStay()
        {
            File.WriteAllText(Stubs.RouteTablePath, "192.168.20.0 255.255.255.0 10.9.9.9 " + ifNumber + "\n");
            lib.InitVPNClient(new List<string>());
            Connect();
            // Three lines rather than four: one LAN route was not added next to the existing line
            // with the same destination.
            Assert.Equal(3, Stubs.Routes().Length);

            // The connection drops outside the program: the watchdog's check sees it.
            Stubs.DropConnection();
            Assert.False(lib.CheckConnectVPN());

            // Disconnect still cleans up, and only the routes this connection added are deleted.
            lib.DisconnectVPN();
            // Only the line that was there before survives; every route the connection added is
            // gone.
            Assert.Equal(new[] { "192.168.20.0 255.255.255.0 10.9.9.9 " + ifNumber }, Stubs.Routes());
        }

        [Fact]
        public void AConnectionWhoseRoutesFailIsRolledBack()
        {
            lib.InitVPNClient(new List<string>());
            // ComSpec now points into the test folder, so running the route commands fails after
            // the account has connected.
            Environment.SetEnvironmentVariable("ComSpec", Path.Combine(dir, "cmd.exe"));

            // The route failure comes back as AccountConnectException, and the account it had
            // connected must be undone.
            Assert.Throws<AccountConnectException>(() => Connect());
            Assert.False(lib.CheckConnectVPN());
            Assert.DoesNotContain("Account ", File.ReadAllText(Stubs.VpnCmdStatePath));
        }
    }
}
