// Stand-in for the VPN client's command-line tool (vpncmd), for local runs and tests.
// It connects to nothing. It keeps the VPN client's state (the virtual network adapter name, the
// CA certificates added, the connection settings and whether each one is connected) in a small
// text file, vpncmd-state.txt beside this exe, or at the path in the environment variable
// VPNCMD_STUB_STATE, and answers with the exit codes and /CSV output of the real tool.
// The virtual adapter is named by VPNCMD_STUB_NIC_NAME, else by <NicName> in the state file, else
// "VPN"; it carries the MAC address of an existing interface of this machine that has an IPv4
// address, so that the library finds an interface index for it.
// Usage: vpncmd /CSV /CLIENT localhost [/PASSWORD:x] (/cmd Command args... | /in:file)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;

namespace VpnCmdStub
{
    /// <summary>One VPN connection setting (account) of the stand-in client.</summary>
    public class Account
    {
        public string Name;
        public string Server;
        public string Hub;
        public string User;
        public string NicName;
        public string AuthType;
        public string Password;
        public string ProxyServer;
        public string ProxyUser;
        public string ProxyPassword;
        public bool ServerCertCheck;
        public bool Connected;
    }

    /// <summary>
    /// The stand-in client's state, kept in the state file as lines of "Key Value":
    /// "NicName name", "Ca text" per CA added, and "Account name" followed by that account's
    /// "Field value" lines (the fields of <see cref="Account"/>). In values, a line break is
    /// written as \n and a backslash as \\.
    /// </summary>
    public class State
    {
        public string NicName;
        public List<string> Cas = new List<string>();
        public List<Account> Accounts = new List<Account>();

        public static State Load(string path)
        {
            State state = new State();
            if (!File.Exists(path))
            {
                return state;
            }
            Account account = null;
            foreach (string line in File.ReadAllLines(path))
            {
                int space = line.IndexOf(' ');
                string key = space < 0 ? line : line.Substring(0, space);
                string value = space < 0 ? "" : line.Substring(space + 1).Replace("\\\\", "\0").Replace("\\n", "\n").Replace("\0", "\\");
                FieldInfo field = typeof(Account).GetField(key);
                if (key == "NicName" && account == null)
                {
                    state.NicName = value;
                }
                else if (key == "Ca")
                {
                    state.Cas.Add(value);
                }
                else if (key == "Account")
                {
                    account = new Account { Name = value };
                    state.Accounts.Add(account);
                }
                else if (account != null && field != null)
                {
                    field.SetValue(account, field.FieldType == typeof(bool) ? (object)(value == "true") : value);
                }
            }
            return state;
        }

        public void Save(string path)
        {
            List<string> lines = new List<string>();
            if (NicName != null)
            {
                lines.Add("NicName " + NicName);
            }
            lines.AddRange(Cas.Select(ca => "Ca " + Escape(ca)));
            foreach (Account a in Accounts)
            {
                lines.Add("Account " + Escape(a.Name));
                foreach (FieldInfo f in typeof(Account).GetFields().Where(f => f.Name != "Name" && f.GetValue(a) != null))
                {
                    lines.Add(f.Name + " " + (f.FieldType == typeof(bool) ? ((bool)f.GetValue(a) ? "true" : "false") : Escape((string)f.GetValue(a))));
                }
            }
            File.WriteAllLines(path, lines);
        }

