/*
 * Model that XmlSerializer fills from a RemoteAccess reply: the Response status plus Param
 * elements. There is no constructor, so Response and ParamList can be null when the reply lacks
 * those elements.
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
    public class GetSystemParamsResponse
    {

        public clsResponse Response { get; set; }

        /// <summary>
        /// This is left out of the XML and returns the label GetLabel gives for system_get_params.
        /// </summary>
        [XmlIgnore]
        public string ApiURL { get => VPNManagementToolLib.DataAccess.Auth.DataAccessBase.LabeledEnumAttribute.GetLabel(URL_API_ENTRY.system_get_params); }

        [XmlAttribute]
        public string version = "1.0";

        [XmlArrayItem("Param")]
        public List<clsSystemParamsInfo> ParamList { get; set; }
    }
}
