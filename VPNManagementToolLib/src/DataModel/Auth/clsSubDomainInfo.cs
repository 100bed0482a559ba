/*
 * Describes a sub-domain: its VirtualHub address settings, DHCP range, assigned terminal, VPN
 * server and area. SubDomainType and RegistType are enum views over private strings. XmlSerializer
 * reads and writes only the *String properties, and the enum getters parse those strings on every
 * call. The copy constructor copies the scalar values and builds new nested objects from the
 * source's nested objects.
 */
using System;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// サブドメインの情報
    /// </summary>
    public class clsSubDomainInfo
    {
        /// <summary>
        /// サブドメインタイプ
        /// </summary>
        public enum enumSubDomainType
        {
            /// <summary>
            /// Default
            /// </summary>
            Default = 0,
            /// <summary>
            /// Add
            /// </summary>
            Add = 1
        }
        /// <summary>
        /// 登録状態
        /// </summary>
        public enum enumRegistType
        {
            /// <summary>
            /// 仮登録
            /// </summary>
            InterimRegist = 0,
            /// <summary>
            /// 本登録
            /// </summary>
            ConfirmRegist = 1,
            /// <summary>
            /// 直接登録
            /// </summary>
            DirectRegist = 2
        }

        /// <summary>
        /// サブドメインID
        /// </summary>
        public string SubDomainId { get; set; }

        // DataContractJsonSerializerではenum値を利用できないため、intとの相互変換を行うプロパティを用意
        private string m_SubDomainType;
        /// <summary>
        /// サブドメインタイプ
        /// </summary>
        [XmlIgnore]
        public enumSubDomainType SubDomainType {
            get {
                // The string is parsed on every read. Null, empty or non-numeric text makes
                // TryParse leave 0, so the getter returns Default. A number such as "5" is cast
                // through and yields an enum value with no named member.
                int value;
                int.TryParse(m_SubDomainType, out value);
                return (enumSubDomainType)value;
            }
            set {
                // Stores the decimal value, e.g. Add becomes "1", so SubDomainTypeString then
                // reads "1".
                m_SubDomainType = ((int)value).ToString();
            }
        }
        /// <summary>
        /// サブドメインタイプを文字列で取得or設定する項目（シリアライズ用）
        /// </summary>
        [XmlElement("SubDomainType")]
        public string SubDomainTypeString
        {
            // Serialized as the SubDomainType element. Returns the stored text unchanged, or null
            // if it was never set.
            get
            {
                return m_SubDomainType;
            }
            set
            {
                // Accepts any text without checking; the enum getter interprets it later.
                m_SubDomainType = value;
            }
        }

        // DataContractJsonSerializerではenum値を利用できないため、intとの相互変換を行うプロパティを用意
        private string m_RegistType;
        /// <summary>
        /// 登録状態
        /// </summary>
        [XmlIgnore]
        public enumRegistType RegistType
        {
            get
            {
                int value;
                // Unparsable or missing text gives 0, i.e. InterimRegist; "2" gives DirectRegist.
                int.TryParse(m_RegistType, out value);
                return (enumRegistType)value;
            }
            set
            {
                // ConfirmRegist is stored as "1".
                m_RegistType = ((int)value).ToString();
            }
        }
        /// <summary>
        /// 登録状態を文字列で取得or設定する項目（シリアライズ用）
        /// </summary>
        [XmlElement("RegistType")]
        public string RegistTypeString
        {
            get
            {
                // The raw text behind RegistType, serialized as the RegistType element.
                return m_RegistType;
            }
            set
            {
                m_RegistType = value;
            }
        }
        /// <summary>
        /// サブドメイン名称
        /// </summary>
        public string SubDomainName { get; set; }
        /// <summary>
        /// VirtualHub用IPアドレス
        /// </summary>
        public string VirtHubIpAddress { get; set; }
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public string SubnetMask { get; set; }
        /// <summary>
        /// DHCPでIPアドレスを取得する端末数
        /// </summary>
        public string DhcpCount { get; set; }
        /// <summary>
        /// DHCPで取得するIPアドレスの開始アドレス
        /// </summary>
        public string DhcpStartIpAddress { get; set; }
        /// <summary>
        /// 表示順序
        /// </summary>
        public string DispOrder { get; set; }
        /// <summary>
        /// ユーザに割り当てた端末情報
        /// </summary>
        public clsUserTermInfo UserTermInfo { get; set; }
        /// <summary>
        /// VPNサーバ情報
        /// </summary>
        public clsVpnServerInfo VpnServerInfo { get; set; }
        /// <summary>
        /// VPN提供エリア
        /// </summary>
        public clsVpnArea VpnArea { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsSubDomainInfo()
        {
            
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="subDomainInfo">サブドメイン情報</param>
        public clsSubDomainInfo(clsSubDomainInfo subDomainInfo)
        {
            // A null source leaves every property unset, including the nested ones.
            if (subDomainInfo != null)
            {
                this.SubDomainId            = subDomainInfo.SubDomainId;
                // The string fields are copied only when set. A null source value leaves this one
                // null, and the enum getter then returns 0.
                if (subDomainInfo.m_SubDomainType != null) {
                    this.m_SubDomainType        = String.Copy(subDomainInfo.m_SubDomainType);
                }
                if (subDomainInfo.m_RegistType != null) {
                    this.m_RegistType           = String.Copy(subDomainInfo.m_RegistType);
                }
                this.SubDomainName          = subDomainInfo.SubDomainName;
                this.VirtHubIpAddress       = subDomainInfo.VirtHubIpAddress;
                this.SubnetMask             = subDomainInfo.SubnetMask;
                this.DhcpCount              = subDomainInfo.DhcpCount;
                this.DhcpStartIpAddress     = subDomainInfo.DhcpStartIpAddress;
                this.DispOrder              = subDomainInfo.DispOrder;
                // New nested objects are created even when the source's are null. For
                // clsUserTermInfo and clsVpnServerInfo a null argument yields an empty instance,
                // so the copy's UserTermInfo and VpnServerInfo are non-null.
                this.UserTermInfo           = new clsUserTermInfo(subDomainInfo.UserTermInfo);
                this.VpnServerInfo          = new clsVpnServerInfo(subDomainInfo.VpnServerInfo);
                // VpnArea is likewise always assigned a new clsVpnArea built from the source's
                // value.
                this.VpnArea                = new clsVpnArea(subDomainInfo.VpnArea);
            }
        }
    }
}
