/*
 * Request body for the user-state call. It is serialized as RemoteAccess with a version attribute,
 * and carries session and domain info, a query type and a list of UserInfo elements naming the
 * users the query is about.
 */
using System.Collections.Generic;
namespace VPNManagementToolLib.DataModel.Auth
{

    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetUserStateRequest
    {
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }
        /// <summary>
        /// The value is written as plain text. The nested enum below is not tied to it by the
        /// serializer, so the caller picks the text that is sent.
        /// </summary>
        public string QueryType { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        [XmlArrayItem("UserInfo")]
        public List<clsUserInfo> UserInfoList { get; set; }

        /// <summary>
        /// Values 0 to 2 stand for all users, a given user, and users by access state.
        /// </summary>
        public enum enumQueryType
        {
            /// <summary>
            /// 全ユーザー
            /// </summary>
            AllUser = 0,

            /// <summary>
            /// 指定ユーザー
            /// </summary>
            TargetUserId = 1,

            /// <summary>
            /// アクセス状態ユーザー
            /// </summary>
            AccessStateUserId = 2
        }

        public GetUserStateRequest() {
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
            UserInfoList = new List<clsUserInfo>();
        }
    }
}
