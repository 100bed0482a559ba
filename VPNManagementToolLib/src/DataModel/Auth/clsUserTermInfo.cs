/*
 * Describes the terminal settings assigned to a user: IP address type, address, subnet mask and
 * VirtualHub state. IpAddressType is an enum view over a private string, which XmlSerializer
 * handles through IpAddressTypeString. The copy constructor copies every property from another
 * instance.
 */
using System;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ユーザに割り当てた端末情報
    /// </summary>
    public class clsUserTermInfo
    {
        /// <summary>
        /// IPアドレス取得タイプ
        /// </summary>
        public enum enumIpAddressType
        {
            /// <summary>
            /// DHCP　
            /// </summary>
            Dhcp = 0,
            /// <summary>
            /// 固定　
            /// </summary>
            StaticIp = 1
        }

        /// <summary>
        /// VirtualHub作成状態
        /// </summary>
        public enum enumVirtHubState
        {
            /// <summary>
            /// 作成完了
            /// </summary>
            Complete = 0,
            /// <summary>
            /// 作成待ち
            /// </summary>
            Regist = 1,
            /// <summary>
            /// パスワード変更
            /// </summary>
            ModifyPassword = 3,
            /// <summary>
            /// 作成時にエラー発生
            /// </summary>
            Error = 99
        }
        
        /// <summary>
        /// ユーザID
        /// </summary>
        public string UserId { get; set; }
        
        // DataContractJsonSerializerではenum値を利用できないため、intとの相互変換を行うプロパティを用意
        private string m_IpAddressType;
        /// <summary>
        /// IPアドレス取得タイプ
        /// </summary>
        [XmlIgnore]
        public enumIpAddressType IpAddressType
        {
            get
            {
                int value;
                // Null or non-numeric text gives 0, so the getter returns Dhcp; "1" returns
                // StaticIp.
                int.TryParse(m_IpAddressType, out value);
                return (enumIpAddressType)value;
            }
            set
            {
                // StaticIp is stored as "1" and Dhcp as "0".
                m_IpAddressType = ((int)value).ToString();
            }
        }
        /// <summary>
        /// IPアドレス取得タイプを文字列で取得or設定する項目（シリアライズ用）
        /// </summary>
        [XmlElement("IpAddressType")]
        public string IpAddressTypeString
        {
            get
            {
                // Serialized as the IpAddressType element. This is the raw text, null when unset.
                return m_IpAddressType;
            }
            set
            {
                // Stored without validation; the enum getter interprets it later.
                m_IpAddressType = value;
            }
        }
        
        /// <summary>
        /// 自端末IPアドレス
        /// </summary>
        public string IpAddress { get; set; }
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public string SubnetMask { get; set; }
        /// <summary>
        /// VirtualHub作成状態
        /// </summary>
        public string VirtHubState { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsUserTermInfo()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userTermInfo">ユーザに割り当てた端末情報</param>
        public clsUserTermInfo(clsUserTermInfo userTermInfo)
        {
            // A null source leaves all properties null. clsSubDomainInfo's copy constructor relies
            // on this to get an empty instance.
            if (userTermInfo != null)
            {
                this.UserId         = userTermInfo.UserId;
                // Copied only when set, so a null source value stays null and still reads as Dhcp.
                if (userTermInfo.m_IpAddressType != null) {
                    this.m_IpAddressType= String.Copy(userTermInfo.m_IpAddressType);
                }
                this.IpAddress      = userTermInfo.IpAddress;
                this.SubnetMask     = userTermInfo.SubnetMask;
                // VirtHubState is a plain string, not mapped to enumVirtHubState. Values such as
                // "99" are carried as text and never checked against that enum's members.
                this.VirtHubState   = userTermInfo.VirtHubState;
            }
        }
    }
}
