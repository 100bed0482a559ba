using System.Xml.Serialization;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// VPNサーバ情報
    /// </summary>
    public class clsVpnServerInfo
    {
        /// <summary>
        /// ホスト名
        /// </summary>
        public string HostName { get; set; }
        /// <summary>
        /// ポート番号
        /// </summary>
        public string PortNo { get; set; }
        /// <summary>
        /// ハブ名
        /// </summary>
        public string HubName { get; set; }
        /// <summary>
        /// CA
        /// </summary>
        public string CA { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsVpnServerInfo()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vpnServerInfo">VPNサーバ情報</param>
        public clsVpnServerInfo(clsVpnServerInfo vpnServerInfo)
        {
            // A null source leaves all four fields null. clsSubDomainInfo relies on this when it
            // copies a missing VpnServerInfo.
            if (vpnServerInfo != null)
            {
                this.HostName   = vpnServerInfo.HostName;
                this.PortNo     = vpnServerInfo.PortNo;
                this.HubName    = vpnServerInfo.HubName;
                this.CA         = vpnServerInfo.CA;
            }
        }
    }
}
