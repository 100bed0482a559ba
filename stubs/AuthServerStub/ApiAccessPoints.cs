// Stand-in for the authentication server, for local runs and tests only: subdomain (access point),
// vpnterm and group endpoints. Every answer is computed from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VPNManagementToolLib.DataModel.Auth;

namespace AuthServerStub
{
    public sealed partial class AuthServer
    {
        private void RegisterAccessPointRoutes()
        {
            On<GetSubDomainRequest, GetSubDomainResponse>("subdomain/get", true, GetSubDomain);
            On<RegistSubDomainRequest, RegistSubDomanResponse>("subdomain/regist", true, RegistSubDomain);
            On<SetSubDomainRequest, SetSubDomainResponse>("subdomain/set", true, SetSubDomain);
            On<DeleteSubDomainRequest, DeleteSubDomainResponse>("subdomain/delete", true, DeleteSubDomain);
            On<GetVPNTermRequest, GetVPNTermResponse>("vpnterm/get", true, GetVpnTerm);
            On<GetVPNtermCountRequest, GetVPNtermCountResponse>("vpnterm/get_count", true, GetVpnTermCount);
            On<RegistVpntermRequest, RegistVpntermResponse>("vpnterm/regist", true, RegistVpnTermStart);
            On<RegistVpntermRequest, RegistVpntermResponse>("vpnterm/regist_complete", true, RegistVpnTermComplete);
            On<SetVPNtermRequest, SetVPNtermResponse>("vpnterm/set", true, SetVpnTerm);
            On<DeleteVPNtermRequest, DeleteVPNtermResponse>("vpnterm/delete", true, DeleteVpnTerm);
            On<GetVPNTermStateRequest, GetVPNTermStateResponse>("vpnterm/get_state", true, GetVpnTermState);
            On<GetVPNtermConnectParamsRequest, GetVPNtermConnectParamsResponse>("vpnterm/get_connect_params", true, GetConnectParams);
            On<GetGroupRequest, GetGroupResponse>("group/get", true, GetGroup);
            On<RegistGroupRequest, RegistGroupResponse>("group/regist", true, RegistGroup);
            On<SetGroupRequest, SetGroupResponse>("group/set", true, SetGroup);
            On<DeleteGroupRequest, DeleteGroupResponse>("group/delete", true, DeleteGroup);
            On<AllocGroupRequest, AllocGroupResponse>("group/alloc", true, AllocGroup);
        }

