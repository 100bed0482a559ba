/*
 * Prepares the local VPN client in three steps. First it finds the virtual NIC's name and MAC
 * address. Then it resolves that NIC's interface number from the MAC through RouteDA, which is why
 * that step must come second. Last, it registers the supplied CA certificates through CertAddDA.
 * The NIC name, MAC and interface number reach the caller through the out parameters.
 */
using System.Collections.Generic;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
    class clsVpnClientInitDA :DataAccessBase
    {
        public clsVpnClientInitDA(clsVpnAccessInfo vpnAccessInfo) :
            base(vpnAccessInfo)
        {

        }

        //======================================================================
        /// <summary>
        /// VPNクライアントの初期化を行う
        /// </summary>
        /// <param name="CAList"></param>
        /// <param name="NicName"></param>
        /// <param name="MACAddress"></param>
        /// <param name="NicIFNumber"></param>
        //======================================================================
        public void Initialize(List<string> CAList,out string NicName, out string MACAddress, out int NicIFNumber)
        {
            NicName = null;
            MACAddress = null;
            NicIFNumber = -1;

            NicListDA nl = new NicListDA(_vpnAccessInfo);
            nl.GetNicInfo(out NicName,out MACAddress);

            RouteDA rda=new RouteDA(_vpnAccessInfo);
            NicIFNumber = rda.GetNicIFNumberByAPI(MACAddress);

            CertAddDA cda = new CertAddDA(_vpnAccessInfo);
            cda.AddCert(CAList);
        }
    }
}
