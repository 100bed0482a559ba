/*
 * Model for the VPN-count reply, holding the status and one count object. ApiURL is excluded from
 * XML and returns the vpnterm_get_count label.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;
    using static VPNManagementToolLib.DataAccess.Auth.DataAccessBase;

    /// <summary>
    /// APIに対するリクエストに対するレスポンスのデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNtermCountResponse
    {

        public clsResponse Response { get; set; }

        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get_count); }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// Without a constructor, this remains null when the reply has no VpnTermCountInfo element.
        /// </summary>
        public clsVpnTermCountInfo VpnTermCountInfo { get; set; }
    }
}
