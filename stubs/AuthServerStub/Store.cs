// Stand-in for the authentication server, for local runs and tests only: its in-memory state and
// the seed file reader. The seed uses the element names of the library's DataModel classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using VPNManagementToolLib.DataModel.Auth;

namespace AuthServerStub
{
    /// <summary>Everything the stand-in knows: VPN areas, system parameters and the domains.</summary>
    internal sealed class Store
    {
        public readonly List<clsVpnArea> Areas = new List<clsVpnArea>();
        public readonly List<clsSystemParamsInfo> Params = new List<clsSystemParamsInfo>();
        public readonly List<DomainState> Domains = new List<DomainState>();

        /// <summary>VPN server handed to new access points: the first access point of the seed.</summary>
        public clsVpnServerInfo ServerTemplate = new clsVpnServerInfo { HostName = "localhost", PortNo = "443", CA = "" };

        public DomainState FindDomain(string name)
        {
            return Domains.FirstOrDefault(d => d.Info.DomainName == name);
        }

        public clsVpnArea FindArea(string no)
        {
            return Areas.FirstOrDefault(a => a.VpnAreaNo == no);
        }

        public clsVpnArea DefaultArea()
        {
            return Areas.FirstOrDefault(a => a.IsDefault == "1") ?? Areas.FirstOrDefault();
        }

        public static Store Load(string seedPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(seedPath);
            Store store = new Store();
            foreach (XmlNode n in doc.SelectNodes("/AuthServerSeed/VpnAreaList/VpnArea"))
            {
                store.Areas.Add(Xml.Read<clsVpnArea>(n));
            }
            foreach (XmlNode n in doc.SelectNodes("/AuthServerSeed/ParamList/Param"))
            {
                store.Params.Add(Xml.Read<clsSystemParamsInfo>(n));
            }
            bool templateSet = false;
            foreach (XmlNode dn in doc.SelectNodes("/AuthServerSeed/Domain"))
            {
                DomainState d = new DomainState { Info = Xml.Read<clsDomainInfo>(dn.SelectSingleNode("DomainInfo")) };
                foreach (XmlNode n in dn.SelectNodes("UserInfoList/UserInfo"))
                {
                    d.Users.Add(Xml.Read<clsUserInfo>(n));
                }
                foreach (XmlNode n in dn.SelectNodes("SubDomainInfoList/SubDomainInfo"))
                {
                    clsSubDomainInfo s = Xml.Read<clsSubDomainInfo>(n);
                    d.SubDomains.Add(s);
                    if (!templateSet && s.VpnServerInfo != null)
                    {
                        store.ServerTemplate = Xml.Copy(s.VpnServerInfo);
                        templateSet = true;
                    }
                }
                foreach (XmlNode n in dn.SelectNodes("VpnTermInfoList/VpnTermInfo"))
                {
                    d.Terms.Add(Xml.Read<clsVpnTermInfo>(n));
                }
                foreach (XmlNode n in dn.SelectNodes("GroupInfoList/GroupInfo"))
                {
                    d.Groups.Add(Xml.Read<clsGroupInfo>(n));
                }
                foreach (XmlNode n in dn.SelectNodes("DomainConfigInfoList/DomainConfigInfo"))
                {
                    d.Config.Add(Xml.Read<clsDomainConfigInfo>(n));
                }
                foreach (XmlNode n in dn.SelectNodes("AccessCfgList/AccessCfg"))
                {
                    AccessCfg a = new AccessCfg { UserId = Text(n, "UserId"), VpnTermAccessCfg = Text(n, "VpnTermAccessCfg") ?? "0" };
                    foreach (XmlNode s in n.SelectNodes("SubDomainInfoList/SubDomainInfo"))
                    {
                        a.Items.Add(Xml.Read<clsAccessSubDomainInfo>(s));
                    }
                    d.Access.Add(a);
                }
                foreach (XmlNode n in dn.SelectNodes("VpnSessionList/VpnSession"))
                {
                    d.VpnSessions.Add(new VpnSession
                    {
                        UserId = Text(n, "UserId"),
                        ActiveId = Text(n, "ActiveId"),
                        SubDomainId = Text(n, "SubDomainId"),
                        Start = ParseTime(Text(n, "StartTime")) ?? DateTime.UtcNow,
                        End = ParseTime(Text(n, "EndTime")),
                        IpAddress = Text(n, "IpAddress"),
                        GlobalIpAddress = Text(n, "GlobalIpAddress"),
                        SendBytes = Text(n, "SendBytes") ?? "0",
                        RecvBytes = Text(n, "RecvBytes") ?? "0",
                    });
                }
                store.Domains.Add(d);
            }
            return store;
        }

        private static string Text(XmlNode node, string child)
        {
            XmlNode c = node.SelectSingleNode(child);
            return c == null ? null : c.InnerText;
        }

