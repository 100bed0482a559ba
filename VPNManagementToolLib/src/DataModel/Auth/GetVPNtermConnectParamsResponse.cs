/*
 * Model for the reply with VPN connection parameters: the status and a single ConnectParams
 * element. ApiURL is not serialized and returns the vpnterm_get_connect_params label.
 */
namespace VPNManagementToolLib.DataModel.Auth
{
    using System.Xml.Serialization;
    using static VPNManagementToolLib.DataAccess.Auth.DataAccessBase;

    /// <summary>
    /// APIに対するリクエストに対するレスポンスのデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetVPNtermConnectParamsResponse
    {

        public clsResponse Response { get; set; }

        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.vpnterm_get_connect_params); }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// Read from one ConnectParams element, and left null if the reply omits it.
        /// </summary>
        public clsVpnConnectParamsInfo ConnectParams { get; set; }
    }
}
