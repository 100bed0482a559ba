using System.Xml.Serialization;
using System.Threading;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Address class
    /// </summary>
    public class clsAddress
    {
        /// <summary>
        /// Postal Code
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public string StateOrProvince { get; set; }

        /// <summary>
        /// City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        public string Town { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Country Field
        /// </summary>
        [XmlIgnore]
        public string Country
        {
            // This value is computed and marked XmlIgnore, so only CountryNameJP and CountryNameEN
            // are written to and read from XML.
            get
            {
                // The UI culture of the calling thread decides, not CurrentCulture. Only the exact
                // name "ja-JP" selects Japanese, and "ja" or any other culture falls back to
                // English.
                switch (Thread.CurrentThread.CurrentUICulture.Name)
                {
                    case "ja-JP": return CountryNameJP;
                    case "en-US": return CountryNameEN;
                    default: return CountryNameEN;
                }
            }
        }

        /// <summary>
        /// Japanese
        /// </summary>
        public string CountryNameJP { get; set; }

        /// <summary>
        /// English
        /// </summary>
        public string CountryNameEN { get; set; }

        /// <summary>
        /// Constructor.
        /// Address class
        /// </summary>
        public clsAddress()
        {
        }

        /// <summary>
        /// Constructor.
        /// Address class
        /// </summary>
        /// <param name="address">Address Information class</param>
        public clsAddress(clsAddress address)
        {
            // A null source leaves every field null instead of throwing.
            if (address != null)
            {
                ZipCode = address.ZipCode;
                StateOrProvince = address.StateOrProvince;
                City = address.City;
                Town = address.Town;
                CountryCode = address.CountryCode;
                CountryNameJP = address.CountryNameJP;
                CountryNameEN = address.CountryNameEN;
            }
        }
    }
}
