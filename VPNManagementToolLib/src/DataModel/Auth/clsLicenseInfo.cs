/*
 * License data exchanged as XML. The license type is kept in one private string that two
 * properties share: LicenseTypeString is what XmlSerializer reads and writes, and LicenseType
 * converts that same text to and from enumLicenseType. The copy constructor duplicates every field
 * from another instance.
 */
using System;
using System.Xml.Serialization;


namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ライセンス情報を格納するモデルクラス
    /// </summary>
    public class clsLicenseInfo
    {
        /// <summary>
        /// ライセンス種別のEnum型定義
        /// </summary>
        public enum enumLicenseType
        {
            /// <summary>
            /// フリーライセンス
            /// </summary>
            Free = 0, 
            /// <summary>
            /// バリューライセンス
            /// </summary>
            Value = 1, 
            /// <summary>
            /// シンプルライセンス
            /// </summary>
            Simple = 2, 
            /// <summary>
            /// ワイドライセンス
            /// </summary>
            Wide = 3, 
            /// <summary>
            /// エクストラライセンス
            /// </summary>
            Extra = 4
        }

        /// <summary>
        /// ライセンス種類
        /// </summary>
        private string m_LicenseType; // XMLシリアライズ時のファイル名と紐付きを考慮して、Propertyで定義しなかず変数で対応

        /// <summary>
        /// ライセンス種類(XMLシリアライズ時は無視)
        /// </summary>
        [XmlIgnore]
        public enumLicenseType LicenseType
        {
            get
            {
                // TryParse leaves outValue at 0 when the text is null or not a number, so for
                // example "abc" or a missing element reads as Free.
                int outValue;
                int.TryParse(m_LicenseType, out outValue);

                // The cast does no range check: "3" gives Wide, while "7" gives an enumLicenseType
                // value of 7 that matches none of the named members.
                return (enumLicenseType)outValue;
            }
            set
            {
                // Stores the numeric text of the enum, so Simple is kept as "2"; that is the exact
                // text LicenseTypeString writes to XML.
                m_LicenseType = ((int)value).ToString();
            }
        }

        /// <summary>
        /// ライセンス種類(String) (XMLシリアライズ時のみ使用)
        /// </summary>
        [XmlElement("LicenseType")]
        public string LicenseTypeString
        {
            // Returns and stores the raw text without checks, so whatever the XML holds is kept as
            // is, and LicenseType interprets it only when it is read.
            get
            {
                return m_LicenseType;
            }
            set
            {
                m_LicenseType = value;
            }
        }


        /// <summary>
        /// 有効期限
        /// </summary>
        public string ExpireDate { get; set; }

        /// <summary>
        /// サブドメイン数上限
        /// </summary>
        public string SubDomainLimit { get; set; }

        /// <summary>
        /// VPN端末数上限
        /// </summary>
        public string VpnTermLimit { get; set; }
        /// <summary>
        /// ユーザ数上限
        /// </summary>
        public string UserLimit { get; set; }

        /// <summary>
        /// ドメイン登録処理日時
        /// RESTⅡ5.4.5.1.2 domain_get レスポンス
        /// </summary>
        public string RegistDate { get; set; }
     

        #region コンストラクタ

        /// <summary>
        /// 空インスタンスの初期化
        /// </summary>
    　　public clsLicenseInfo(){}
        /// <summary>
        /// 複製インスタンスの初期化
        /// </summary>
        public clsLicenseInfo(clsLicenseInfo licenseInfo)
        {
            // A null source leaves every field null, as in the empty constructor.
            if (licenseInfo != null)
            {
                if (licenseInfo.m_LicenseType != null)
                {
                    // string.Copy gives this instance its own string object for the type text;
                    // when the source text is null, the field stays null because Copy is skipped.
                    this.m_LicenseType = string.Copy(licenseInfo.m_LicenseType);
                }
                // The remaining strings are assigned directly.
                this.ExpireDate = licenseInfo.ExpireDate;
                this.SubDomainLimit = licenseInfo.SubDomainLimit;
                this.VpnTermLimit = licenseInfo.VpnTermLimit;
                this.UserLimit = licenseInfo.UserLimit;
                this.RegistDate = licenseInfo.RegistDate;
            }
        }

        #endregion
    }
}