        static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n");
        }
    }

    public static class Program
    {
        // Exit codes of the real tool that the library reads.
        const int ERR_NO_ERROR = 0;
        const int ERR_ACCOUNT_ALREADY_EXISTS = 34;
        const int ERR_ACCOUNT_ACTIVE = 35;
        const int ERR_ACCOUNT_NOT_FOUND = 36;
        const int ERR_ACCOUNT_INACTIVE = 37;
        // The stand-in's own code for a command line or command it does not understand.
        const int ERR_BAD_COMMAND = 2;

        public static int Main(string[] args)
        {
            string host = null;
            string inFile = null;
            string cmd = null;
            string[] cmdArgs = new string[0];
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a.Equals("/CLIENT", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                {
                    host = args[++i];
                }
                else if (a.StartsWith("/in:", StringComparison.OrdinalIgnoreCase))
                {
                    inFile = a.Substring(4).Trim('"');
                }
                else if (a.Equals("/cmd", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                {
                    cmd = args[i + 1];
                    cmdArgs = args.Skip(i + 2).ToArray();
                    break;
                }
                // /CSV and /PASSWORD:x are accepted; the stand-in has no client password.
            }
            if (host == null || (cmd == null && inFile == null))
            {
                Console.WriteLine("Usage: vpncmd /CSV /CLIENT localhost [/PASSWORD:x] (/cmd Command args... | /in:file)");
                return ERR_BAD_COMMAND;
            }

            Console.WriteLine("Connected to VPN Client \"{0}\".", host);
            Console.WriteLine();

            string statePath = Environment.GetEnvironmentVariable("VPNCMD_STUB_STATE");
            if (string.IsNullOrEmpty(statePath))
            {
                statePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vpncmd-state.txt");
            }
            State state = State.Load(statePath);

            int ret = ERR_NO_ERROR;
            if (cmd != null)
            {
                ret = Run(state, cmd, cmdArgs);
            }
            else
            {
                // One command per line; the tool returns the first error.
                foreach (string line in File.ReadAllLines(inFile))
                {
                    List<string> words = SplitLine(line);
                    if (words.Count == 0)
                    {
                        continue;
                    }
                    ret = Run(state, words[0], words.Skip(1).ToArray());
                    if (ret != ERR_NO_ERROR)
                    {
                        break;
                    }
                }
            }

            state.Save(statePath);
            return ret;
        }

        /// <summary>Runs one command on the state and prints its CSV table.</summary>
        static int Run(State state, string cmd, string[] cmdArgs)
        {
            // "/NAME:value" words are parameters, the first other word is the account name (or the
            // file of CertAdd, which may be an absolute path starting with '/').
            Func<string, bool> isParam = a => Regex.IsMatch(a, "^/[A-Za-z]+(:|$)");
            string name = cmdArgs.FirstOrDefault(a => !isParam(a));
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string a in cmdArgs.Where(isParam))
            {
                int colon = a.IndexOf(':');
                p[colon < 0 ? a.Substring(1) : a.Substring(1, colon - 1)] = colon < 0 ? "" : a.Substring(colon + 1);
            }
            Account account = state.Accounts.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

            switch (cmd.ToLowerInvariant())
            {
                case "niclist":
                    {
                        string nicName = Environment.GetEnvironmentVariable("VPNCMD_STUB_NIC_NAME");
                        if (string.IsNullOrEmpty(nicName))
                        {
                            nicName = string.IsNullOrEmpty(state.NicName) ? "VPN" : state.NicName;
                        }
                        Console.WriteLine("Virtual Network Adapter Name,Status,MAC Address,Version");
                        string mac = FindMacAddress();
                        if (mac != null)
                        {
                            Console.WriteLine(Csv(nicName, "Enabled", mac, "stand-in"));
                        }
                        return ERR_NO_ERROR;
                    }
                case "certadd":
                    {
                        if (name == null || !File.Exists(name))
                        {
                            return Error(ERR_BAD_COMMAND, "The certificate file cannot be read: " + name);
                        }
                        string ca = File.ReadAllText(name).Trim();
                        if (!state.Cas.Contains(ca))
                        {
                            state.Cas.Add(ca);
                        }
                        return ERR_NO_ERROR;
                    }
                case "accountcreate":
                    {
                        if (name == null || !p.ContainsKey("SERVER") || !p.ContainsKey("HUB") || !p.ContainsKey("USERNAME") || !p.ContainsKey("NICNAME"))
                        {
                            return Error(ERR_BAD_COMMAND, "AccountCreate needs a name, /SERVER, /HUB, /USERNAME and /NICNAME.");
                        }
                        if (account != null)
                        {
                            return Error(ERR_ACCOUNT_ALREADY_EXISTS, "A VPN Connection Setting with that name already exists.");
                        }
                        state.Accounts.Add(new Account { Name = name, Server = p["SERVER"], Hub = p["HUB"], User = p["USERNAME"], NicName = p["NICNAME"] });
                        return ERR_NO_ERROR;
                    }
            }

            // The other commands work on an existing account.
            if (name == null)
            {
                return Error(ERR_BAD_COMMAND, "Unknown command or missing account name: " + cmd);
            }
            if (account == null)
            {
                return Error(ERR_ACCOUNT_NOT_FOUND, "The specified VPN Connection Setting does not exist.");
            }
            switch (cmd.ToLowerInvariant())
            {
                case "accountpasswordset":
                    account.Password = p.ContainsKey("PASSWORD") ? p["PASSWORD"] : "";
                    account.AuthType = p.ContainsKey("TYPE") ? p["TYPE"] : "standard";
                    return ERR_NO_ERROR;
                case "accountproxyhttp":
                    if (!p.ContainsKey("SERVER"))
                    {
                        return Error(ERR_BAD_COMMAND, "AccountProxyHttp needs /SERVER.");
                    }
                    account.ProxyServer = p["SERVER"];
                    account.ProxyUser = p.ContainsKey("USERNAME") ? p["USERNAME"] : null;
                    account.ProxyPassword = p.ContainsKey("PASSWORD") ? p["PASSWORD"] : null;
                    return ERR_NO_ERROR;
                case "accountservercertenable":
                    account.ServerCertCheck = true;
                    return ERR_NO_ERROR;
                case "accountconnect":
                    if (account.Connected)
                    {
                        return Error(ERR_ACCOUNT_ACTIVE, "The specified VPN Connection Setting is currently connected.");
                    }
                    account.Connected = true;
                    return ERR_NO_ERROR;
                case "accountstatusget":
                    if (!account.Connected)
                    {
                        return Error(ERR_ACCOUNT_INACTIVE, "The specified VPN Connection Setting is not connected.");
                    }
                    Console.WriteLine("Item,Value");
                    Console.WriteLine(Csv("VPN Connection Setting Name", account.Name));
                    Console.WriteLine(Csv("Session Status", "Connection Completed (Session Established)"));
                    Console.WriteLine(Csv("Server Name", account.Server));
                    Console.WriteLine(Csv("Virtual Hub Name", account.Hub));
                    Console.WriteLine(Csv("User Name", account.User));
                    return ERR_NO_ERROR;
                case "accountdisconnect":
                    if (!account.Connected)
                    {
                        return Error(ERR_ACCOUNT_INACTIVE, "The specified VPN Connection Setting is not connected.");
                    }
                    account.Connected = false;
                    return ERR_NO_ERROR;
                case "accountdelete":
                    if (account.Connected)
                    {
                        return Error(ERR_ACCOUNT_ACTIVE, "The specified VPN Connection Setting is currently connected.");
                    }
                    state.Accounts.Remove(account);
                    return ERR_NO_ERROR;
                default:
                    return Error(ERR_BAD_COMMAND, "Unknown command: " + cmd);
            }
        }

        static int Error(int code, string message)
        {
            Console.WriteLine("Error occurred. (Error code: {0})", code);
            Console.WriteLine(message);
            return code;
        }

        /// <summary>MAC address (5E-12-34-56-78-9A) of the first non-loopback interface with an IPv4 address.</summary>
        static string FindMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || mac.Length != 6
                    || !nic.Supports(NetworkInterfaceComponent.IPv4)
                    || !nic.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    continue;
                }
                return string.Join("-", mac.Select(b => b.ToString("X2")));
            }
            return null;
        }

        static string Csv(params string[] fields)
        {
            return string.Join(",", fields.Select(f => f == null ? "" : (f.IndexOfAny(new[] { ',', '"' }) >= 0 ? "\"" + f.Replace("\"", "\"\"") + "\"" : f)));
        }

        /// <summary>Splits a line of a /in: command file into words; double quotes group words.</summary>
        static List<string> SplitLine(string line)
        {
            List<string> words = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                    {
                        words.Add(sb.ToString());
                    }
                    sb.Clear();
                    any = false;
                }
                else
                {
                    sb.Append(c);
                    any = true;
                }
            }
            if (any)
            {
                words.Add(sb.ToString());
            }
            return words;
        }
    }
}
