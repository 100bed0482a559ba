using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using VPNManagementToolLib.Util;
using System.Net;

namespace VPNManagementToolLib.DataModel.VPN
{
    /// <summary>
    /// VPN environment setting class.
    /// </summary>
    internal class clsVpnAccessInfo
    {
        //****************************************************************************
        // Member variable.
        //****************************************************************************
        #region Member variable
        /// <summary>
        /// Deployed directory path of Command Utility
        /// </summary>
        public string vpncmdDeployDirectoryPath = null;

        /// <summary>
        /// VLAN adapter name name (virtual network card name)
        /// </summary>
        public string vlanAdapterName = null;

        /// <summary>
        /// Virtual network card IF number
        /// </summary>
        public int NicIFNumber = -1;

        /// <summary>
        /// Virtual network card name (friendly name)
        /// </summary>
        public string NicName = null;

        /// <summary>
        /// Virtual network card MAC address
        /// </summary>
        public string NicMACAddress = null;

        /// <summary>
        /// Account connection password
        /// </summary>
        public string vpnclientConnectionPassword = null;
        #endregion Member variable

        //****************************************************************************
        // Command retry
        //****************************************************************************
        /// <summary>
        /// Default value commands retry count
        /// </summary>
        public const int DEFAULT_COMMAND_RETRY_COUNT = 3;

        /// <summary>
        /// Default value commands retry interval
        /// </summary>
        public const int DEFAULT_COMMAND_RETRY_INTERVAL_MS = 1000;

        /// <summary>
        /// Command retry count
        /// </summary>
        public int CommandRetryCount = DEFAULT_COMMAND_RETRY_COUNT;

        /// <summary>
        /// Command retry interval (MS)
        /// </summary>
        public int CommandRetryIntervalMS = DEFAULT_COMMAND_RETRY_INTERVAL_MS;
    }

    /// <summary>
    /// Exception of the account is connected.
    /// </summary>
    public class AccountConnectException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account is connected.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountConnectException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is connected.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountConnectException(string message, Exception innerException) : base(message,innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is connected.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountConnectException(Exception innerException) : base(null,innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account is created.
    /// </summary>
    public class AccountCreateException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account is created.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountCreateException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is created.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountCreateException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is created.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountCreateException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account is deleted.
    /// </summary>
    public class AccountDeleteException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account is deleted.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountDeleteException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is deleted.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountDeleteException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is deleted.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountDeleteException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account is disconnected.
    /// </summary>
    public class AccountDisconnectException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account is disconnected.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountDisconnectException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is disconnected.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountDisconnectException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is disconnected.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountDisconnectException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account is nic set.
    /// </summary>
    public class AccountNicSetException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account is nic set.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountNicSetException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is nic set.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountNicSetException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account is nic set.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountNicSetException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account password is set.
    /// </summary>
    public class AccountPasswordSetException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account password is set.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountPasswordSetException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account password is set.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountPasswordSetException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account password is set.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountPasswordSetException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of proxy HTTP.
    /// </summary>
    public class AccountProxyHttpException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of proxy HTTP.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountProxyHttpException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of proxy HTTP.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountProxyHttpException(string message, Exception innerException)
            : base(message, innerException) { }
    
        /// <summary>
        /// Constructor.
        /// Exception of proxy HTTP.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountProxyHttpException(Exception innerException)
            : base(null, innerException) { }
    }

    /// <summary>
    /// Exception of the account server certificate check is enabled.
    /// </summary>
    public class AccountServerCertEnableException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account server certificate check is enabled.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountServerCertEnableException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account server certificate check is enabled.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountServerCertEnableException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account server certificate check is enabled.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountServerCertEnableException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of the account status is acquired.
    /// </summary>
    public class AccountStatusGetException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of the account status is acquired.
        /// </summary>
        /// <param name="message">Exception information</param>
        public AccountStatusGetException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of the account status is acquired.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountStatusGetException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of the account status is acquired.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public AccountStatusGetException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception hash value is additional.
    /// </summary>
    public class CertAddException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception hash value is additional.
        /// </summary>
        /// <param name="message">Exception information</param>
        public CertAddException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception hash value is additional.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public CertAddException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception hash value is additional.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public CertAddException(Exception innerException) : base(null, innerException)
        {

        }
    }

    #region VPN connect Info.

    /// <summary>
    /// VPN connect Info.
    /// </summary>
    [XmlRoot("VpnConnectInfo")]
    public class clsVpnConnectInfo
    {
        /// <summary>
        /// File name of VPN connect Info.
        /// </summary>
        public const string FILE_NAME = "VpnConnectInfo.bin";

        /// <summary>
        /// Constructor.
        /// VPN connect Info.
        /// </summary>
        public clsVpnConnectInfo()
        {
            // The default is no proxy. XmlSerializer writes no element for a null ProxyInfo, and a
            // file without one leaves it null, so callers must test for null before calling
            // GetProxyUrl.
            ProxyInfo = null;
            // Created here so the list is never null after construction. A file with no
            // RouteInfoList element deserializes to an empty list.
            RouteInfoList = new List<clsRouteInfo>();
        }

