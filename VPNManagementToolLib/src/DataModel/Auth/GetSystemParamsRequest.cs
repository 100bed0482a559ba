/*
 * Request body for the system-parameters call, written by XmlSerializer as a RemoteAccess root
 * carrying a version attribute, followed by session, domain and a list of Param elements the
 * caller fills.
 */
using System.Collections.Generic;
namespace VPNManagementToolLib.DataModel.Auth
{

    using System.Xml.Serialization;

    /// <summary>
    /// APIに対するリクエストに用いるデータモデル
    /// </summary>
    [XmlRootAttribute("RemoteAccess")]
    public class GetSystemParamsRequest
    {
        public clsSessionInfo SessionInfo { get; set; }
        public clsDomainInfo DomainInfo { get; set; }

        [XmlAttribute]
        public string version = "1.0";

        [XmlArrayItem("Param")]
        public List<clsSystemParamsInfo> ParamList { get; set; }

        /// <summary>
        /// Every child object is created here, so callers can set fields directly and the
        /// serializer never meets a null part.
        /// </summary>
        public GetSystemParamsRequest() {
            SessionInfo = new clsSessionInfo();
            DomainInfo = new clsDomainInfo();
            ParamList = new List<clsSystemParamsInfo>();
        }
    }
}