        private static clsSubDomainInfo KnownSubDomain(Session s, string id)
        {
            clsSubDomainInfo sub = s.Domain.FindSubDomain(id);
            if (sub == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            return sub;
        }

        private static string NextNumber(IEnumerable<string> ids, string prefix, int width)
        {
            int max = ids.Where(i => i != null && i.StartsWith(prefix, StringComparison.Ordinal))
                .Select(i => { int n; return int.TryParse(i.Substring(prefix.Length), out n) ? n : 0; })
                .DefaultIfEmpty(0).Max();
            return prefix + (max + 1).ToString(width > 0 ? new string('0', width) : "0");
        }

        // ---- access points -------------------------------------------------------------------

        private clsSubDomainInfo SubDomainView(Session s, clsSubDomainInfo sub, bool userContents)
        {
            clsSubDomainInfo v = Xml.Copy(sub);
            v.VpnArea = AreaView(sub.VpnArea == null ? null : sub.VpnArea.VpnAreaNo);
            v.UserTermInfo = null;
            if (userContents)
            {
                string key = sub.SubDomainId + "\n" + s.UserId;
                clsUserTermInfo term;
                if (!s.Domain.UserTerms.TryGetValue(key, out term))
                {
                    term = new clsUserTermInfo { UserId = s.UserId, IpAddressTypeString = "0", IpAddress = "", SubnetMask = sub.SubnetMask, VirtHubState = "0" };
                    s.Domain.UserTerms[key] = term;
                }
                v.UserTermInfo = Xml.Copy(term);
            }
            return v;
        }

        private GetSubDomainResponse GetSubDomain(GetSubDomainRequest q, Session s)
        {
            IEnumerable<clsSubDomainInfo> subs;
            if (q.QueryType == "1")
            {
                subs = (q.SubDomainInfoList ?? new List<clsSubDomainInfo>()).Select(w => s.Domain.FindSubDomain(w.SubDomainId)).Where(x => x != null);
            }
            else
            {
                subs = s.Domain.SubDomains.OrderBy(x => Number(x.DispOrder)).ThenBy(x => Number(x.SubDomainId));
            }
            bool userContents = q.ResponseContentsType == "1";
            return new GetSubDomainResponse { SubDomainInfoList = subs.Select(x => SubDomainView(s, x, userContents)).ToList() };
        }

        private RegistSubDomanResponse RegistSubDomain(RegistSubDomainRequest q, Session s)
        {
            NeedAdmin(s);
            clsSubDomainInfo n = q.SubDomainInfo;
            Required(n.SubDomainName);
            if (s.Domain.SubDomains.Any(x => x.SubDomainName == n.SubDomainName))
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            if (s.Domain.SubDomains.Count >= s.Domain.LimitOf(l => l.SubDomainLimit))
            {
                throw new Refusal(Codes.LicenceLimit);
            }
            string areaNo = n.VpnArea != null && store.FindArea(n.VpnArea.VpnAreaNo) != null ? n.VpnArea.VpnAreaNo : store.DefaultArea().VpnAreaNo;
            string id = NextNumber(s.Domain.SubDomains.Select(x => x.SubDomainId), "", 0);
            clsSubDomainInfo sub = Xml.Copy(n);
            sub.SubDomainId = id;
            sub.SubDomainTypeString = string.IsNullOrEmpty(n.SubDomainTypeString) ? "1" : n.SubDomainTypeString;
            sub.RegistTypeString = q.RegistType.ToString();
            sub.DispOrder = string.IsNullOrEmpty(n.DispOrder) ? id : n.DispOrder;
            sub.UserTermInfo = null;
            sub.VpnServerInfo = new clsVpnServerInfo
            {
                HostName = store.ServerTemplate.HostName,
                PortNo = store.ServerTemplate.PortNo,
                HubName = s.Domain.Info.DomainName.ToUpperInvariant() + "-" + id,
                CA = store.ServerTemplate.CA,
            };
            sub.VpnArea = new clsVpnArea { VpnAreaNo = areaNo };
            s.Domain.SubDomains.Add(sub);
            AddLog(s, "AREG", sub.SubDomainName);
            return new RegistSubDomanResponse { SubDomainInfo = SubDomainView(s, sub, false) };
        }

        private SetSubDomainResponse SetSubDomain(SetSubDomainRequest q, Session s)
        {
            NeedAdmin(s);
            clsSubDomainInfo n = q.SubDomainInfo;
            clsSubDomainInfo sub = KnownSubDomain(s, n.SubDomainId);
            if (n.SubDomainName != null && s.Domain.SubDomains.Any(x => x != sub && x.SubDomainName == n.SubDomainName))
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            if (n.VpnArea != null && !string.IsNullOrEmpty(n.VpnArea.VpnAreaNo) && store.FindArea(n.VpnArea.VpnAreaNo) == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            sub.SubDomainName = string.IsNullOrEmpty(n.SubDomainName) ? sub.SubDomainName : n.SubDomainName;
            sub.VirtHubIpAddress = n.VirtHubIpAddress ?? sub.VirtHubIpAddress;
            sub.SubnetMask = n.SubnetMask ?? sub.SubnetMask;
            sub.DhcpCount = n.DhcpCount ?? sub.DhcpCount;
            sub.DhcpStartIpAddress = n.DhcpStartIpAddress ?? sub.DhcpStartIpAddress;
            sub.DispOrder = n.DispOrder ?? sub.DispOrder;
            if (n.VpnArea != null && !string.IsNullOrEmpty(n.VpnArea.VpnAreaNo))
            {
                sub.VpnArea = new clsVpnArea { VpnAreaNo = n.VpnArea.VpnAreaNo };
            }
            return new SetSubDomainResponse();
        }

        private DeleteSubDomainResponse DeleteSubDomain(DeleteSubDomainRequest q, Session s)
        {
            NeedAdmin(s);
            clsSubDomainInfo sub = KnownSubDomain(s, q.SubDomainInfo.SubDomainId);
            string id = sub.SubDomainId;
            bool used = s.Domain.Registered().Any(t => DomainState.SubDomainOf(t) == id) || s.Domain.Groups.Any(g => g.SubDomainId == id);
            if (used && q.ForceDelete != "1")
            {
                throw new Refusal(Codes.InUse);
            }
            s.Domain.SubDomains.Remove(sub);
            List<string> gone = s.Domain.Terms.Where(t => DomainState.SubDomainOf(t) == id).Select(t => t.ActiveId).ToList();
            s.Domain.Terms.RemoveAll(t => DomainState.SubDomainOf(t) == id);
            s.Domain.Groups.RemoveAll(g => g.SubDomainId == id);
            foreach (AccessCfg a in s.Domain.Access)
            {
                a.Items.RemoveAll(i => i.SubDomainId == id);
            }
            foreach (string key in s.Domain.UserTerms.Keys.Where(k => k.StartsWith(id + "\n", StringComparison.Ordinal)).ToList())
            {
                s.Domain.UserTerms.Remove(key);
            }
            s.Domain.VpnSessions.RemoveAll(v => v.End == null && (v.SubDomainId == id || gone.Contains(v.ActiveId)));
            AddLog(s, "ADEL", sub.SubDomainName);
            return new DeleteSubDomainResponse();
        }

        // ---- VPN terminals -------------------------------------------------------------------

        private static clsVpnTermInfo TermView(Session s, clsVpnTermInfo t)
        {
            clsVpnTermInfo v = Xml.Copy(t);
            if (!IsAdmin(Me(s)))
            {
                v.NodePasswd = null;
            }
            return v;
        }

        private GetVPNTermResponse GetVpnTerm(GetVPNTermRequest q, Session s)
        {
            IEnumerable<clsVpnTermInfo> terms = s.Domain.Registered();
            if (q.QueryType == "1")
            {
                string id = q.SubDomainInfo == null ? null : q.SubDomainInfo.SubDomainId;
                terms = terms.Where(t => DomainState.SubDomainOf(t) == id);
            }
            else if (q.QueryType == "2")
            {
                List<string> ids = (q.VpnTermInfoList ?? new List<clsVpnTermInfo>()).Select(t => t.ActiveId).ToList();
                terms = terms.Where(t => ids.Contains(t.ActiveId));
            }
            terms = terms.OrderBy(t => Number(DomainState.SubDomainOf(t))).ThenBy(t => Number(t.DispOrder)).ThenBy(t => t.ActiveId, StringComparer.Ordinal);
            return new GetVPNTermResponse { VpnTermInfoList = terms.Select(t => TermView(s, t)).ToList() };
        }

        private GetVPNtermCountResponse GetVpnTermCount(GetVPNtermCountRequest q, Session s)
        {
            int registered = s.Domain.Registered().Count();
            int available = Math.Max(0, s.Domain.LimitOf(l => l.VpnTermLimit) - registered);
            return new GetVPNtermCountResponse { VpnTermCountInfo = new clsVpnTermCountInfo { RegisteredCount = registered.ToString(), AvailableCount = available.ToString() } };
        }

        private static void NeedTermLicence(Session s, int adding)
        {
            if (s.Domain.Registered().Count() + adding > s.Domain.LimitOf(l => l.VpnTermLimit))
            {
                throw new Refusal(Codes.LicenceLimit);
            }
        }

        private static string NewSecret()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>vpnterm/regist: reserves RegistCount ActiveIds in the access point.</summary>
        private RegistVpntermResponse RegistVpnTermStart(RegistVpntermRequest q, Session s)
        {
            NeedAdmin(s);
            clsSubDomainInfo sub = KnownSubDomain(s, q.SubDomainInfo == null ? null : q.SubDomainInfo.SubDomainId);
            int count;
            if (!int.TryParse(q.RegistCount, out count) || count < 1)
            {
                throw new Refusal(Codes.BadRequest);
            }
            NeedTermLicence(s, count);
            List<clsVpnTermInfo> reserved = new List<clsVpnTermInfo>();
            for (int i = 0; i < count; i++)
            {
                string activeId = NextNumber(s.Domain.Terms.Select(x => x.ActiveId), "A", 7);
                clsVpnTermInfo t = new clsVpnTermInfo
                {
                    ActiveId = activeId,
                    NodeId = "NODE-" + activeId,
                    NodePasswd = NewSecret(),
                    RegistTypeString = "0",
                    SubDomainInfo = new clsSubDomainInfo { SubDomainId = sub.SubDomainId },
                };
                s.Domain.Terms.Add(t);
                reserved.Add(Xml.Copy(t));
            }
            return new RegistVpntermResponse { VpnTermInfoList = reserved };
        }

        /// <summary>vpnterm/regist_complete: RegistType 1 confirms reserved ids, 2 registers directly, 9 modifies.</summary>
        private RegistVpntermResponse RegistVpnTermComplete(RegistVpntermRequest q, Session s)
        {
            NeedAdmin(s);
            if (q.RegistType != 1 && q.RegistType != 2 && q.RegistType != 9)
            {
                throw new Refusal(Codes.BadRequest);
            }
            string subId = q.SubDomainInfo == null ? null : q.SubDomainInfo.SubDomainId;
            List<clsVpnTermInfo> done = new List<clsVpnTermInfo>();
            foreach (clsVpnTermInfo n in q.VpnTermInfoList ?? new List<clsVpnTermInfo>())
            {
                clsVpnTermInfo t;
                if (q.RegistType == 9)
                {
                    t = ModifyTerm(s, n);
                }
                else
                {
                    string target = string.IsNullOrEmpty(subId) ? DomainState.SubDomainOf(n) : subId;
                    clsSubDomainInfo sub = KnownSubDomain(s, target);
                    t = s.Domain.FindTerm(n.ActiveId);
                    if (q.RegistType == 1 && (t == null || t.RegistTypeString != "0" || DomainState.SubDomainOf(t) != sub.SubDomainId))
                    {
                        throw new Refusal(Codes.NotFound);
                    }
                    if (q.RegistType == 2 && t != null)
                    {
                        throw new Refusal(Codes.AlreadyExists);
                    }
                    NeedTermLicence(s, 1);
                    if (t == null)
                    {
                        string activeId = string.IsNullOrEmpty(n.ActiveId) ? NextNumber(s.Domain.Terms.Select(x => x.ActiveId), "A", 7) : n.ActiveId;
                        t = new clsVpnTermInfo { ActiveId = activeId, NodeId = "NODE-" + activeId, NodePasswd = NewSecret(), SubDomainInfo = new clsSubDomainInfo { SubDomainId = sub.SubDomainId } };
                        s.Domain.Terms.Add(t);
                    }
                    t.RegistTypeString = q.RegistType.ToString();
                    try
                    {
                        ApplyTerm(s, t, n);
                    }
                    catch (Refusal)
                    {
                        t.RegistTypeString = q.RegistType == 1 ? "0" : t.RegistTypeString;
                        if (q.RegistType == 2)
                        {
                            s.Domain.Terms.Remove(t);
                        }
                        throw;
                    }
                    if (string.IsNullOrEmpty(t.DispOrder))
                    {
                        t.DispOrder = (s.Domain.Registered().Count(x => DomainState.SubDomainOf(x) == sub.SubDomainId)).ToString();
                    }
                    AddLog(s, "TREG", sub.SubDomainName, "", t.TermName);
                }
                done.Add(TermView(s, t));
            }
            return new RegistVpntermResponse { VpnTermInfoList = done };
        }

        private static clsVpnTermInfo ModifyTerm(Session s, clsVpnTermInfo n)
        {
            clsVpnTermInfo t = s.Domain.FindTerm(n.ActiveId);
            if (t == null || t.RegistTypeString == "0")
            {
                throw new Refusal(Codes.NotFound);
            }
            ApplyTerm(s, t, n);
            return t;
        }

        /// <summary>Copies the given fields (null keeps, "" clears); the name is unique in the access point.</summary>
        private static void ApplyTerm(Session s, clsVpnTermInfo t, clsVpnTermInfo n)
        {
            string sub = DomainState.SubDomainOf(t);
            if (n.TermName != null && s.Domain.Registered().Any(x => x != t && DomainState.SubDomainOf(x) == sub && x.TermName == n.TermName))
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            if (!string.IsNullOrEmpty(n.GroupNo))
            {
                clsGroupInfo g = s.Domain.FindGroup(n.GroupNo);
                if (g == null || g.SubDomainId != sub)
                {
                    throw new Refusal(Codes.NotFound);
                }
            }
            t.TermName = n.TermName ?? t.TermName;
            t.IpAddressTypeString = n.IpAddressTypeString ?? t.IpAddressTypeString;
            t.IpAddress = n.IpAddress ?? t.IpAddress;
            t.SubnetMask = n.SubnetMask ?? t.SubnetMask;
            t.NodeId = string.IsNullOrEmpty(n.NodeId) ? t.NodeId : n.NodeId;
            t.NodePasswd = string.IsNullOrEmpty(n.NodePasswd) ? t.NodePasswd : n.NodePasswd;
            t.LanAddress = n.LanAddress ?? t.LanAddress;
            t.LanSubnetMask = n.LanSubnetMask ?? t.LanSubnetMask;
            t.LanAddress2 = n.LanAddress2 ?? t.LanAddress2;
            t.LanSubnetMask2 = n.LanSubnetMask2 ?? t.LanSubnetMask2;
            t.BroadcastAddress = n.BroadcastAddress ?? t.BroadcastAddress;
            t.MAC = n.MAC ?? t.MAC;
            t.DispOrder = n.DispOrder ?? t.DispOrder;
            t.GroupNo = n.GroupNo == null ? t.GroupNo : (n.GroupNo == "" ? null : n.GroupNo);
        }

        private SetVPNtermResponse SetVpnTerm(SetVPNtermRequest q, Session s)
        {
            NeedAdmin(s);
            foreach (clsVpnTermInfo n in q.VpnTermInfoList ?? new List<clsVpnTermInfo>())
            {
                ModifyTerm(s, n);
            }
            return new SetVPNtermResponse();
        }

        private DeleteVPNtermResponse DeleteVpnTerm(DeleteVPNtermRequest q, Session s)
        {
            NeedAdmin(s);
            List<clsVpnTermInfo> targets = new List<clsVpnTermInfo>();
            foreach (clsVpnTermInfo n in q.VpnTermInfoList ?? new List<clsVpnTermInfo>())
            {
                clsVpnTermInfo t = s.Domain.FindTerm(n.ActiveId);
                if (t == null)
                {
                    throw new Refusal(Codes.NotFound);
                }
                if (q.ForceDelete != "1" && s.Domain.TermSession(t.ActiveId) != null)
                {
                    throw new Refusal(Codes.InUse);
                }
                targets.Add(t);
            }
            foreach (clsVpnTermInfo t in targets)
            {
                s.Domain.Terms.Remove(t);
                foreach (AccessCfg a in s.Domain.Access)
                {
                    foreach (clsAccessSubDomainInfo i in a.Items)
                    {
                        i.VpnTermInfoList.RemoveAll(x => x.ActiveId == t.ActiveId);
                    }
                }
                s.Domain.VpnSessions.RemoveAll(v => v.End == null && v.ActiveId == t.ActiveId);
                if (t.RegistTypeString != "0")
                {
                    clsSubDomainInfo sub = s.Domain.FindSubDomain(DomainState.SubDomainOf(t));
                    AddLog(s, "TDEL", sub == null ? "" : sub.SubDomainName, "", t.TermName);
                }
            }
            return new DeleteVPNtermResponse();
        }

        private GetVPNTermStateResponse GetVpnTermState(GetVPNTermStateRequest q, Session s)
        {
            List<string> ids = (q.VpnTermInfoList ?? new List<clsVpnTermInfo>()).Select(t => t.ActiveId).ToList();
            IEnumerable<clsVpnTermInfo> terms = ids.Count == 0
                ? s.Domain.Registered()
                : ids.Select(id => s.Domain.FindTerm(id)).Where(t => t != null && t.RegistTypeString != "0");
            List<clsVpnTermStateInfo> states = new List<clsVpnTermStateInfo>();
            foreach (clsVpnTermInfo t in terms)
            {
                VpnSession v = s.Domain.TermSession(t.ActiveId);
                clsVpnTermStateInfo st = new clsVpnTermStateInfo { ActiveId = t.ActiveId, VpnStateString = v == null ? "0" : "1" };
                if (q.QueryType != "1")
                {
                    st.IpAddress = v != null && !string.IsNullOrEmpty(v.IpAddress) ? v.IpAddress : t.IpAddress;
                    st.SubnetMask = t.SubnetMask;
                    st.GlobalIpAddress = v == null ? "" : v.GlobalIpAddress ?? "";
                    st.SendBytes = v == null ? "0" : v.SendBytes ?? "0";
                    st.RecvBytes = v == null ? "0" : v.RecvBytes ?? "0";
                    st.SessionStartTime = v == null ? "" : Store.Stamp(v.Start);
                    st.LastAuthTime = v == null ? "" : Store.Stamp(v.Start);
                }
                states.Add(st);
            }
            return new GetVPNTermStateResponse { VpnTermInfoList = states };
        }

        /// <summary>Asked within a session for one terminal, named by its ActiveId or NodeId, with its NodePasswd.</summary>
        private GetVPNtermConnectParamsResponse GetConnectParams(GetVPNtermConnectParamsRequest q, Session s)
        {
            DomainState d = store.FindDomain(q.DomainInfo == null ? null : q.DomainInfo.DomainName);
            clsVpnTermInfo n = q.VpnTermInfo ?? new clsVpnTermInfo();
            clsVpnTermInfo t = d == null ? null : d.Registered().FirstOrDefault(x =>
                (!string.IsNullOrEmpty(n.ActiveId) && x.ActiveId == n.ActiveId) || (string.IsNullOrEmpty(n.ActiveId) && !string.IsNullOrEmpty(n.NodeId) && x.NodeId == n.NodeId));
            if (t == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (n.NodePasswd != t.NodePasswd)
            {
                throw new Refusal(Codes.LoginFailed);
            }
            clsSubDomainInfo sub = d.FindSubDomain(DomainState.SubDomainOf(t));
            return new GetVPNtermConnectParamsResponse
            {
                ConnectParams = new clsVpnConnectParamsInfo { VpnServerInfo = Xml.Copy(sub.VpnServerInfo), VpnTermInfo = Xml.Copy(t) },
            };
        }

        // ---- groups --------------------------------------------------------------------------

        private clsGroupInfo GroupView(DomainState d, clsGroupInfo g)
        {
            return new clsGroupInfo
            {
                ParentGroupNo = g.ParentGroupNo ?? "",
                GroupNo = g.GroupNo,
                IsChildGroup = d.Groups.Any(c => c.ParentGroupNo == g.GroupNo) ? "1" : null,
                GroupName = g.GroupName,
                SubDomainId = g.SubDomainId,
                VpnTermInfoList = d.Registered().Where(t => t.GroupNo == g.GroupNo)
                    .Select(t => new clsVpnTermInfo { ActiveId = t.ActiveId, TermName = t.TermName }).ToList(),
            };
        }

        private GetGroupResponse GetGroup(GetGroupRequest q, Session s)
        {
            IEnumerable<clsGroupInfo> groups = s.Domain.Groups;
            if (q.QueryType == "1")
            {
                string id = q.SubDomainInfo == null ? null : q.SubDomainInfo.SubDomainId;
                groups = groups.Where(g => g.SubDomainId == id);
            }
            groups = groups.OrderBy(g => g, Comparer<clsGroupInfo>.Create((x, y) => x.compareTo(y)));
            return new GetGroupResponse { GroupInfoList = groups.Select(g => GroupView(s.Domain, g)).ToList() };
        }

        private static void CheckGroupName(Session s, clsGroupInfo self, string subId, string parent, string name)
        {
            if (s.Domain.Groups.Any(g => g != self && g.SubDomainId == subId && (g.ParentGroupNo ?? "") == (parent ?? "") && g.GroupName == name))
            {
                throw new Refusal(Codes.AlreadyExists);
            }
        }

        private RegistGroupResponse RegistGroup(RegistGroupRequest q, Session s)
        {
            NeedAdmin(s);
            clsGroupInfo n = q.GroupInfo;
            Required(n.GroupName);
            clsSubDomainInfo sub = KnownSubDomain(s, n.SubDomainId);
            string parent = n.ParentGroupNo ?? "";
            if (parent != "")
            {
                clsGroupInfo p = s.Domain.FindGroup(parent);
                if (p == null || p.SubDomainId != sub.SubDomainId)
                {
                    throw new Refusal(Codes.NotFound);
                }
            }
            CheckGroupName(s, null, sub.SubDomainId, parent, n.GroupName);
            List<clsVpnTermInfo> members = (n.VpnTermInfoList ?? new List<clsVpnTermInfo>()).Select(x => s.Domain.FindTerm(x.ActiveId)).ToList();
            if (members.Any(t => t == null || DomainState.SubDomainOf(t) != sub.SubDomainId))
            {
                throw new Refusal(Codes.NotFound);
            }
            // GroupNo: UTC date yyyyMMdd followed by a five-digit sequence for that day.
            string no = NextNumber(s.Domain.Groups.Select(g => g.GroupNo), DateTime.UtcNow.ToString("yyyyMMdd", CultureInfo.InvariantCulture), 5);
            clsGroupInfo g2 = new clsGroupInfo { ParentGroupNo = parent, GroupNo = no, GroupName = n.GroupName, SubDomainId = sub.SubDomainId };
            s.Domain.Groups.Add(g2);
            foreach (clsVpnTermInfo t in members)
            {
                t.GroupNo = no;
            }
            AddLog(s, "GREG", sub.SubDomainName, g2.GroupName);
            return new RegistGroupResponse { GroupInfo = GroupView(s.Domain, g2) };
        }

        private SetGroupResponse SetGroup(SetGroupRequest q, Session s)
        {
            NeedAdmin(s);
            clsGroupInfo n = q.GroupInfo;
            clsGroupInfo g = s.Domain.FindGroup(n.GroupNo);
            if (g == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            string parent = n.ParentGroupNo ?? g.ParentGroupNo ?? "";
            if (parent != "")
            {
                clsGroupInfo p = s.Domain.FindGroup(parent);
                if (p == null || p.SubDomainId != g.SubDomainId)
                {
                    throw new Refusal(Codes.NotFound);
                }
                if (parent == g.GroupNo || s.Domain.Descendants(g.GroupNo).Contains(p))
                {
                    throw new Refusal(Codes.BadRequest);
                }
            }
            string name = string.IsNullOrEmpty(n.GroupName) ? g.GroupName : n.GroupName;
            CheckGroupName(s, g, g.SubDomainId, parent, name);
            g.ParentGroupNo = parent;
            g.GroupName = name;
            return new SetGroupResponse();
        }

        private DeleteGroupResponse DeleteGroup(DeleteGroupRequest q, Session s)
        {
            NeedAdmin(s);
            clsGroupInfo g = s.Domain.FindGroup(q.GroupInfo.GroupNo);
            if (g == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            // The group goes with the groups below it; their terminals become unallocated.
            HashSet<string> gone = new HashSet<string>(s.Domain.Descendants(g.GroupNo).Select(x => x.GroupNo)) { g.GroupNo };
            s.Domain.Groups.RemoveAll(x => gone.Contains(x.GroupNo));
            foreach (clsVpnTermInfo t in s.Domain.Terms.Where(t => t.GroupNo != null && gone.Contains(t.GroupNo)))
            {
                t.GroupNo = null;
            }
            foreach (AccessCfg a in s.Domain.Access)
            {
                foreach (clsAccessSubDomainInfo i in a.Items)
                {
                    i.GroupInfoList.RemoveAll(x => gone.Contains(x.GroupNo));
                }
            }
            clsSubDomainInfo sub = s.Domain.FindSubDomain(g.SubDomainId);
            AddLog(s, "GDEL", sub == null ? "" : sub.SubDomainName, g.GroupName);
            return new DeleteGroupResponse();
        }

        /// <summary>Replaces the terminal allocation of one access point with the listed one.</summary>
        private AllocGroupResponse AllocGroup(AllocGroupRequest q, Session s)
        {
            NeedAdmin(s);
            clsSubDomainInfo sub = KnownSubDomain(s, q.SubDomainInfo == null ? null : q.SubDomainInfo.SubDomainId);
            List<KeyValuePair<clsVpnTermInfo, string>> plan = new List<KeyValuePair<clsVpnTermInfo, string>>();
            foreach (clsGroupInfo gi in q.GroupInfoList ?? new List<clsGroupInfo>())
            {
                clsGroupInfo g = s.Domain.FindGroup(gi.GroupNo);
                if (g == null || g.SubDomainId != sub.SubDomainId)
                {
                    throw new Refusal(Codes.NotFound);
                }
                foreach (clsVpnTermInfo ti in gi.VpnTermInfoList ?? new List<clsVpnTermInfo>())
                {
                    clsVpnTermInfo t = s.Domain.FindTerm(ti.ActiveId);
                    if (t == null || t.RegistTypeString == "0" || DomainState.SubDomainOf(t) != sub.SubDomainId)
                    {
                        throw new Refusal(Codes.NotFound);
                    }
                    plan.Add(new KeyValuePair<clsVpnTermInfo, string>(t, g.GroupNo));
                }
            }
            foreach (clsVpnTermInfo t in s.Domain.Terms.Where(t => DomainState.SubDomainOf(t) == sub.SubDomainId))
            {
                t.GroupNo = null;
            }
            foreach (KeyValuePair<clsVpnTermInfo, string> p in plan)
            {
                p.Key.GroupNo = p.Value;
            }
            return new AllocGroupResponse();
        }
    }
}
