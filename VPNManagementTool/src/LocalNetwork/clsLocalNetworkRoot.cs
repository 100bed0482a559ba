using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml.Serialization;
using VPNManagementToolLib.Util;

namespace VPNManagementTool.LocalNetwork
{
    /// <summary>
    /// The terminals' local LAN settings of this machine, by domain and sub-domain, kept in
    /// LocalNetwork.xml beside the program.
    /// </summary>
    public class clsLocalNetworkRoot
    {
        private const string FILE_NAME = "LocalNetwork.xml";

        private static clsLocalNetworkRoot current;

        public List<clsLocalNetworkSubDomain> subDomains { get; set; }

        public clsLocalNetworkRoot()
        {
            subDomains = new List<clsLocalNetworkSubDomain>();
        }

        private static string FilePath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), FILE_NAME); }
        }

        /// <summary>
        /// Reads the saved settings (an empty root when there is no file or it can't be read);
        /// saveLocalNetwork writes this root.
        /// </summary>
        public static clsLocalNetworkRoot loadLocalNetwork()
        {
            current = new clsLocalNetworkRoot();
            try
            {
                if (File.Exists(FilePath))
                {
                    using (FileStream stream = File.OpenRead(FilePath))
                    {
                        current = (clsLocalNetworkRoot)new XmlSerializer(typeof(clsLocalNetworkRoot)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]loadLocalNetwork", ex);
            }
            return current;
        }

        /// <summary>
        /// Writes the loaded root to the file; false when it can't be written.
        /// </summary>
        public static bool saveLocalNetwork()
        {
            try
            {
                using (FileStream stream = File.Create(FilePath))
                {
                    new XmlSerializer(typeof(clsLocalNetworkRoot)).Serialize(stream, current ?? new clsLocalNetworkRoot());
                }
                return true;
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]saveLocalNetwork", ex);
                return false;
            }
        }

        /// <summary>
        /// Keeps the terminal's setting, replacing the one it had.
        /// </summary>
        public void setLocalNetwork(string domainName, long subDomainId, clsVpnTerm vpnTerm)
        {
            clsLocalNetworkSubDomain subDomain = subDomains.Find(s => s.domainName == domainName && s.subDomainId == subDomainId);
            if (subDomain == null)
            {
                subDomain = new clsLocalNetworkSubDomain { domainName = domainName, subDomainId = subDomainId };
                subDomains.Add(subDomain);
            }
            subDomain.vpnTerms.RemoveAll(t => t.activeId == vpnTerm.activeId);
            subDomain.vpnTerms.Add(vpnTerm);
        }

        /// <summary>
        /// True for a mask of contiguous ones from the top bit.
        /// </summary>
        public static bool isValidSubnetMask(IPAddress mask)
        {
            byte[] bytes = mask.GetAddressBytes();
            if (bytes.Length != 4) { return false; }
            uint value = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            uint inverted = ~value;
            return value != 0 && (inverted & (inverted + 1)) == 0;
        }

        /// <summary>
        /// False for an unspecified, broadcast, loopback or multicast address.
        /// </summary>
        public static bool isValidIpAddress(IPAddress ip)
        {
            byte[] bytes = ip.GetAddressBytes();
            if (bytes.Length != 4) { return false; }
            if (ip.Equals(IPAddress.Any) || ip.Equals(IPAddress.Broadcast)) { return false; }
            return bytes[0] != 127 && bytes[0] < 224;
        }

        /// <summary>
        /// The network address of ip under mask.
        /// </summary>
        public static IPAddress calcNetworkAddress(IPAddress ip, IPAddress mask)
        {
            byte[] address = ip.GetAddressBytes();
            byte[] maskBytes = mask.GetAddressBytes();
            for (int i = 0; i < address.Length; i++)
            {
                address[i] = (byte)(address[i] & maskBytes[i]);
            }
            return new IPAddress(address);
        }
    }

    /// <summary>
    /// The settings of one sub-domain's terminals.
    /// </summary>
    public class clsLocalNetworkSubDomain
    {
        public string domainName { get; set; }
        public long subDomainId { get; set; }
        public List<clsVpnTerm> vpnTerms { get; set; }

        public clsLocalNetworkSubDomain()
        {
            vpnTerms = new List<clsVpnTerm>();
        }
    }
}
