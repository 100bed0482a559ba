namespace VPNManagementToolLib.DataModel.Auth
{
    #region Domain Info

    /// <summary>
    /// Domain Info.
    /// </summary>
    public class clsDomainInfo
    {
        /// <summary>
        /// Japanese value
        /// </summary>
        public const string DOMAIN_LANGMODE_JA = "ja";

        /// <summary>
        /// English value
        /// </summary>
        public const string DOMAIN_LANGMODE_EN = "en";

        /// <summary>
        /// Domain Name
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Company Name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Telephone number
        /// </summary>
        public string TelNo { get; set; }

        /// <summary>
        /// Domain administrator ID
        /// </summary>
        public string AdminUserId { get; set; }

        /// <summary>
        /// Administrator password
        /// </summary>
        public string AdminUserPasswd { get; set; }

        /// <summary>
        /// Organizational name of the administrator
        /// </summary>
        public string AdminBelongsName { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// LanguageMode
        /// ja or en
        /// </summary>
        public string LanguageMode { get; set; }

        /// <summary>
        /// Administrator name 
        /// </summary>
        public string AdminFullName { get; set; }

        /// <summary>
        /// Administrator e-mail address 
        /// </summary>
        public string AdminEmail { get; set; }

        /// <summary>
        /// Place of purchase
        /// </summary>
        public string PlaceOfPurchase { get; set; }

        /// <summary>
        /// Create Date
        /// </summary>
        public string CreateDate { get; set; }

        /// <summary>
        /// Modify Date
        /// </summary>
        public string ModifyDate { get; set; }

        /// <summary>
        /// Disp Order
        /// </summary>
        public string DispOrder { get; set; }

        /// <summary>
        /// Address class.
        /// </summary>
        public clsAddress Address { get; set; }

        /// <summary>
        /// License Info.
        /// </summary>
        public clsLicenseInfo LicenseInfo { get; set; }

        /// <summary>
        /// VPN area class.
        /// </summary>
        public clsVpnArea VpnArea { get; set; }

        /// <summary>
        /// Constructor.
        /// Domain Info.
        /// </summary>
        public clsDomainInfo()
        {

        }

        /// <summary>
        /// Constructor.
        /// Domain Info.
        /// </summary>
        /// <param name="domainInfo">Domain Information class.</param>
        public clsDomainInfo(clsDomainInfo domainInfo)
        {
            // A null source leaves every member null, including Address, LicenseInfo and VpnArea.
            if (domainInfo != null)
            {
                DomainName = domainInfo.DomainName;
                CompanyName = domainInfo.CompanyName;
                TelNo = domainInfo.TelNo;
                AdminUserId = domainInfo.AdminUserId;
                AdminUserPasswd = domainInfo.AdminUserPasswd;
                AdminBelongsName = domainInfo.AdminBelongsName;
                Token = domainInfo.Token;
                LanguageMode = domainInfo.LanguageMode;
                AdminFullName = domainInfo.AdminFullName;
                AdminEmail = domainInfo.AdminEmail;
                PlaceOfPurchase = domainInfo.PlaceOfPurchase;
                CreateDate = domainInfo.CreateDate;
                ModifyDate = domainInfo.ModifyDate;
                DispOrder = domainInfo.DispOrder;
                // Unlike the string members, nested objects are rebuilt as new instances, so
                // changing the copy's Address does not touch the source. The clsAddress copy
                // constructor accepts null, so Address is non-null here even when the source's is
                // null, with all its fields null.
                Address = new clsAddress(domainInfo.Address);
                // This is always a new instance, so LicenseInfo is never null after copying a
                // non-null source.
                LicenseInfo = new clsLicenseInfo(domainInfo.LicenseInfo);
                // As with Address, a null VpnArea in the source becomes an empty clsVpnArea rather
                // than null. Code that treats a null VpnArea as absent will see it as present
                // after a copy.
                VpnArea = new clsVpnArea(domainInfo.VpnArea);
            }
        }
    }
    #endregion Domain Info
}
