/*
 * Model for the VPN-area reply: the status plus a list of areas. ApiURL is excluded from XML and
 * returns the system_get_vpn_areas label.
 */
using System.Collections.Generic;

namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;
    using static VPNManagementToolLib.DataAccess.Auth.DataAccessBase;

    /// <summary>
    /// APIに対するリクエストに対するレスポンスのデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNAreasResponse
    {

        public clsResponse Response { get; set; }

        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.system_get_vpn_areas); }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// Each VpnArea element becomes one entry, and the list stays null if the reply has none.
        /// </summary>
        [XmlArrayItem("VpnArea")]
        public List<clsVpnArea> VpnAreaList { get; set; }
    }
}
