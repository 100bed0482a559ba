// Stand-in for the authentication server, for local runs and tests only: auth, domain,
// domain_config, system, user and log endpoints. Every answer is computed from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VPNManagementToolLib.DataModel.Auth;

namespace AuthServerStub
{
    public sealed partial class AuthServer
    {
        /// <summary>Hours a domain token stays valid (answered as TokenExpireInterval, in hours as the library reads it).</summary>
        private const int TokenLifetimeHours = 72;

        private void RegisterRoutes()
        {
            On<UserLoginRequest, UserLoginResponse>("auth/login", false, Login);
            On<UserLogoutRequest, UserLogoutResponse>("auth/logout", true, Logout);
            On<RegistDomainRequest, RegistDomainResponse>("domain/regist", false, RegistDomain);
            On<RegistDomainTokenRequest, RegistDomainTokenResponse>("domain/regist_complete", false, RegistDomainComplete);
            On<GetDomainRequest, GetDomainResponse>("domain/get", true, GetDomain);
            On<SetDomainRequest, SetDomainResponse>("domain/set", true, SetDomain);
            On<GetDomainConfigRequest, GetDomainConfigResponse>("domain_config/get", true, GetDomainConfig);
            On<SetDomainConfigRequest, SetDomainConfigResponse>("domain_config/regist", true, SetDomainConfig);
            On<GetSystemParamsRequest, GetSystemParamsResponse>("system/get_params", true, GetSystemParams);
            On<GetVPNAreasRequest, GetVPNAreasResponse>("system/get_vpn_areas", true, GetVpnAreas);
            On<GetUserRequest, GetUserResponse>("user/get", true, GetUser);
            On<RegistUserRequest, RegistUserResponse>("user/regist", true, RegistUser);
            On<SetUserRequest, SetUserResponse>("user/set", true, SetUser);
            On<DeleteUserRequest, DeleteUserResponse>("user/delete", true, DeleteUser);
            On<SetPasswordRequest, SetPasswordResponse>("user/set_passwd", true, SetPassword);
            On<GetUserStateRequest, GetUserStateResponse>("user/get_state", true, GetUserState);
            On<GetAccessCfgRequest, GetAccessCfgResponse>("user/get_access_cfg", true, GetAccessCfg);
            On<SetAccessCfgRequest, SetAccessCfgResponse>("user/set_access_cfg", true, SetAccessCfg);
            On<GetLogInfoRequest, GetLogInfoResponse>("log/get", true, GetLog);
            RegisterAccessPointRoutes();
        }

        // ---- helpers -------------------------------------------------------------------------

        private static clsUserInfo Me(Session s)
        {
            return s.Domain.FindUser(s.UserId);
        }

        private static bool IsAdmin(clsUserInfo u)
        {
            return u != null && (u.PermType == "100" || u.PermType == "101");
        }

        private static void NeedAdmin(Session s)
        {
            if (!IsAdmin(Me(s)))
            {
                throw new Refusal(Codes.NoPermission);
            }
        }

        /// <summary>The permission rules of the client's user menu: 100 edits all, 101 edits 102 users.</summary>
        private static bool MayEdit(clsUserInfo me, clsUserInfo target)
        {
            return me.UserId == target.UserId || me.PermType == "100"
                || (me.PermType == "101" && target.PermType != "100" && target.PermType != "101");
        }

        private static string Required(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new Refusal(Codes.BadRequest);
            }
            return value;
        }

        private static clsUserInfo UserView(clsUserInfo u)
        {
            clsUserInfo v = Xml.Copy(u);
            v.UserPasswd = null;
            v.NewUserId = null;
            return v;
        }

        private static int Number(string text)
        {
            int n;
            return int.TryParse(text, out n) ? n : int.MaxValue;
        }

        /// <summary>Appends an administration row: time, division, code, operator id and name, then the rest.</summary>
        private static void AddLog(Session s, string ope, params string[] rest)
        {
            clsUserInfo me = Me(s);
            DateTime now = DateTime.UtcNow;
            List<string> l = new List<string> { LogTime(now), "ADM", ope, me.UserId, me.FullName ?? "" };
            l.AddRange(rest.Select(r => r ?? ""));
            while (l.Count < 8)
            {
                l.Add("");
            }
            s.Domain.Log.Add(new LogRow { Time = now, Ope = ope, UserId = me.UserId, L = l });
        }

