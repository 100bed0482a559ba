// Test harness: points the library at the vpncmd and route stand-ins (stubs/VpnCmdStub, stubs/RouteStub),
// with their state files in the test's own folder.
// The test build copies the stand-ins into <ProgramDir>\vpncmd (the program's VpnCmdDeployPath) and
// <ProgramDir>\route; the library runs "{directory of %ComSpec%}\route.exe", so ComSpec points into the latter.
using System;
using System.Diagnostics;
using System.IO;
using VPNManagementToolLib.DataModel.VPN;

namespace VPNManagementTool.Tests.Harness
{
    public static class Stubs
    {
        private static string stateDir;

        public static string VpnCmdDir { get { return Path.Combine(App.ProgramDir, "vpncmd"); } }
        public static string RouteDir { get { return Path.Combine(App.ProgramDir, "route"); } }

        /// <summary>The vpncmd stand-in's state: the VPN client's adapter, CAs and accounts.</summary>
        public static string VpnCmdStatePath { get { return Path.Combine(stateDir, "vpncmd-state.txt"); } }
        /// <summary>The route stand-in's table: "destination mask gateway interface" per line.</summary>
        public static string RouteTablePath { get { return Path.Combine(stateDir, "route-table.txt"); } }

        public static void Prepare(string dir)
        {
            stateDir = dir;
            Environment.SetEnvironmentVariable("VPNCMD_STUB_STATE", VpnCmdStatePath);
            Environment.SetEnvironmentVariable("ROUTE_STUB_TABLE", RouteTablePath);
            Environment.SetEnvironmentVariable("ComSpec", Path.Combine(RouteDir, "cmd.exe"));
        }

        /// <summary>The routes now in the route stand-in's table.</summary>
        public static string[] Routes()
        {
            return File.Exists(RouteTablePath) ? File.ReadAllLines(RouteTablePath) : new string[0];
        }

        /// <summary>Drops the VPN connection from outside the program, as a person would with vpncmd.</summary>
        public static void DropConnection()
        {
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(VpnCmdDir, "vpncmd.exe"),
                "/CSV /CLIENT localhost /cmd AccountDisconnect VPNManagementToolAccount") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        public static void Cleanup()
        {
            Environment.SetEnvironmentVariable("VPNCMD_STUB_STATE", null);
            Environment.SetEnvironmentVariable("ROUTE_STUB_TABLE", null);
            Environment.SetEnvironmentVariable("ComSpec", null);
            // What the library keeps beside itself about a connection.
            File.Delete(Path.Combine(App.ProgramDir, clsVpnConnectInfo.FILE_NAME));
            if (Directory.Exists(Path.Combine(App.ProgramDir, "SysTemp")))
            {
                Array.ForEach(Directory.GetFiles(Path.Combine(App.ProgramDir, "SysTemp")), File.Delete);
            }
        }
    }
}
