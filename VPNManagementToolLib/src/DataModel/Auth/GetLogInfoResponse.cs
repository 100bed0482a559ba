/*
 * Deserialization target for the access-status reply: response status, a list of domains and a log
 * list, plus an ApiURL that is not serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // アクセス状況照会 レスポンス
    ///////////////////////////////////
    
    /// <summary>ドメインや、ユーザ単位のログ情報を収集するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
	public class GetLogInfoResponse
	{
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)
        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the log_get entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.log_get);
            }
        }
        /// <summary>
        /// Filled from DomainInfo children of the wrapper; null when the wrapper is missing,
        /// because nothing initializes it.
        /// </summary>
        [XmlArrayItem("DomainInfo")]
		public List<clsDomainInfo> DomainInfoList { get; set; }	// domainInfo(ドメイン情報のリスト)
        /// <summary>
        /// Read as a LogList element; it stays null if the reply has none.
        /// </summary>
        public clsLogList LogList { get; set; }	// logList
	}
}
