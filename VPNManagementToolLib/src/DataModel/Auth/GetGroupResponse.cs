/*
 * Deserialization target for the group-query reply: response status and a list of groups, plus an
 * ApiURL that is not serialized and a method that sorts the groups.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using VPNManagementToolLib.DataAccess.Auth;

using VPNManagementToolLib.DataAccess; //デバッグ用

namespace VPNManagementToolLib.DataModel.Auth
{
    ///////////////////////////////////
    // ゲループ情報照会 レスポンス
    ///////////////////////////////////
    
    /// <summary>VPN端末がドメインに属しているか確認するためのグループ情報を取得するRESTⅡのデータ交換用クラス</summary>
    [XmlRoot("RemoteAccess")]
    public class GetGroupResponse
    {
        [XmlAttribute]
        public string version = "1.0"; // バージョン

        public clsResponse Response { get; set; }   // response(API応答)

        /// <summary>
        /// XmlIgnore keeps ApiURL out of the XML; it is resolved on each read through
        /// LabeledEnumAttribute.GetLabel for the group_get entry.
        /// </summary>
        [XmlIgnore]
        public string ApiURL
        {
            get
            {
                return DataAccessBase.LabeledEnumAttribute.GetLabel(DataAccessBase.URL_API_ENTRY.group_get);
            }
        }

        /// <summary>
        /// Filled from GroupInfo children of the wrapper element; it is null if the reply has no
        /// wrapper.
        /// </summary>
        [XmlArrayItem("GroupInfo")]
		public List<clsGroupInfo> GroupInfoList { get; set; }	// GroupInfo(グループ情報)
        /// <summary>グループ情報リストを一定のルールでソートする　 </summary>
        public void sortGroupInfo()
        {
            // A null list is left untouched; otherwise List.Sort reorders the same list object in
            // place, using each group's compareTo, and that object is stored back. List.Sort is
            // not stable, so groups that compare equal may change places.
            List<clsGroupInfo> list = this.GroupInfoList;
            if (list != null)
            {
                list.Sort((x, y) => x.compareTo(y));
                this.GroupInfoList = list;
            }
        }
    }
}
