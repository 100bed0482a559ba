// Stand-in for Windows route.exe, for local runs and tests.
// It changes no real route. It keeps an IPv4 routing table in a text file, route-table.txt beside
// this exe, or at the path in the environment variable ROUTE_STUB_TABLE, one route per line:
// "destination mask gateway interface".
// Like route.exe, a route that cannot be added or deleted is reported on stderr with exit code 0;
// a command line it does not understand prints the usage and exits with 1.
// Usage: route add dest MASK mask gateway [METRIC n] IF n | route delete dest [MASK mask] [IF n] | route print
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace RouteStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string tablePath = Environment.GetEnvironmentVariable("ROUTE_STUB_TABLE");
            if (string.IsNullOrEmpty(tablePath))
            {
                tablePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "route-table.txt");
            }
            List<string[]> table = File.Exists(tablePath)
                ? File.ReadAllLines(tablePath).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(f => f.Length == 4).ToList()
                : new List<string[]>();

            string command = args.Length > 0 ? args[0].ToLowerInvariant() : "";
            if (command == "print")
            {
                Console.WriteLine("Network Destination        Netmask          Gateway       Interface");
                foreach (string[] r in table)
                {
                    Console.WriteLine("{0,-18} {1,-16} {2,-16} {3}", r[0], r[1], r[2], r[3]);
                }
                return 0;
            }

            // dest, then MASK mask / METRIC n / IF n pairs and the gateway.
            string dest = args.Length > 1 ? args[1] : null, mask = null, gateway = null, ifIndex = null;
            for (int i = 2; i < args.Length; i++)
            {
                string word = args[i].ToUpperInvariant();
                if ((word == "MASK" || word == "IF" || word == "METRIC") && i + 1 < args.Length)
                {
                    string value = args[++i];
                    if (word == "MASK") mask = value;
                    if (word == "IF") ifIndex = value;
                }
                else if (gateway == null)
                {
                    gateway = args[i];
                }
                else
                {
                    return Usage();
                }
            }
            IPAddress destIp, maskIp, gatewayIp;
            int ifNumber = 0;
            if (dest == null || !IPAddress.TryParse(dest, out destIp)
                || (mask != null && !IPAddress.TryParse(mask, out maskIp))
                || (gateway != null && !IPAddress.TryParse(gateway, out gatewayIp))
                || (ifIndex != null && !int.TryParse(ifIndex, out ifNumber)))
            {
                return Usage();
            }

            if (command == "add")
            {
                if (mask == null || gateway == null)
                {
                    return Usage();
                }
                if ((ToUInt(dest) & ToUInt(mask)) != ToUInt(dest))
                {
                    Console.Error.WriteLine("The route addition failed: The specified mask parameter is invalid. (Destination & Mask) != Destination.");
                    return 0;
                }
                if (ifIndex != null && !InterfaceExists(ifNumber))
                {
                    Console.Error.WriteLine("The route addition failed: Either the interface index is wrong or the gateway does not lie on the same network as the interface.");
                    return 0;
                }
                if (table.Any(r => r[0] == dest && r[1] == mask))
                {
                    Console.Error.WriteLine("The route addition failed: The object already exists.");
                    return 0;
                }
                table.Add(new[] { dest, mask, gateway, ifIndex ?? "0" });
                Console.WriteLine(" OK!");
            }
            else if (command == "delete")
            {
                int removed = table.RemoveAll(r => r[0] == dest && (mask == null || r[1] == mask) && (ifIndex == null || r[3] == ifIndex));
                if (removed == 0)
                {
                    Console.Error.WriteLine("The route deletion failed: Element not found.");
                    return 0;
                }
                Console.WriteLine(" OK!");
            }
            else
            {
                return Usage();
            }
            File.WriteAllLines(tablePath, table.Select(r => string.Join(" ", r)));
            return 0;
        }

        static int Usage()
        {
            Console.WriteLine("Usage: route add dest MASK mask gateway [METRIC n] IF n | route delete dest [MASK mask] [IF n] | route print");
            return 1;
        }

        static uint ToUInt(string ip)
        {
            byte[] b = IPAddress.Parse(ip).GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        /// <summary>Whether this machine has an interface with that IPv4 index.</summary>
        static bool InterfaceExists(int index)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.Supports(NetworkInterfaceComponent.IPv4))
                {
                    IPv4InterfaceProperties prop = nic.GetIPProperties().GetIPv4Properties();
                    if (prop != null && prop.Index == index)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
