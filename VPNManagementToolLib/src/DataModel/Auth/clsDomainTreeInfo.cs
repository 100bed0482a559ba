/*
 * Holds one domain as a tree: the domain itself, its subdomains each paired with their VPN
 * terminals, and the domain's users.
 */
using System.Collections.Generic;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ドメイン～VPN端末のツリー構造情報
    /// </summary>
    public class clsDomainTreeInfo
    {
        /// <summary>
        /// ドメイン情報
        /// </summary>
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// サブドメイン～VPN端末のリスト情報
        /// </summary>
        public List<clsSubDomainIncludeVpnTermInfo> SubDomainIncludeVpnTermInfoList { get; set; }
        /// <summary>
        /// ユーザ情報リスト
        /// </summary>
        public List<clsUserInfo> UserInfoList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsDomainTreeInfo() 
        {
            // Everything starts non-null and the lists start empty, so code building the tree can
            // add subdomains and users at once.
            this.DomainInfo = new clsDomainInfo();
            this.SubDomainIncludeVpnTermInfoList = new List<clsSubDomainIncludeVpnTermInfo>();
            this.UserInfoList = new List<clsUserInfo>();
        }
    }
}
