/*
 * Holds the signed-in session's state as static properties: user info, domain name, proxy
 * settings, the domain tree and the local network root. Each lookup and update method walks
 * DomainTreeInfo.SubDomainIncludeVpnTermInfoList and picks a sub-domain whose SubDomainId gives
 * CompareTo zero. DomainTreeInfo and that list must therefore be set before any of these methods
 * runs, or a NullReferenceException follows. Updates change the shared tree in place, so any later
 * reader sees them.
 */
using System.Collections.Generic;
using VPNManagementTool.LocalNetwork;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool.Context
{
    public static class UserContext
    {
        private static clsUserInfo userInfo;
        private static string domainName;
        private static clsProxyInfo proxyInfo;
        private static clsDomainTreeInfo domainTreeInfo;
        private static clsLocalNetworkRoot localNetworkRoot;

        /// <summary>
        /// ProxyInfo starts as an object rather than null, so callers can read it before any proxy
        /// is set; the other fields stay null or empty until assigned.
        /// </summary>
        static UserContext()
        {
            userInfo = null;
            domainName = string.Empty;
            proxyInfo = new clsProxyInfo();
            domainTreeInfo = null;
            localNetworkRoot = null;
        }

        public static clsUserInfo UserInfo
        {
            get
            {
                return userInfo;
            }
            set
            {
                userInfo = value;
            }
        }

        public static string DomainName
        {
            get
            {
                return domainName;
            }
            set
            {
                domainName = value;
            }
        }

        public static clsProxyInfo ProxyInfo
        {
            get
            {
                return proxyInfo;
            }
            set
            {
                proxyInfo = value;
            }
        }

        public static clsDomainTreeInfo DomainTreeInfo
        {
            get
            {
                return domainTreeInfo;
            }
            set
            {
                domainTreeInfo = value;
            }
        }

        public static clsLocalNetworkRoot LocalNetworkRoot
        {
            get
            {
                return localNetworkRoot;
            }
            set
            {
                localNetworkRoot = value;
            }
        }

        /// <summary>
        /// Returns the first sub-domain whose type is Default, or else the first entry, and returns
        /// null only for an empty list. Example: if entry 0 has another type and entry 1 is
        /// Default, entry 1 is returned; if neither is Default, entry 0 is returned.
        /// </summary>
        public static clsSubDomainInfo GetDefaultSubDomainInfo()
        {
            clsSubDomainInfo defSubDomain = null;

            foreach (clsSubDomainIncludeVpnTermInfo subDomainIncludeVpnTermInfo in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (clsSubDomainInfo.enumSubDomainType.Default == subDomainIncludeVpnTermInfo.SubDomainInfo.SubDomainType)
                {
                    defSubDomain = subDomainIncludeVpnTermInfo.SubDomainInfo;
                    break;
                }
            }

            if (defSubDomain == null && DomainTreeInfo.SubDomainIncludeVpnTermInfoList != null && DomainTreeInfo.SubDomainIncludeVpnTermInfoList.Count > 0)
            {
                defSubDomain = DomainTreeInfo.SubDomainIncludeVpnTermInfoList[0].SubDomainInfo;
            }

            return defSubDomain;
        }

        /// <summary>
        /// Returns the stored terminal list of the first matching sub-domain rather than a new
        /// list, so edits to it reach the shared tree. Returns null when no id matches. subDomainId
        /// must not be null, because CompareTo is called on it.
        /// </summary>
        public static List<clsVpnTermInfo> GetVpnTermInfo(string subDomainId)
        {
            List<clsVpnTermInfo> vpnTermInfo = null;

            foreach (clsSubDomainIncludeVpnTermInfo item in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (subDomainId.CompareTo(item.SubDomainInfo.SubDomainId) == 0)
                {
                    vpnTermInfo = item.VpnTermInfoList;
                    break;
                }
            }

            return vpnTermInfo;
        }

        /// <summary>
        /// Replaces the first terminal with a matching ActiveId in the matching sub-domain and
        /// returns the stored replacement. Returns null on null input, an unknown sub-domain or an
        /// unknown ActiveId.
        /// </summary>
        public static clsVpnTermInfo UpdateVpnTermInfo(string subDomainId, clsVpnTermInfo vpnTermInfo)
        {
            if (subDomainId == null || vpnTermInfo == null || vpnTermInfo.ActiveId == null)
            {
                return null;
            }

            clsVpnTermInfo _vpnTermInfo = null;
            foreach (clsSubDomainIncludeVpnTermInfo item in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (subDomainId.CompareTo(item.SubDomainInfo.SubDomainId) == 0)
                {
                    for (int i = 0; i < item.VpnTermInfoList.Count; i++)
                    {
                        if (item.VpnTermInfoList[i].ActiveId.CompareTo(vpnTermInfo.ActiveId) == 0)
                        {
                            // A new object built from the argument goes into the slot, not the
                            // argument itself.
                            item.VpnTermInfoList[i] = new clsVpnTermInfo(vpnTermInfo);
                            _vpnTermInfo = item.VpnTermInfoList[i];
                            break;
                        }
                    }
                    // The search stops at the first sub-domain whose id matches, even when none of
                    // its terminals matched.
                    break;
                }
            }

            return _vpnTermInfo;
        }

        /// <summary>
        /// Gives the matching sub-domain a new list built item by item from the input, in input
        /// order, and returns that list. A null or empty input returns null and leaves the tree as
        /// it was, so this cannot empty a list. An unknown id also returns null.
        /// </summary>
        public static List<clsVpnTermInfo> ReplaceVpnTermInfo(string subDomainId, List<clsVpnTermInfo> vpnTermInfoList)
        {
            if (subDomainId == null || vpnTermInfoList == null || vpnTermInfoList.Count == 0)
            {
                return null;
            }

            foreach (clsSubDomainIncludeVpnTermInfo item in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (subDomainId.CompareTo(item.SubDomainInfo.SubDomainId) == 0)
                {
                    // A new list is assigned instead of clearing the old one, so lists handed out
                    // earlier by GetVpnTermInfo keep their previous contents.
                    item.VpnTermInfoList = new List<clsVpnTermInfo>();

                    foreach (clsVpnTermInfo vpnTermInfo in vpnTermInfoList)
                    {
                        clsVpnTermInfo _vpnTermInfo = new clsVpnTermInfo(vpnTermInfo);
                        item.VpnTermInfoList.Add(_vpnTermInfo);
                    }
                    return item.VpnTermInfoList;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps the first matching sub-domain entry in a one-item list, or returns null when the
        /// id is null or not found; the entry is the stored one.
        /// </summary>
        public static List<clsSubDomainIncludeVpnTermInfo> GetSubDomainIncludeVpnTermInfo(string subDomainId)
        {
            if (subDomainId == null)
            {
                return null;
            }

            List<clsSubDomainIncludeVpnTermInfo> vpnTermInfoList = null;
            foreach (clsSubDomainIncludeVpnTermInfo item in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (subDomainId.CompareTo(item.SubDomainInfo.SubDomainId) == 0)
                {
                    vpnTermInfoList = new List<clsSubDomainIncludeVpnTermInfo>();
                    vpnTermInfoList.Add(item);
                    break;
                }
            }
            return vpnTermInfoList;
        }

        /// <summary>
        /// Sets the LAN address and subnet mask on the first terminal with the given ActiveId in
        /// the matching sub-domain, changing the stored object. When nothing matches it does
        /// nothing and reports nothing.
        /// </summary>
        public static void UpdateLocalNetwork(string subDomainId, string activeId, string lanAddress, string subnetMask)
        {
            foreach (clsSubDomainIncludeVpnTermInfo item in DomainTreeInfo.SubDomainIncludeVpnTermInfoList)
            {
                if (subDomainId.CompareTo(item.SubDomainInfo.SubDomainId) == 0)
                {
                    for (int i = 0; i < item.VpnTermInfoList.Count; i++)
                    {
                        if (item.VpnTermInfoList[i].ActiveId.CompareTo(activeId) == 0)
                        {
                            item.VpnTermInfoList[i].LanAddress = lanAddress;
                            item.VpnTermInfoList[i].LanSubnetMask = subnetMask;
                            return;
                        }
                    }
                    break;
                }
            }

        }
    }
}