        private static string LogTime(DateTime utc)
        {
            return utc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private void IssueToken(DomainState d)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            Random random = new Random(Guid.NewGuid().GetHashCode());
            d.Token = new string(Enumerable.Range(0, 10).Select(i => chars[random.Next(chars.Length)]).ToArray());
            d.TokenExpiresUtc = DateTime.UtcNow.AddHours(TokenLifetimeHours);
            console.WriteLine("[AuthServerStub] domain token for '{0}': {1} (valid {2} hours)", d.Info.DomainName, d.Token, TokenLifetimeHours);
        }

        // ---- auth ----------------------------------------------------------------------------

        private UserLoginResponse Login(UserLoginRequest q, Session none)
        {
            DomainState d = store.FindDomain(q.DomainInfo == null ? null : q.DomainInfo.DomainName);
            string userId = q.UserInfo == null ? null : q.UserInfo.UserId;
            string passwd = q.UserInfo == null ? null : q.UserInfo.UserPasswd;
            if (d == null || string.IsNullOrEmpty(userId))
            {
                throw new Refusal(Codes.LoginFailed);
            }
            if (d.Provisional)
            {
                // Not confirmed yet: the token dialog is the way on; a lapsed token is replaced.
                if (userId != d.PendingAdminId || passwd != d.PendingAdminPasswd)
                {
                    throw new Refusal(Codes.LoginFailed);
                }
                if (DateTime.UtcNow >= d.TokenExpiresUtc)
                {
                    IssueToken(d);
                }
                int hours = (int)Math.Ceiling((d.TokenExpiresUtc - DateTime.UtcNow).TotalHours);
                return new UserLoginResponse { Response = Response(Codes.TokenExpired), TokenExpireInterval = hours.ToString() };
            }
            clsUserInfo user = d.FindUser(userId);
            if (user == null || user.UserPasswd != passwd)
            {
                throw new Refusal(Codes.LoginFailed);
            }
            Session session = new Session { Id = Guid.NewGuid().ToString("N"), Domain = d, UserId = userId, LastUsedUtc = DateTime.UtcNow };
            sessions[session.Id] = session;
            return new UserLoginResponse { SessionInfo = new clsSessionInfo { SessionId = session.Id }, UserInfo = UserView(user) };
        }

        private UserLogoutResponse Logout(UserLogoutRequest q, Session s)
        {
            sessions.Remove(s.Id);
            return new UserLogoutResponse();
        }

        // ---- domain --------------------------------------------------------------------------

        private RegistDomainResponse RegistDomain(RegistDomainRequest q, Session none)
        {
            clsDomainInfo info = q.DomainInfo ?? new clsDomainInfo();
            Required(info.DomainName);
            Required(info.AdminUserId);
            Required(info.AdminUserPasswd);
            if (store.FindDomain(info.DomainName) != null)
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            string now = Store.Stamp(DateTime.UtcNow);
            DomainState d = new DomainState { Info = Xml.Copy(info), Provisional = true };
            d.PendingAdminId = info.AdminUserId;
            d.PendingAdminPasswd = info.AdminUserPasswd;
            d.Info.AdminUserPasswd = null;
            d.Info.Token = null;
            d.Info.CreateDate = now;
            d.Info.ModifyDate = now;
            // The stand-in grants no licence: a new domain gets none until its seed says otherwise.
            d.Info.LicenseInfo = new clsLicenseInfo { LicenseTypeString = "0", ExpireDate = "", SubDomainLimit = "0", VpnTermLimit = "0", UserLimit = "0", RegistDate = now };
            clsVpnArea area = store.DefaultArea();
            d.Info.VpnArea = area == null ? null : new clsVpnArea { VpnAreaNo = area.VpnAreaNo };
            store.Domains.Add(d);
            IssueToken(d);
            return new RegistDomainResponse { TokenExpireInterval = TokenLifetimeHours.ToString() };
        }

