/*
 * Shows one domain's registration and license details as read-only labels. A caller first assigns
 * DomainInfo, then calls Setting. Setting blanks every value label through initializeForm and
 * refills each one from that object. It needs DomainInfo set beforehand, because it reads the
 * object and its Address and LicenseInfo members without null checks. Dates pass through
 * ConvertTime into display strings, and the expiration row is shown or hidden depending on whether
 * a difference text comes back.
 */
using System.Windows.Forms;
using VPNManagementTool.Convert;
using VPNManagementTool.Properties;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool.UserControls
{
    /// <summary>
    /// ドメイン情報
    /// </summary>
    public class uctlDomainInformation : BaseUserControl
    {
        /// <summary>
        /// ドメイン情報
        /// </summary>
        private clsDomainInfo domainInfo;

        private System.ComponentModel.IContainer components;
        private Label lblAdministratorEmail;
        private Label lblTitleAdministratorEmail;
        private Label lblAdministrator;
        private Label lblTitleAdministrator;
        private Label lblNameOfRetailer;
        private Label lblTitleNameOfRetailer;
        private Label lblPhone;
        private Label lblTitlePhone;
        private Label lblLine2;
        private Label lblCountry;
        private Label lblTitleCountry;
        private Label lblTown;
        private Label lblTileTown;
        private Label lblCity;
        private Label lblTitleCity;
        private Label lblState;
        private Label lblTitleState;
        private Label lblZipCode;
        private Label lblTitleZipCode;
        private Label lblLine1;
        private Label lblTitleAddress;
        private Label lblCompanyName;
        private Label lblTitleCompanyName;
        private Label lblDomainName;
        private Label lblTitleDamainName;
        private Label lblLine3;
        private Label lblLastUpdateDate;
        private Label lblTitleLastUpdateDate;
        private Label lblLine4;
        private Label lblExpirationDate;
        private Label lblTitleExpirationDate;
        private Label lblLicensedDate;
        private Label lblTitleLicensedDate;
        private Label lblLicenseType;
        private Label lblTitleLicenseType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public uctlDomainInformation()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ドメイン情報
        /// </summary>
        public clsDomainInfo DomainInfo
        {
            // Write-only: the value is only stored here and read when Setting runs, so assigning
            // it alone does not refresh the labels.
            set
            {
                this.domainInfo = value;
            }
        }

        /// <summary>
        /// 設定
        /// </summary>
        public void Setting()
        {
            // lblExpirationDate is given text again only when a difference text exists, so this
            // reset is what leaves it blank otherwise.
            this.initializeForm();
            this.lblDomainName.Text = this.domainInfo.DomainName;
            this.lblCompanyName.Text = this.domainInfo.CompanyName;
            this.lblZipCode.Text = this.domainInfo.Address.ZipCode;
            this.lblState.Text = this.domainInfo.Address.StateOrProvince;
            this.lblCity.Text = this.domainInfo.Address.City;
            this.lblTown.Text = this.domainInfo.Address.Town;
            this.lblCountry.Text = this.domainInfo.Address.Country;
            this.lblPhone.Text = this.domainInfo.TelNo;
            this.lblNameOfRetailer.Text = this.domainInfo.PlaceOfPurchase;
            this.lblAdministrator.Text = this.domainInfo.AdminFullName;
            this.lblAdministratorEmail.Text = this.domainInfo.AdminEmail;
            this.lblLastUpdateDate.Text = ConvertTime.ToLocalTime(this.domainInfo.ModifyDate);

            // A null or empty license type string skips the LicenseTypeInfoDA lookup and leaves
            // the label blank.
            if (!string.IsNullOrEmpty(this.domainInfo.LicenseInfo.LicenseTypeString))
            {
                this.lblLicenseType.Text = LicenseTypeInfoDA.GetInfo(this.domainInfo.LicenseInfo.LicenseTypeString);
            }
            else
            {
                this.lblLicenseType.Text = string.Empty;
            }

            this.lblLicensedDate.Text = ConvertTime.ToLocalTime(this.domainInfo.LicenseInfo.RegistDate);

            // The returned text decides the whole expiration row. Non-empty text is formatted into
            // the LicenseExpirationDate resource and both title and value are shown; a null or
            // empty result hides both labels.
            string difference = ConvertTime.Difference(this.domainInfo.LicenseInfo.ExpireDate);

            if (!string.IsNullOrEmpty(difference))
            {
                this.lblExpirationDate.Text = string.Format(Resources.LicenseExpirationDate, difference);
                this.lblTitleExpirationDate.Visible = true;
                this.lblExpirationDate.Visible = true;
            }
            else
            {
                this.lblTitleExpirationDate.Visible = false;
                this.lblExpirationDate.Visible = false;
            }
        }

        /// <summary>
        /// フォームの初期化を行います。
        /// </summary>
        private void initializeForm()
        {
            this.lblDomainName.Text = string.Empty;
            this.lblCompanyName.Text = string.Empty;
            this.lblZipCode.Text = string.Empty;
            this.lblState.Text = string.Empty;
            this.lblCity.Text = string.Empty;
            this.lblTown.Text = string.Empty;
            this.lblCountry.Text = string.Empty;
            this.lblPhone.Text = string.Empty;
            this.lblNameOfRetailer.Text = string.Empty;
            this.lblAdministrator.Text = string.Empty;
            this.lblAdministratorEmail.Text = string.Empty;
            this.lblLastUpdateDate.Text = string.Empty;
            this.lblLicenseType.Text = string.Empty;
            this.lblLicensedDate.Text = string.Empty;
            this.lblExpirationDate.Text = string.Empty;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call (disposing true) and only
            // when it is not null; base disposal runs in every case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each label takes its position and text from the resources stored under its own name, so
        /// renaming a label field needs the matching resource keys renamed too. Value labels have
        /// UseMnemonic turned off so an ampersand in the data shows as itself instead of marking an
        /// access key. Layout is suspended while the controls are added and performed once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uctlDomainInformation));
            this.lblAdministratorEmail = new Label();
            this.lblTitleAdministratorEmail = new Label();
            this.lblAdministrator = new Label();
            this.lblTitleAdministrator = new Label();
            this.lblNameOfRetailer = new Label();
            this.lblTitleNameOfRetailer = new Label();
            this.lblPhone = new Label();
            this.lblTitlePhone = new Label();
            this.lblLine2 = new Label();
            this.lblCountry = new Label();
            this.lblTitleCountry = new Label();
            this.lblTown = new Label();
            this.lblTileTown = new Label();
            this.lblCity = new Label();
            this.lblTitleCity = new Label();
            this.lblState = new Label();
            this.lblTitleState = new Label();
            this.lblZipCode = new Label();
            this.lblTitleZipCode = new Label();
            this.lblLine1 = new Label();
            this.lblTitleAddress = new Label();
            this.lblCompanyName = new Label();
            this.lblTitleCompanyName = new Label();
            this.lblDomainName = new Label();
            this.lblTitleDamainName = new Label();
            this.lblLine3 = new Label();
            this.lblLastUpdateDate = new Label();
            this.lblTitleLastUpdateDate = new Label();
            this.lblLine4 = new Label();
            this.lblExpirationDate = new Label();
            this.lblTitleExpirationDate = new Label();
            this.lblLicensedDate = new Label();
            this.lblTitleLicensedDate = new Label();
            this.lblLicenseType = new Label();
            this.lblTitleLicenseType = new Label();
            this.SuspendLayout();
            // 
            // lblAdministratorEmail
            // 
            resources.ApplyResources(this.lblAdministratorEmail, "lblAdministratorEmail");
            this.lblAdministratorEmail.Name = "lblAdministratorEmail";
            this.lblAdministratorEmail.UseMnemonic = false;
            // 
            // lblTitleAdministratorEmail
            // 
            resources.ApplyResources(this.lblTitleAdministratorEmail, "lblTitleAdministratorEmail");
            this.lblTitleAdministratorEmail.Name = "lblTitleAdministratorEmail";
            // 
            // lblAdministrator
            // 
            resources.ApplyResources(this.lblAdministrator, "lblAdministrator");
            this.lblAdministrator.Name = "lblAdministrator";
            this.lblAdministrator.UseMnemonic = false;
            // 
            // lblTitleAdministrator
            // 
            resources.ApplyResources(this.lblTitleAdministrator, "lblTitleAdministrator");
            this.lblTitleAdministrator.Name = "lblTitleAdministrator";
            // 
            // lblNameOfRetailer
            // 
            resources.ApplyResources(this.lblNameOfRetailer, "lblNameOfRetailer");
            this.lblNameOfRetailer.Name = "lblNameOfRetailer";
            this.lblNameOfRetailer.UseMnemonic = false;
            // 
            // lblTitleNameOfRetailer
            // 
            resources.ApplyResources(this.lblTitleNameOfRetailer, "lblTitleNameOfRetailer");
            this.lblTitleNameOfRetailer.Name = "lblTitleNameOfRetailer";
            // 
            // lblPhone
            // 
            resources.ApplyResources(this.lblPhone, "lblPhone");
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.UseMnemonic = false;
            // 
            // lblTitlePhone
            // 
            resources.ApplyResources(this.lblTitlePhone, "lblTitlePhone");
            this.lblTitlePhone.Name = "lblTitlePhone";
            // 
            // lblLine2
            // 
            this.lblLine2.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblLine2, "lblLine2");
            this.lblLine2.Name = "lblLine2";
            // 
            // lblCountry
            // 
            resources.ApplyResources(this.lblCountry, "lblCountry");
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.UseMnemonic = false;
            // 
            // lblTitleCountry
            // 
            resources.ApplyResources(this.lblTitleCountry, "lblTitleCountry");
            this.lblTitleCountry.Name = "lblTitleCountry";
            // 
            // lblTown
            // 
            resources.ApplyResources(this.lblTown, "lblTown");
            this.lblTown.Name = "lblTown";
            this.lblTown.UseMnemonic = false;
            // 
            // lblTileTown
            // 
            resources.ApplyResources(this.lblTileTown, "lblTileTown");
            this.lblTileTown.Name = "lblTileTown";
            // 
            // lblCity
            // 
            resources.ApplyResources(this.lblCity, "lblCity");
            this.lblCity.Name = "lblCity";
            this.lblCity.UseMnemonic = false;
            // 
            // lblTitleCity
            // 
            resources.ApplyResources(this.lblTitleCity, "lblTitleCity");
            this.lblTitleCity.Name = "lblTitleCity";
            // 
            // lblState
            // 
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            this.lblState.UseMnemonic = false;
            // 
            // lblTitleState
            // 
            resources.ApplyResources(this.lblTitleState, "lblTitleState");
            this.lblTitleState.Name = "lblTitleState";
            // 
            // lblZipCode
            // 
            resources.ApplyResources(this.lblZipCode, "lblZipCode");
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.UseMnemonic = false;
            // 
            // lblTitleZipCode
            // 
            resources.ApplyResources(this.lblTitleZipCode, "lblTitleZipCode");
            this.lblTitleZipCode.Name = "lblTitleZipCode";
            // 
            // lblLine1
            // 
            this.lblLine1.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblLine1, "lblLine1");
            this.lblLine1.Name = "lblLine1";
            // 
            // lblTitleAddress
            // 
            resources.ApplyResources(this.lblTitleAddress, "lblTitleAddress");
            this.lblTitleAddress.Name = "lblTitleAddress";
            // 
            // lblCompanyName
            // 
            resources.ApplyResources(this.lblCompanyName, "lblCompanyName");
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.UseMnemonic = false;
            // 
            // lblTitleCompanyName
            // 
            resources.ApplyResources(this.lblTitleCompanyName, "lblTitleCompanyName");
            this.lblTitleCompanyName.Name = "lblTitleCompanyName";
            // 
            // lblDomainName
            // 
            resources.ApplyResources(this.lblDomainName, "lblDomainName");
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.UseMnemonic = false;
            // 
            // lblTitleDamainName
            // 
            resources.ApplyResources(this.lblTitleDamainName, "lblTitleDamainName");
            this.lblTitleDamainName.Name = "lblTitleDamainName";
            // 
            // lblLine3
            // 
            this.lblLine3.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblLine3, "lblLine3");
            this.lblLine3.Name = "lblLine3";
            // 
            // lblLastUpdateDate
            // 
            resources.ApplyResources(this.lblLastUpdateDate, "lblLastUpdateDate");
            this.lblLastUpdateDate.Name = "lblLastUpdateDate";
            this.lblLastUpdateDate.UseMnemonic = false;
            // 
            // lblTitleLastUpdateDate
            // 
            resources.ApplyResources(this.lblTitleLastUpdateDate, "lblTitleLastUpdateDate");
            this.lblTitleLastUpdateDate.Name = "lblTitleLastUpdateDate";
            // 
            // lblLine4
            // 
            this.lblLine4.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblLine4, "lblLine4");
            this.lblLine4.Name = "lblLine4";
            // 
            // lblExpirationDate
            // 
            resources.ApplyResources(this.lblExpirationDate, "lblExpirationDate");
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.UseMnemonic = false;
            // 
            // lblTitleExpirationDate
            // 
            resources.ApplyResources(this.lblTitleExpirationDate, "lblTitleExpirationDate");
            this.lblTitleExpirationDate.Name = "lblTitleExpirationDate";
            // 
            // lblLicensedDate
            // 
            resources.ApplyResources(this.lblLicensedDate, "lblLicensedDate");
            this.lblLicensedDate.Name = "lblLicensedDate";
            this.lblLicensedDate.UseMnemonic = false;
            // 
            // lblTitleLicensedDate
            // 
            resources.ApplyResources(this.lblTitleLicensedDate, "lblTitleLicensedDate");
            this.lblTitleLicensedDate.Name = "lblTitleLicensedDate";
            // 
            // lblLicenseType
            // 
            resources.ApplyResources(this.lblLicenseType, "lblLicenseType");
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.UseMnemonic = false;
            // 
            // lblTitleLicenseType
            // 
            resources.ApplyResources(this.lblTitleLicenseType, "lblTitleLicenseType");
            this.lblTitleLicenseType.Name = "lblTitleLicenseType";
            // 
            // uctlDomainInformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblExpirationDate);
            this.Controls.Add(this.lblTitleExpirationDate);
            this.Controls.Add(this.lblLicensedDate);
            this.Controls.Add(this.lblTitleLicensedDate);
            this.Controls.Add(this.lblLicenseType);
            this.Controls.Add(this.lblTitleLicenseType);
            this.Controls.Add(this.lblLine4);
            this.Controls.Add(this.lblLastUpdateDate);
            this.Controls.Add(this.lblTitleLastUpdateDate);
            this.Controls.Add(this.lblLine3);
            this.Controls.Add(this.lblAdministratorEmail);
            this.Controls.Add(this.lblTitleAdministratorEmail);
            this.Controls.Add(this.lblAdministrator);
            this.Controls.Add(this.lblTitleAdministrator);
            this.Controls.Add(this.lblNameOfRetailer);
            this.Controls.Add(this.lblTitleNameOfRetailer);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.lblTitlePhone);
            this.Controls.Add(this.lblLine2);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.lblTitleCountry);
            this.Controls.Add(this.lblTown);
            this.Controls.Add(this.lblTileTown);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.lblTitleCity);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lblTitleState);
            this.Controls.Add(this.lblZipCode);
            this.Controls.Add(this.lblTitleZipCode);
            this.Controls.Add(this.lblLine1);
            this.Controls.Add(this.lblTitleAddress);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.lblTitleCompanyName);
            this.Controls.Add(this.lblDomainName);
            this.Controls.Add(this.lblTitleDamainName);
            this.Name = "uctlDomainInformation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
