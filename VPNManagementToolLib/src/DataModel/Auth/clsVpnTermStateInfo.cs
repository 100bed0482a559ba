using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPN端末の状態情報
    /// </summary>
    public class clsVpnTermStateInfo
    {
        /// <summary>
        /// VPN接続状態
        /// </summary>
        public enum enumVpnState
        {
            /// <summary>
            /// オフライン
            /// </summary>
            Offline = 0,
            /// <summary>
            /// オンライン
            /// </summary>
            Online = 1
        }

        /// <summary>
        /// アクティブID
        /// </summary>
        public string ActiveId { get; set; }
        /// <summary>
        /// IPアドレス
        /// </summary>
        public string IpAddress { get; set; }
        /// <summary>
        /// グローバルIPアドレス
        /// </summary>
        public string GlobalIpAddress { get; set; }
        /// <summary>
        /// 送信バイト数
        /// </summary>
        public string SendBytes { get; set; }
        /// <summary>
        /// 受信バイト数
        /// </summary>
        public string RecvBytes { get; set; }
        /// <summary>
        /// セッション開始時刻
        /// </summary>
        public string SessionStartTime { get; set; }
        /// <summary>
        /// 最終認証時刻
        /// </summary>
        public string LastAuthTime { get; set; }
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public string SubnetMask { get; set; }

        /// <summary>
        /// This is the backing text for VpnState. Only VpnStateString is serialized, under the
        /// element name VpnState.
        /// </summary>
        private string m_VpnState;
        /// <summary>
        /// VPN接続状態
        /// </summary>
        [XmlIgnore]
        public enumVpnState VpnState
        {
            get
            {
                int value;
                // Missing, empty or non-numeric text reads as Offline (0). Unknown numbers are
                // cast unchanged.
                int.TryParse(m_VpnState, out value);
                return (enumVpnState)value;
            }
            set
            {
                // The value is stored as integer text, for example Online becomes "1", which is
                // what the XML element carries.
                m_VpnState = ((int)value).ToString();
            }
        }
        /// <summary>
        /// VPN接続状態を文字列で取得or設定する項目（シリアライズ用）
        /// </summary>
        [XmlElement("VpnState")]
        public string VpnStateString
        {
            get
            {
                // The raw text is returned unvalidated, so it can differ from what VpnState
                // reports.
                return m_VpnState;
            }
            set
            {
                m_VpnState = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsVpnTermStateInfo()
        {

        }
    }
}
