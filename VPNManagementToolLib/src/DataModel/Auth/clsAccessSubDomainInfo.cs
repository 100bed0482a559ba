using System.Collections.Generic;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Sub-domain Information class.
    /// </summary>
    public class clsAccessSubDomainInfo
    {
        /// <summary>
        /// Sub-domain ID
        /// </summary>
        public string SubDomainId { get; set; }

        /// <summary>
        /// List of Group information class.
        /// </summary>
        [XmlArrayItem("GroupInfo")]
        public List<clsGroupInfo> GroupInfoList { get; set; }

        /// <summary>
        /// List of VPN Terminal Information class.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }

        /// <summary>
        /// Constructor.
        /// Sub-domain Information class.
        /// </summary>
        public clsAccessSubDomainInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// Sub-domain Information class.
        /// </summary>
        /// <param name="subDomainInfo">Sub-domain Information class.</param>
        public clsAccessSubDomainInfo(clsAccessSubDomainInfo subDomainInfo)
        {
            // A null source leaves all members null.
            if (subDomainInfo != null)
            {
                SubDomainId = subDomainInfo.SubDomainId;
                // The lists are shared, not copied. Adding or removing groups or terminals through
                // the copy changes the source, and the reverse.
                GroupInfoList = subDomainInfo.GroupInfoList;
                VpnTermInfoList = subDomainInfo.VpnTermInfoList;
            }
        }
    }
}
