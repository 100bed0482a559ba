/*
 * Pairs one subdomain with the VPN terminals under it, the unit from which a domain tree lists its
 * subdomains. It has an empty constructor and a copy constructor.
 */
using System.Collections.Generic;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// サブドメイン～VPN端末のリスト情報
    /// </summary>
    public class clsSubDomainIncludeVpnTermInfo
    {
        /// <summary>
        /// サブドメイン情報
        /// </summary>
        public clsSubDomainInfo SubDomainInfo { get; set; }

        /// <summary>
        /// VPN端末情報のリスト
        /// </summary>
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsSubDomainIncludeVpnTermInfo()
        {
            // Both members start non-null, with an empty terminal list ready for Add.
            this.SubDomainInfo = new clsSubDomainInfo();
            this.VpnTermInfoList = new List<clsVpnTermInfo>();
        }
        /// <summary>
        /// 複製インスタンスの初期化
        /// </summary>
        public clsSubDomainIncludeVpnTermInfo(clsSubDomainIncludeVpnTermInfo subDomainVpnTermInfo)
        {
            // Unlike the empty constructor, this one leaves both members null when the source is
            // null, and leaves each member null when that part of the source is null.
            if (subDomainVpnTermInfo != null)
            {
                if(subDomainVpnTermInfo.SubDomainInfo != null)
                {
                    // Passed through the clsSubDomainInfo copy constructor rather than assigned,
                    // so this instance does not hold the source's own subdomain reference.
                    this.SubDomainInfo = new clsSubDomainInfo(subDomainVpnTermInfo.SubDomainInfo);
                }
                if(subDomainVpnTermInfo.VpnTermInfoList != null)
                {
                    List<clsVpnTermInfo> vpnTermInfoList = new List<clsVpnTermInfo>();
                    // Builds a new list of the same length in the same order, passing each element
                    // through the clsVpnTermInfo copy constructor; for example, a source with 3
                    // terminals yields a new list of 3 new objects, and adding or removing entries
                    // later does not change the source list.
                    for (int i = 0; i < subDomainVpnTermInfo.VpnTermInfoList.Count; i++)
                    {
                        clsVpnTermInfo vpnTermInfo = new clsVpnTermInfo(subDomainVpnTermInfo.VpnTermInfoList[i]);
                        vpnTermInfoList.Add(vpnTermInfo);
                    }
                    this.VpnTermInfoList = vpnTermInfoList;
                }
            }
        }
    }
}
