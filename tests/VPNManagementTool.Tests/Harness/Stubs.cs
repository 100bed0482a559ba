// Test harness: points the library at the vpncmd and route stand-ins (stubs/VpnCmdStub, stubs/RouteStub),
// with their state files in the test's own folder.
using System;
using System.IO;

namespace VPNManagementTool.Tests.Harness
{
    public static class Stubs
    {
        public static string VpnCmdDir { get { return Path.Combine(App.ProgramDir, "vpncmd"); } }
        public static string RouteDir { get { return Path.Combine(App.ProgramDir, "route"); } }

        public static void Prepare(string dir)
        {
        }

        public static void Cleanup()
        {
        }
    }
}