        private RegistDomainTokenResponse RegistDomainComplete(RegistDomainTokenRequest q, Session none)
        {
            clsDomainToken t = q.DomainInfo ?? new clsDomainToken();
            DomainState d = store.FindDomain(t.DomainName);
            if (d == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (!d.Provisional)
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            if (t.AdminUserId != d.PendingAdminId || t.AdminUserPasswd != d.PendingAdminPasswd)
            {
                throw new Refusal(Codes.LoginFailed);
            }
            if (DateTime.UtcNow >= d.TokenExpiresUtc)
            {
                IssueToken(d);
                throw new Refusal(Codes.TokenExpired);
            }
            if (t.Token != d.Token)
            {
                throw new Refusal(Codes.WrongToken);
            }
            d.Provisional = false;
            d.Token = null;
            d.Info.AdminUserId = d.PendingAdminId;
            d.Users.Add(new clsUserInfo
            {
                UserId = d.PendingAdminId,
                UserPasswd = d.PendingAdminPasswd,
                PermType = "100",
                FullName = d.Info.AdminFullName,
                BelongsName = d.Info.AdminBelongsName,
                Email = d.Info.AdminEmail,
                UserNo = "1",
                DispOrder = "1",
            });
            return new RegistDomainTokenResponse();
        }

        private GetDomainResponse GetDomain(GetDomainRequest q, Session s)
        {
            clsDomainInfo v = Xml.Copy(s.Domain.Info);
            v.AdminUserPasswd = null;
            v.Token = null;
            v.VpnArea = AreaView(v.VpnArea == null ? null : v.VpnArea.VpnAreaNo);
            return new GetDomainResponse { DomainInfoList = new List<clsDomainInfo> { v } };
        }

        private SetDomainResponse SetDomain(SetDomainRequest q, Session s)
        {
            if (Me(s).PermType != "100")
            {
                throw new Refusal(Codes.NoPermission);
            }
            clsDomainInfo n = q.DomainInfo, d = s.Domain.Info;
            d.CompanyName = n.CompanyName ?? d.CompanyName;
            d.TelNo = n.TelNo ?? d.TelNo;
            d.AdminBelongsName = n.AdminBelongsName ?? d.AdminBelongsName;
            d.LanguageMode = n.LanguageMode ?? d.LanguageMode;
            d.AdminFullName = n.AdminFullName ?? d.AdminFullName;
            d.AdminEmail = n.AdminEmail ?? d.AdminEmail;
            d.PlaceOfPurchase = n.PlaceOfPurchase ?? d.PlaceOfPurchase;
            d.DispOrder = n.DispOrder ?? d.DispOrder;
            d.Address = n.Address != null ? Xml.Copy(n.Address) : d.Address;
            d.ModifyDate = Store.Stamp(DateTime.UtcNow);
            return new SetDomainResponse();
        }

        private GetDomainConfigResponse GetDomainConfig(GetDomainConfigRequest q, Session s)
        {
            return new GetDomainConfigResponse { DomainConfigInfoList = s.Domain.Config.Select(c => Xml.Copy(c)).ToList() };
        }

        private SetDomainConfigResponse SetDomainConfig(SetDomainConfigRequest q, Session s)
        {
            // The program offers domain configuration to managers and administrators alike.
            NeedAdmin(s);
            List<clsDomainConfigInfo> items = q.DomainConfigInfoList ?? new List<clsDomainConfigInfo>();
            foreach (clsDomainConfigInfo c in items)
            {
                Required(c.Key);
            }
            foreach (clsDomainConfigInfo c in items)
            {
                clsDomainConfigInfo old = s.Domain.Config.FirstOrDefault(x => x.Key == c.Key);
                if (old == null)
                {
                    s.Domain.Config.Add(new clsDomainConfigInfo { Key = c.Key, Value = c.Value ?? "" });
                }
                else
                {
                    old.Value = c.Value ?? "";
                }
            }
            return new SetDomainConfigResponse();
        }

        // ---- system --------------------------------------------------------------------------

        private GetSystemParamsResponse GetSystemParams(GetSystemParamsRequest q, Session s)
        {
            List<clsSystemParamsInfo> wanted = q.ParamList ?? new List<clsSystemParamsInfo>();
            List<clsSystemParamsInfo> found = store.Params
                .Where(p => wanted.Count == 0 || wanted.Any(w => w.ParamPath == p.ParamPath && w.ParamKey == p.ParamKey))
                .Select(p => Xml.Copy(p)).ToList();
            return new GetSystemParamsResponse { ParamList = found };
        }

        private GetVPNAreasResponse GetVpnAreas(GetVPNAreasRequest q, Session s)
        {
            return new GetVPNAreasResponse { VpnAreaList = store.Areas.Select(a => AreaView(a.VpnAreaNo)).ToList() };
        }

        private clsVpnArea AreaView(string no)
        {
            clsVpnArea a = Xml.Copy(store.FindArea(no) ?? store.DefaultArea());
            if (a != null && a.ChangeState == null)
            {
                a.ChangeState = "0";
            }
            return a;
        }

        // ---- users ---------------------------------------------------------------------------

        private GetUserResponse GetUser(GetUserRequest q, Session s)
        {
            IEnumerable<clsUserInfo> users;
            if (q.QueryType == "1")
            {
                users = (q.UserInfoList ?? new List<clsUserInfo>()).Select(w => s.Domain.FindUser(w.UserId)).Where(u => u != null);
            }
            else
            {
                users = s.Domain.Users.OrderBy(u => Number(u.DispOrder)).ThenBy(u => Number(u.UserNo));
            }
            return new GetUserResponse { UserInfoList = users.Select(UserView).ToList() };
        }

        private RegistUserResponse RegistUser(RegistUserRequest q, Session s)
        {
            NeedAdmin(s);
            clsUserInfo n = q.UserInfo;
            Required(n.UserId);
            Required(n.UserPasswd);
            string perm = string.IsNullOrEmpty(n.PermType) ? "102" : n.PermType;
            if (perm != "100" && perm != "101" && perm != "102")
            {
                throw new Refusal(Codes.BadRequest);
            }
            if (perm == "100" && Me(s).PermType != "100")
            {
                throw new Refusal(Codes.NoPermission);
            }
            if (s.Domain.FindUser(n.UserId) != null)
            {
                throw new Refusal(Codes.AlreadyExists);
            }
            if (s.Domain.Users.Count(u => u.PermType != "1") >= s.Domain.LimitOf(l => l.UserLimit))
            {
                throw new Refusal(Codes.LicenceLimit);
            }
            int no = s.Domain.Users.Select(u => Number(u.UserNo)).Where(x => x != int.MaxValue).DefaultIfEmpty(0).Max() + 1;
            clsUserInfo u2 = Xml.Copy(n);
            u2.PermType = perm;
            u2.NewUserId = null;
            u2.UserNo = no.ToString();
            u2.DispOrder = string.IsNullOrEmpty(n.DispOrder) ? u2.UserNo : n.DispOrder;
            s.Domain.Users.Add(u2);
            AddLog(s, "UREG", u2.UserId, u2.FullName);
            return new RegistUserResponse();
        }

        private SetUserResponse SetUser(SetUserRequest q, Session s)
        {
            clsUserInfo n = q.UserInfo, me = Me(s);
            clsUserInfo target = s.Domain.FindUser(n.UserId);
            if (target == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (!MayEdit(me, target))
            {
                throw new Refusal(Codes.NoPermission);
            }
            if (!string.IsNullOrEmpty(n.PermType) && n.PermType != target.PermType)
            {
                if (n.PermType != "100" && n.PermType != "101" && n.PermType != "102")
                {
                    throw new Refusal(Codes.BadRequest);
                }
                if (me.PermType == "102" || (me.PermType == "101" && n.PermType == "100"))
                {
                    throw new Refusal(Codes.NoPermission);
                }
            }
            string newId = n.NewUserId;
            if (!string.IsNullOrEmpty(newId) && newId != target.UserId && s.Domain.FindUser(newId) != null)
            {
                throw new Refusal(Codes.AlreadyExists);
            }

            target.PermType = string.IsNullOrEmpty(n.PermType) ? target.PermType : n.PermType;
            target.FullName = n.FullName ?? target.FullName;
            target.BelongsName = n.BelongsName ?? target.BelongsName;
            target.Email = n.Email ?? target.Email;
            target.DispOrder = n.DispOrder ?? target.DispOrder;
            target.UserPasswd = string.IsNullOrEmpty(n.UserPasswd) ? target.UserPasswd : n.UserPasswd;
            if (!string.IsNullOrEmpty(newId) && newId != target.UserId)
            {
                RenameUser(s.Domain, target.UserId, newId);
                target.UserId = newId;
            }
            return new SetUserResponse();
        }

        private void RenameUser(DomainState d, string oldId, string newId)
        {
            foreach (Session other in sessions.Values.Where(x => x.Domain == d && x.UserId == oldId))
            {
                other.UserId = newId;
            }
            foreach (AccessCfg a in d.Access.Where(a => a.UserId == oldId))
            {
                a.UserId = newId;
            }
            foreach (VpnSession v in d.VpnSessions.Where(v => v.UserId == oldId))
            {
                v.UserId = newId;
            }
            foreach (string key in d.UserTerms.Keys.Where(k => k.EndsWith("\n" + oldId)).ToList())
            {
                clsUserTermInfo t = d.UserTerms[key];
                d.UserTerms.Remove(key);
                t.UserId = newId;
                d.UserTerms[key.Substring(0, key.Length - oldId.Length) + newId] = t;
            }
            if (d.Info.AdminUserId == oldId)
            {
                d.Info.AdminUserId = newId;
            }
        }

        private DeleteUserResponse DeleteUser(DeleteUserRequest q, Session s)
        {
            clsUserInfo me = Me(s);
            clsUserInfo target = s.Domain.FindUser(q.UserInfo.UserId);
            if (target == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (target.UserId == me.UserId)
            {
                throw new Refusal(Codes.OwnUser);
            }
            bool allowed = (me.PermType == "100" && target.PermType != "100") || (me.PermType == "101" && target.PermType == "102");
            if (!allowed)
            {
                throw new Refusal(Codes.NoPermission);
            }
            if (q.ForceDelete != "1" && s.Domain.UserOnline(target.UserId))
            {
                throw new Refusal(Codes.InUse);
            }
            s.Domain.Users.Remove(target);
            s.Domain.Access.RemoveAll(a => a.UserId == target.UserId);
            foreach (string key in s.Domain.UserTerms.Keys.Where(k => k.EndsWith("\n" + target.UserId)).ToList())
            {
                s.Domain.UserTerms.Remove(key);
            }
            foreach (Session other in sessions.Values.Where(x => x.Domain == s.Domain && x.UserId == target.UserId).ToList())
            {
                sessions.Remove(other.Id);
            }
            AddLog(s, "UDEL", target.UserId, target.FullName);
            return new DeleteUserResponse();
        }

        private SetPasswordResponse SetPassword(SetPasswordRequest q, Session s)
        {
            clsUserInfo target = s.Domain.FindUser(q.UserInfo.UserId);
            if (target == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (!MayEdit(Me(s), target))
            {
                throw new Refusal(Codes.NoPermission);
            }
            target.UserPasswd = Required(q.UserInfo.UserPasswd);
            return new SetPasswordResponse();
        }

        private GetUserStateResponse GetUserState(GetUserStateRequest q, Session s)
        {
            List<clsUserInfo> wanted = q.UserInfoList ?? new List<clsUserInfo>();
            IEnumerable<clsUserInfo> users = q.QueryType == "0" || wanted.Count == 0
                ? s.Domain.Users
                : wanted.Select(w => s.Domain.FindUser(w.UserId)).Where(u => u != null);
            List<clsUserStateInfo> states = new List<clsUserStateInfo>();
            foreach (clsUserInfo u in users)
            {
                string state;
                if (q.QueryType == "2")
                {
                    // AccessStateUserId: "1" = an access restriction is set for the user.
                    AccessCfg a = s.Domain.FindAccess(u.UserId);
                    state = a != null && a.VpnTermAccessCfg == "1" ? "1" : "0";
                }
                else
                {
                    state = s.Domain.UserOnline(u.UserId) ? "1" : "0";
                }
                states.Add(new clsUserStateInfo { UserId = u.UserId, VpnState = state });
            }
            return new GetUserStateResponse { UserInfoList = states };
        }

        private GetAccessCfgResponse GetAccessCfg(GetAccessCfgRequest q, Session s)
        {
            clsUserInfo me = Me(s);
            clsUserInfo target = s.Domain.FindUser(q.UserInfo == null ? null : q.UserInfo.UserId);
            if (target == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (!IsAdmin(me) && me.UserId != target.UserId)
            {
                throw new Refusal(Codes.NoPermission);
            }
            AccessCfg a = s.Domain.FindAccess(target.UserId) ?? new AccessCfg { UserId = target.UserId };
            List<clsAccessSubDomainInfo> list = new List<clsAccessSubDomainInfo>();
            foreach (clsAccessSubDomainInfo item in a.Items.Where(i => s.Domain.FindSubDomain(i.SubDomainId) != null))
            {
                // Chosen groups come as IsChildGroup "0", the groups below them as "1".
                HashSet<string> chosen = new HashSet<string>(item.GroupInfoList.Select(g => g.GroupNo));
                HashSet<string> inherited = new HashSet<string>(chosen.SelectMany(no => s.Domain.Descendants(no)).Select(g => g.GroupNo));
                List<clsGroupInfo> groups = s.Domain.Groups
                    .Where(g => g.SubDomainId == item.SubDomainId && (chosen.Contains(g.GroupNo) || inherited.Contains(g.GroupNo)))
                    .OrderBy(g => g, Comparer<clsGroupInfo>.Create((x, y) => x.compareTo(y)))
                    .Select(g => new clsGroupInfo
                    {
                        ParentGroupNo = g.ParentGroupNo ?? "",
                        GroupNo = g.GroupNo,
                        GroupName = g.GroupName,
                        SubDomainId = g.SubDomainId,
                        IsChildGroup = inherited.Contains(g.GroupNo) ? "1" : "0",
                    }).ToList();
                List<clsVpnTermInfo> terms = item.VpnTermInfoList
                    .Select(t => s.Domain.FindTerm(t.ActiveId)).Where(t => t != null)
                    .Select(t => new clsVpnTermInfo { ActiveId = t.ActiveId, TermName = t.TermName }).ToList();
                list.Add(new clsAccessSubDomainInfo { SubDomainId = item.SubDomainId, GroupInfoList = groups, VpnTermInfoList = terms });
            }
            return new GetAccessCfgResponse { VpnTermAccessCfg = a.VpnTermAccessCfg, SubDomainInfoList = list };
        }

        private SetAccessCfgResponse SetAccessCfg(SetAccessCfgRequest q, Session s)
        {
            NeedAdmin(s);
            clsUserInfo target = s.Domain.FindUser(q.UserInfo == null ? null : q.UserInfo.UserId);
            if (target == null)
            {
                throw new Refusal(Codes.NotFound);
            }
            if (q.VpnTermAccessCfg != "0" && q.VpnTermAccessCfg != "1")
            {
                throw new Refusal(Codes.BadRequest);
            }
            AccessCfg a = new AccessCfg { UserId = target.UserId, VpnTermAccessCfg = q.VpnTermAccessCfg };
            foreach (clsAccessSubDomainInfo item in q.SubDomainInfoList ?? new List<clsAccessSubDomainInfo>())
            {
                if (s.Domain.FindSubDomain(item.SubDomainId) == null)
                {
                    throw new Refusal(Codes.NotFound);
                }
                clsAccessSubDomainInfo kept = new clsAccessSubDomainInfo { SubDomainId = item.SubDomainId, GroupInfoList = new List<clsGroupInfo>(), VpnTermInfoList = new List<clsVpnTermInfo>() };
                foreach (clsGroupInfo g in item.GroupInfoList ?? new List<clsGroupInfo>())
                {
                    clsGroupInfo known = s.Domain.FindGroup(g.GroupNo);
                    if (known == null || known.SubDomainId != item.SubDomainId)
                    {
                        throw new Refusal(Codes.NotFound);
                    }
                    kept.GroupInfoList.Add(new clsGroupInfo { GroupNo = g.GroupNo });
                }
                foreach (clsVpnTermInfo t in item.VpnTermInfoList ?? new List<clsVpnTermInfo>())
                {
                    clsVpnTermInfo known = s.Domain.FindTerm(t.ActiveId);
                    if (known == null || DomainState.SubDomainOf(known) != item.SubDomainId)
                    {
                        throw new Refusal(Codes.NotFound);
                    }
                    kept.VpnTermInfoList.Add(new clsVpnTermInfo { ActiveId = t.ActiveId });
                }
                a.Items.RemoveAll(x => x.SubDomainId == item.SubDomainId);
                a.Items.Add(kept);
            }
            s.Domain.Access.RemoveAll(x => x.UserId == target.UserId);
            s.Domain.Access.Add(a);
            AddLog(s, "PREG", target.UserId, target.FullName);
            return new SetAccessCfgResponse();
        }

        // ---- log -----------------------------------------------------------------------------

        private GetLogInfoResponse GetLog(GetLogInfoRequest q, Session s)
        {
            clsLogInfo info = q.LogInfo ?? new clsLogInfo();
            DateTime from = Store.ParseTime(info.BeginDate) ?? DateTime.MinValue;
            DateTime to = Store.ParseTime(info.EndDate) ?? DateTime.MaxValue;
            HashSet<string> opes = new HashSet<string>((info.LogOpeList ?? new List<clsLogInfo.LogOpe>()).Select(o => o.ToString()));
            HashSet<string> users = new HashSet<string>((q.UserInfoList ?? new List<clsUserInfo>()).Select(u => u.UserId));
            HashSet<string> terms = new HashSet<string>((q.VpnTermInfoList ?? new List<clsVpnTermInfo>()).Select(t => t.ActiveId));
            bool admin = IsAdmin(Me(s));

            clsLogList result = new clsLogList();
            foreach (LogRow row in s.Domain.Log.Concat(VpnLogRows(s.Domain)).OrderBy(r => r.Time))
            {
                bool keep = row.Time >= from && row.Time <= to
                    && (opes.Count == 0 || opes.Contains(row.Ope))
                    && (users.Count == 0 || users.Contains(row.UserId))
                    && (terms.Count == 0 || terms.Contains(row.ActiveId))
                    && (admin || row.L[1] == "VPN");
                if (keep)
                {
                    result.Log.Add(new clsLogList.clsLog { L = new List<string>(row.L) });
                }
            }
            return new GetLogInfoResponse { LogList = result };
        }

        /// <summary>Connection rows (UVNS/UVNE, TVNS/TVNE) computed from the VPN sessions.</summary>
        private static IEnumerable<LogRow> VpnLogRows(DomainState d)
        {
            foreach (VpnSession v in d.VpnSessions)
            {
                clsSubDomainInfo sub = d.FindSubDomain(v.SubDomainId);
                string subName = sub == null ? "" : sub.SubDomainName;
                bool user = !string.IsNullOrEmpty(v.UserId);
                clsUserInfo u = user ? d.FindUser(v.UserId) : null;
                clsVpnTermInfo t = user ? null : d.FindTerm(v.ActiveId);
                string userName = u == null ? (v.UserId ?? "") : u.FullName ?? u.UserId;
                List<string> head = user
                    ? new List<string> { v.SubDomainId ?? "", subName, userName }
                    : new List<string> { v.SubDomainId ?? "", subName, "", v.ActiveId ?? "", t == null ? "" : t.TermName ?? "" };
                string start = user ? "UVNS" : "TVNS", end = user ? "UVNE" : "TVNE";

                List<string> l = new List<string> { LogTime(v.Start), "VPN", start };
                l.AddRange(head);
                l.AddRange(new[] { "", "", "", "" });
                yield return new LogRow { Time = v.Start, Ope = start, UserId = v.UserId, ActiveId = v.ActiveId, L = l };

                if (v.End != null)
                {
                    TimeSpan span = v.End.Value - v.Start;
                    l = new List<string> { LogTime(v.End.Value), "VPN", end };
                    l.AddRange(head);
                    l.AddRange(new[] { ((int)span.TotalDays).ToString(), span.ToString(@"hh\:mm\:ss"), v.SendBytes ?? "0", v.RecvBytes ?? "0" });
                    yield return new LogRow { Time = v.End.Value, Ope = end, UserId = v.UserId, ActiveId = v.ActiveId, L = l };
                }
            }
        }
    }
}
