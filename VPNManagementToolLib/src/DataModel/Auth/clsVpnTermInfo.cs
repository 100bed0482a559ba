/*
 * Describes one VPN terminal: its active ID, addressing, node credentials, up to two LAN ranges,
 * MAC, registration state, display order, sub-domain and group. IpAddressType and RegistType are
 * enum views over private strings, and XmlSerializer reads and writes only the string properties.
 * Instances compare equal through IEquatable by ActiveId alone. The copy constructor builds a
 * separate copy, including a new sub-domain object.
 */
using System;
using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPN端末情報
    /// </summary>
    public class clsVpnTermInfo : IEquatable<clsVpnTermInfo>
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
        /// 登録状態
        /// </summary>
        public enum enumRegistType
        {
            /// <summary>
            /// 仮登録
            /// </summary>
            ProvisionalRegist = 0,
            /// <summary>
            /// 本登録
            /// </summary>
            ConfirmRegist = 1,
            /// <summary>
            /// 直接登録
            /// </summary>
            DirectRegist = 2,
            /// <summary>
            /// 変更登録
            /// </summary>
            ModifyRegist = 9
        }

        /// <summary>
        /// アクティブID
        /// </summary>
        public string ActiveId { get; set; }

        /// <summary>
        /// Raw text behind IpAddressType. It may hold any string received from the XML.
        /// </summary>
        private string m_IpAddressType;
        /// <summary>
        /// IPアドレス取得タイプ
        /// </summary>
        [XmlIgnore]
        public enumIpAddressType IpAddressType
        {
            get
            {
                // Missing or non-numeric text gives 0, which returns Dhcp.
                int value;
                int.TryParse(m_IpAddressType, out value);
                return (enumIpAddressType)value;
            }
            set
            {
                // Dhcp is stored as "0" and StaticIp as "1".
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
                // Emitted as the IpAddressType element.
                return m_IpAddressType;
            }
            set
            {
                // Stored without validation.
                m_IpAddressType = value;
            }
        }
        /// <summary>
        /// IPアドレス
        /// </summary>
        public string IpAddress { get; set; }
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public string SubnetMask { get; set; }
        /// <summary>
        /// ノードID
        /// </summary>
        public string NodeId { get; set; }
        /// <summary>
        /// ノードパスワード
        /// </summary>
        public string NodePasswd { get; set; }
        /// <summary>
        /// 端末名
        /// </summary>
        public string TermName { get; set; }
        /// <summary>
        /// LANアドレス
        /// </summary>
        public string LanAddress { get; set; }
        /// <summary>
        /// LANサブネットマスク
        /// </summary>
        public string LanSubnetMask { get; set; }
        /// <summary>
        /// LANアドレス2
        /// </summary>
        public string LanAddress2 { get; set; }
        /// <summary>
        /// LANサブネットマスク2
        /// </summary>
        public string LanSubnetMask2 { get; set; }
        /// <summary>
        /// ブロードキャストアドレス
        /// </summary>
        public string BroadcastAddress { get; set; }
        /// <summary>
        /// MACアドレス
        /// </summary>
        public string MAC { get; set; }

        /// <summary>
        /// Raw text behind RegistType. Numbers other than 0, 1, 2 and 9 still parse and cast to an
        /// unnamed enum value.
        /// </summary>
        private string m_RegistType;
        /// <summary>
        /// 登録状態
        /// </summary>
        [XmlIgnore]
        public enumRegistType RegistType
        {
            get
            {
                // Example: "9" gives ModifyRegist, while "abc" or null gives ProvisionalRegist.
                int value;
                int.TryParse(m_RegistType, out value);
                return (enumRegistType)value;
            }
            set
            {
                // ModifyRegist is stored as "9".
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
                // Emitted as the RegistType element.
                return m_RegistType;
            }
            set
            {
                // Stored without validation; RegistType interprets it on read.
                m_RegistType = value;
            }
        }
        /// <summary>
        /// 表示順序
        /// </summary>
        public string DispOrder { get; set; }
        /// <summary>
        /// サブドメイン情報
        /// </summary>
        public clsSubDomainInfo SubDomainInfo { get; set; }
        /// <summary>
        /// グループ番号
        /// </summary>
        public string GroupNo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsVpnTermInfo()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnTermInfo">VPN端末情報</param>
        public clsVpnTermInfo(clsVpnTermInfo vpnTermInfo)
        {
            // A null source leaves every property null, including SubDomainInfo.
            if (vpnTermInfo != null)
            {
                this.ActiveId           = vpnTermInfo.ActiveId;
                // String fields are copied only when set, so a null source value stays null here.
                if (vpnTermInfo.m_IpAddressType != null) {
                    this.m_IpAddressType    = String.Copy(vpnTermInfo.m_IpAddressType);
                }
                this.IpAddress          = vpnTermInfo.IpAddress;
                this.SubnetMask         = vpnTermInfo.SubnetMask;
                this.NodeId             = vpnTermInfo.NodeId;
                // NodePasswd is copied along with the rest, so the copy carries the node
                // credentials too.
                this.NodePasswd         = vpnTermInfo.NodePasswd;
                this.TermName           = vpnTermInfo.TermName;
                this.LanAddress         = vpnTermInfo.LanAddress;
                this.LanSubnetMask      = vpnTermInfo.LanSubnetMask;
                this.LanAddress2        = vpnTermInfo.LanAddress2;
                this.LanSubnetMask2     = vpnTermInfo.LanSubnetMask2;
                this.BroadcastAddress   = vpnTermInfo.BroadcastAddress;
                this.MAC                = vpnTermInfo.MAC;
                if (vpnTermInfo.m_RegistType != null) {
                    this.m_RegistType       = String.Copy(vpnTermInfo.m_RegistType);
                }
                this.DispOrder          = vpnTermInfo.DispOrder;
                // A new clsSubDomainInfo is always created. The copy never shares the source's
                // sub-domain object, and its SubDomainInfo is non-null even when the source's was
                // null.
                this.SubDomainInfo      = new clsSubDomainInfo(vpnTermInfo.SubDomainInfo);
                this.GroupNo            = vpnTermInfo.GroupNo;
            }
        }

        /// <summary>
        /// アクティブIDで等価判定を行う
        /// </summary>
        /// <param name="other">比較対象</param>
        /// <returns></returns>
        public bool Equals(clsVpnTermInfo other)
        {
            // Two terms match when their ActiveId values are equal by ordinal comparison,
            // including when both are null; other fields are ignored.
            // EqualityComparer<clsVpnTermInfo>.Default uses this method, so List<T>.Contains,
            // IndexOf and Remove match terms by ActiveId.
            return other != null && String.Equals(this.ActiveId, other.ActiveId);
        }
    }
}
