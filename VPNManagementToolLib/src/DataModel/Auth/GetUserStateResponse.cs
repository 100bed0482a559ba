/*
 * Model that XmlSerializer fills from the user-state reply: the status, plus one entry per
 * UserInfo element. ApiURL is not serialized and returns the user_get_state label.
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
    public class GetUserStateResponse
    {

        public clsResponse Response { get; set; }

        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.user_get_state); }

        [XmlAttribute]
        public string version = "1.0";

        /// <summary>
        /// The element name matches the request's, but here each element is read as
        /// clsUserStateInfo, not clsUserInfo.
        /// </summary>
        [XmlArrayItem("UserInfo")]
        public List<clsUserStateInfo> UserInfoList { get; set; }
    }
}