        /// <summary>Parses the API's UTC "yyyyMMddHHmmss"; null when absent or malformed.</summary>
        public static DateTime? ParseTime(string text)
        {
            DateTime t;
            if (!string.IsNullOrEmpty(text) && DateTime.TryParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t))
            {
                return t;
            }
            return null;
        }

        public static string Stamp(DateTime utc)
        {
            return utc.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>One domain with its users, access points, terminals, groups, settings and log.</summary>
    internal sealed class DomainState
    {
        public clsDomainInfo Info;

        // A domain made by domain/regist stays provisional until domain/regist_complete.
        public bool Provisional;
        public string Token;
        public DateTime TokenExpiresUtc;
        public string PendingAdminId;
        public string PendingAdminPasswd;

        public readonly List<clsUserInfo> Users = new List<clsUserInfo>();
        public readonly List<clsSubDomainInfo> SubDomains = new List<clsSubDomainInfo>();
        // Per access point and user: "subDomainId\nuserId".
        public readonly Dictionary<string, clsUserTermInfo> UserTerms = new Dictionary<string, clsUserTermInfo>();
        // RegistType "0": ActiveId reserved by vpnterm/regist, not yet a registered terminal.
        public readonly List<clsVpnTermInfo> Terms = new List<clsVpnTermInfo>();
        public readonly List<clsGroupInfo> Groups = new List<clsGroupInfo>();
        public readonly List<AccessCfg> Access = new List<AccessCfg>();
        public readonly List<clsDomainConfigInfo> Config = new List<clsDomainConfigInfo>();
        public readonly List<VpnSession> VpnSessions = new List<VpnSession>();
        public readonly List<LogRow> Log = new List<LogRow>();

        public clsUserInfo FindUser(string userId)
        {
            return Users.FirstOrDefault(u => u.UserId == userId);
        }

        public clsSubDomainInfo FindSubDomain(string id)
        {
            return SubDomains.FirstOrDefault(s => s.SubDomainId == id);
        }

        public IEnumerable<clsVpnTermInfo> Registered()
        {
            return Terms.Where(t => t.RegistTypeString != "0");
        }

        public clsVpnTermInfo FindTerm(string activeId)
        {
            return Terms.FirstOrDefault(t => t.ActiveId == activeId);
        }

        public clsGroupInfo FindGroup(string groupNo)
        {
            return Groups.FirstOrDefault(g => g.GroupNo == groupNo);
        }

        public static string SubDomainOf(clsVpnTermInfo t)
        {
            return t.SubDomainInfo == null ? null : t.SubDomainInfo.SubDomainId;
        }

        public AccessCfg FindAccess(string userId)
        {
            return Access.FirstOrDefault(a => a.UserId == userId);
        }

        public bool UserOnline(string userId)
        {
            return VpnSessions.Any(s => s.End == null && s.UserId == userId);
        }

        public VpnSession TermSession(string activeId)
        {
            return VpnSessions.LastOrDefault(s => s.End == null && s.ActiveId == activeId);
        }

        /// <summary>Groups below the given one, at any depth.</summary>
        public List<clsGroupInfo> Descendants(string groupNo)
        {
            List<clsGroupInfo> found = new List<clsGroupInfo>();
            Queue<string> next = new Queue<string>();
            next.Enqueue(groupNo);
            while (next.Count > 0)
            {
                string parent = next.Dequeue();
                foreach (clsGroupInfo g in Groups.Where(g => g.ParentGroupNo == parent && !string.IsNullOrEmpty(parent)))
                {
                    found.Add(g);
                    next.Enqueue(g.GroupNo);
                }
            }
            return found;
        }

        public int LimitOf(Func<clsLicenseInfo, string> field)
        {
            int limit;
            return Info.LicenseInfo != null && int.TryParse(field(Info.LicenseInfo), out limit) ? limit : 0;
        }
    }

    /// <summary>A user's access restriction: on/off plus allowed groups and terminals per access point.</summary>
    internal sealed class AccessCfg
    {
        public string UserId;
        public string VpnTermAccessCfg = "0";
        public readonly List<clsAccessSubDomainInfo> Items = new List<clsAccessSubDomainInfo>();
    }

    /// <summary>A VPN connection of a user or a terminal (open while End is null).</summary>
    internal sealed class VpnSession
    {
        public string UserId;
        public string ActiveId;
        public string SubDomainId;
        public DateTime Start;
        public DateTime? End;
        public string IpAddress;
        public string GlobalIpAddress;
        public string SendBytes;
        public string RecvBytes;
    }

    /// <summary>An operations-log row in the positional layout log/get answers.</summary>
    internal sealed class LogRow
    {
        public DateTime Time;
        public string Ope;
        public string UserId;   // operator (admin rows) or connecting user (user VPN rows)
        public string ActiveId; // terminal VPN rows
        public List<string> L;
    }
}