        /// <summary>
        /// Sub-domain ID
        /// </summary>
        public string SubDomainId { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Account name
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// VPN server host 
        /// </summary>
        public string VpnServerHost { get; set; }

        /// <summary>
        /// Proxy server Information class.
        /// </summary>
        public clsProxyInfo ProxyInfo { get; set; }

        /// <summary>
        /// Virtual HUB name
        /// </summary>
        public string HubName { get; set; }

        /// <summary>
        /// NIC friendly name
        /// </summary>
        public string NicName { get; set; }

        /// <summary>
        /// MAC address
        /// </summary>
        public string MACAddress { get; set; }

        /// <summary>
        /// List of Route Information class.
        /// </summary>
        [XmlArrayItem("RouteInfo")]
        public List<clsRouteInfo> RouteInfoList { get; set; }

        /// <summary>
        /// Route Information class.
        /// </summary>
        public class clsRouteInfo
        {
            /// <summary>
            /// It whether to add to Route
            /// </summary>
            private bool m_IsAddRoute = false;

            /// <summary>
            /// It whether to add to Route
            /// </summary>
            public bool IsAddRoute
            {
                // A route read from a file with no IsAddRoute element keeps the default false.
                get { return m_IsAddRoute; }
                set { m_IsAddRoute = value; }
            }

            /// <summary>
            /// Destination
            /// </summary>
            public string Destination { get; set; }

            /// <summary>
            /// Net mask
            /// </summary>
            public string Netmask { get; set; }

            /// <summary>
            /// Gateway
            /// </summary>
            public string Gateway { get; set; }

            /// <summary>
            /// NIC interface number
            /// </summary>
            public int NicIFNumber { get; set; }

            /// <summary>
            /// Get the network destination of.
            /// </summary>
            /// <returns>Network address, or empty string if it cannot be calculated</returns>
            public string GetNetworkDestination()
            {
                IPAddress destinationIP = null;
                IPAddress netmaskIP = null;

                // TryParse returns false for null or malformed text, so a missing Destination or
                // Netmask yields the empty string. It also accepts IPv6 text and short numeric
                // forms, so a successful parse does not prove a dotted IPv4 value.
                if (IPAddress.TryParse(Destination, out destinationIP) &&
                    IPAddress.TryParse(Netmask, out netmaskIP))
                {
                    IPAddress networkIPAddress = calcNetworkAddress(destinationIP, netmaskIP);
                    // Null here means the two addresses have different byte lengths, such as an
                    // IPv4 destination with an IPv6 mask. That case also falls through to the
                    // empty string.
                    if (networkIPAddress != null)
                    {
                        return networkIPAddress.ToString();
                    }
                }

                // Failure gives the empty string, never null, so callers test for an empty result.
                return "";
            }

            /// <summary>
            /// Net calculating network address of mask.
            /// </summary>
            /// <param name="address">IP address</param>
            /// <param name="subnetMask">Subnet mask</param>
            /// <returns>Network address, or null if the address lengths differ</returns>
            public static IPAddress calcNetworkAddress(IPAddress address, IPAddress subnetMask)
            {
                // Neither argument is checked, so a null address or mask throws
                // NullReferenceException here.
                byte[] ip = address.GetAddressBytes();
                // IPv4 values give 4 bytes and IPv6 values give 16.
                byte[] mask = subnetMask.GetAddressBytes();

                // Only the byte lengths are compared. The mask is not checked for being a
                // contiguous prefix, so any bit pattern is applied as given.
                if (ip.Length == mask.Length)
                {
                    for (int intInloop = 0; intInloop < ip.Length; intInloop++)
                    {
                        // Each byte keeps only the bits set in the mask. A byte of 25 with mask
                        // byte 0 becomes 0. A byte of 200 (11001000) with mask byte 240 (11110000)
                        // becomes 192 (11000000).
                        ip[intInloop] = (byte)(ip[intInloop] & mask[intInloop]);
                    }

                    // The result has the same family as the inputs because the array length does
                    // not change.
                    return new IPAddress(ip);
                }

                // Mismatched lengths return null rather than throwing.
                return null;
            }
        }
    }
    #endregion VPN connect Info.

    #region VPN connect Info exception.

    /// <summary>
    /// Exception of VPN connect.
    /// </summary>
    public class clsInitVPNClientException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of VPN connect.
        /// </summary>
        /// <param name="message">Exception information</param>
        public clsInitVPNClientException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of VPN connect.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public clsInitVPNClientException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of VPN connect.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public clsInitVPNClientException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception of NIC list.
    /// </summary>
    public class NicListException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception of NIC list.
        /// </summary>
        /// <param name="message">Exception information</param>
        public NicListException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception of NIC list.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public NicListException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception of NIC list.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public NicListException(Exception innerException) : base(null, innerException)
        {

        }
    }

    /// <summary>
    /// Exception when it fails to create a routing table.
    /// </summary>
    public class RouteException : Exception
    {
        /// <summary>
        /// Constructor.
        /// Exception when it fails to create a routing table.
        /// </summary>
        /// <param name="message">Exception information</param>
        public RouteException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// Exception when it fails to create a routing table.
        /// </summary>
        /// <param name="message">Exception information</param>
        /// <param name="innerException">Exception information(inner)</param>
        public RouteException(string message, Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructor.
        /// Exception when it fails to create a routing table.
        /// </summary>
        /// <param name="innerException">Exception information(inner)</param>
        public RouteException(Exception innerException) : base(null, innerException)
        {

        }
    }
    #endregion VPN connect Info exception.
}
