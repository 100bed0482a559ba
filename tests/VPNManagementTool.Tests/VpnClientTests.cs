using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using VPNManagementToolLib;
using VPNManagementToolLib.DataModel.Auth;
using VPNManagementToolLib.DataModel.VPN;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>
    /// Issue 3: the library's VPN client jobs (init, connect, watchdog check, disconnect) through the
    /// vpncmd and route stand-ins, as the program joins them.
    /// </summary>
    public class VpnClientTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string vpncmdDir;
        private readonly string routeDir;
        private readonly HttpListener server = new HttpListener();
        private readonly VPNManagementToolLibrary lib;
        private readonly string ifNumber;

        private readonly clsVpnServerInfo vpnServer = new clsVpnServerInfo { HostName = "localhost", PortNo = "443", HubName = "HeadOffice", CA = "-----BEGIN CERTIFICATE-----\nTEST\n-----END CERTIFICATE-----" };
        private readonly List<clsVpnTermInfo> terminals = new List<clsVpnTermInfo>
        {
            new clsVpnTermInfo { ActiveId = "A0000001", IpAddress = "10.1.0.11", LanAddress = "192.168.10.0", LanSubnetMask = "255.255.255.0" },
            new clsVpnTermInfo { ActiveId = "A0000002", IpAddress = "10.1.0.12", LanAddress = "192.168.20.0", LanSubnetMask = "255.255.255.0", LanAddress2 = "192.168.21.0", LanSubnetMask2 = "255.255.255.0" },
        };

        public VpnClientTests()
        {
            Directory.CreateDirectory(dir);
            // The stand-ins are built beside this project (same configuration) and keep their state here.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string config = Path.GetFileName(Path.GetDirectoryName(baseDir));
            string root = baseDir;
            while (!File.Exists(Path.Combine(root, "VPNManagementTool.slnx")))
            {
                root = Path.GetDirectoryName(root);
            }
            vpncmdDir = Path.Combine(root, "stubs", "VpnCmdStub", "bin", config, "net48");
            routeDir = Path.Combine(root, "stubs", "RouteStub", "bin", config, "net48");
            Environment.SetEnvironmentVariable("VPNCMD_STUB_STATE", Path.Combine(dir, "vpncmd-state.txt"));
            Environment.SetEnvironmentVariable("ROUTE_STUB_TABLE", Path.Combine(dir, "route-table.txt"));
            Environment.SetEnvironmentVariable("VPNCMD_STUB_NIC_NAME", null);
            // The library runs "{directory of ComSpec}\route.exe".
            Environment.SetEnvironmentVariable("ComSpec", Path.Combine(routeDir, "cmd.exe"));

            // The adapter the vpncmd stand-in reports carries this machine's first IPv4 interface's MAC.
            ifNumber = NetworkInterface.GetAllNetworkInterfaces()
                .First(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6
                            && n.Supports(NetworkInterfaceComponent.IPv4)
                            && n.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork))
                .GetIPProperties().GetIPv4Properties().Index.ToString();

            string url = StartStateServer();
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            lib = new VPNManagementToolLibrary(false);
            lib.InitLib(url, null, vpncmdDir + "\\", null, "VPN", 1, 100);
        }

        public void Dispose()
        {
            server.Close();
            Environment.SetEnvironmentVariable("ComSpec", null);
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(VPNManagementToolLibrary).Assembly.Location), clsVpnConnectInfo.FILE_NAME));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ConnectAddsTheTerminalsLanRoutesAndDisconnectRemovesThem()
        {
            lib.InitVPNClient(new List<string> { vpnServer.CA });
            Assert.Contains("TEST", File.ReadAllText(Path.Combine(dir, "vpncmd-state.txt")));
            Assert.False(lib.CheckConnectVPN());

            lib.ConnectVPN(vpnServer, "HeadOffice", terminals);
            Assert.True(lib.CheckConnectVPN());
            Assert.Equal(new[]
            {
                "192.168.10.0 255.255.255.0 10.1.0.11 " + ifNumber,
                "192.168.20.0 255.255.255.0 10.1.0.12 " + ifNumber,
                "192.168.21.0 255.255.255.0 10.1.0.12 " + ifNumber,
            }, Routes());
            string saved = Path.Combine(Path.GetDirectoryName(typeof(VPNManagementToolLibrary).Assembly.Location), clsVpnConnectInfo.FILE_NAME);
            Assert.True(File.Exists(saved));

            lib.DisconnectVPN();
            Assert.False(lib.CheckConnectVPN());
            Assert.Empty(Routes());
            Assert.False(File.Exists(saved));
            Assert.DoesNotContain("Account ", File.ReadAllText(Path.Combine(dir, "vpncmd-state.txt")));
        }

        [Fact]
        public void ADroppedConnectionIsSeenAndRoutesThatWereThereStay()
        {
            File.WriteAllText(Path.Combine(dir, "route-table.txt"), "192.168.20.0 255.255.255.0 10.9.9.9 " + ifNumber + "\n");
            lib.InitVPNClient(new List<string>());
            lib.ConnectVPN(vpnServer, "HeadOffice", terminals);
            Assert.Equal(3, Routes().Length);

            // The connection drops outside the program: the watchdog's check sees it.
            RunVpncmd("/CSV /CLIENT localhost /cmd AccountDisconnect VPNManagementToolAccount");
            Assert.False(lib.CheckConnectVPN());

            // Disconnect still cleans up, and only the routes this connection added are deleted.
            lib.DisconnectVPN();
            Assert.Equal(new[] { "192.168.20.0 255.255.255.0 10.9.9.9 " + ifNumber }, Routes());
        }

        [Fact]
        public void AConnectionWhoseRoutesFailIsRolledBack()
        {
            lib.InitVPNClient(new List<string>());
            Environment.SetEnvironmentVariable("ComSpec", Path.Combine(dir, "cmd.exe"));

            Assert.Throws<AccountConnectException>(() => lib.ConnectVPN(vpnServer, "HeadOffice", terminals));
            Assert.False(lib.CheckConnectVPN());
            Assert.DoesNotContain("Account ", File.ReadAllText(Path.Combine(dir, "vpncmd-state.txt")));
        }

        private string[] Routes()
        {
            string path = Path.Combine(dir, "route-table.txt");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private void RunVpncmd(string arguments)
        {
            var psi = new ProcessStartInfo(Path.Combine(vpncmdDir, "vpncmd.exe"), arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        /// <summary>Answers vpnterm/get_state for the two terminals (both online) on a free local port.</summary>
        private string StartStateServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = string.Format("http://127.0.0.1:{0}/", port);
            server.Prefixes.Add(url);
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        string body = c.Request.Url.AbsolutePath.EndsWith("/vpnterm/get_state")
                            ? "<VpnTermInfoList>" + string.Concat(terminals.Select(t => "<VpnTermInfo><ActiveId>" + t.ActiveId + "</ActiveId><IpAddress>" + t.IpAddress + "</IpAddress><VpnState>1</VpnState></VpnTermInfo>")) + "</VpnTermInfoList>"
                            : "";
                        byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><RemoteAccess version=\"1.0\"><Response><ResponseCode>E0000000</ResponseCode></Response>" + body + "</RemoteAccess>");
                        c.Response.ContentType = "application/xml";
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            }) { IsBackground = true }.Start();
            return url;
        }
    }
}
