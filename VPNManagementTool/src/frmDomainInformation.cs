/*
 * Shows a read-only dialog of the details held in a clsDomainInfo. The constructor blanks every
 * value label. The caller then sets DomainInfo before the form loads. The Load handler copies the
 * fields into the labels, looks up display text for the license type, and formats the dates
 * through ConvertTime. It shows the expiration row only when a remaining-days string comes back.
 * Last, it stretches each value label and separator line toward the group box's right edge. The OK
 * button, which is also the Cancel button, closes the form.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Convert;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    public partial class frmDomainInformation : BaseForm
    {
        #region "Private fields"
        /// <summary>ドメイン情報のデータモデルクラス</summary>
        private clsDomainInfo domainInfo = null;
        #endregion

        #region "Constructor"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainInformation()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the labels it clears are created there.
            initializeForm();
        }
        #endregion

        #region "Public properties"
        /// <summary>
        /// 当画面に表示するドメイン情報を設定します。
        /// </summary>
        public clsDomainInfo DomainInfo { set { domainInfo = value; } }
        #endregion

        #region "Event handler"
        /// <summary>
        /// [Form Loadイベント]
        /// 当画面を初期表示する際に発生するイベントです。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void frmDomainInformation_Load(object sender, EventArgs e)
        {
            // domainInfo must be assigned through DomainInfo before Load runs. Here it and its
            // Address and LicenseInfo members are dereferenced without null checks, so a missing
            // object throws a NullReferenceException.
            lblDomainName.Text = domainInfo.DomainName;
            lblCompanyName.Text = domainInfo.CompanyName;

            lblZipCode.Text = domainInfo.Address.ZipCode;
            lblState.Text = domainInfo.Address.StateOrProvince;
            lblCity.Text = domainInfo.Address.City;
            lblTown.Text = domainInfo.Address.Town;
            lblCountry.Text = domainInfo.Address.Country;
            lblPhone.Text = domainInfo.TelNo;
            lblNameOfRetailer.Text = domainInfo.PlaceOfPurchase;
            lblAdministrator.Text = domainInfo.AdminFullName;
            lblAdministratorEmail.Text = domainInfo.AdminEmail;

            lblLastUpdateDate.Text = ConvertTime.ToLocalTime(domainInfo.ModifyDate);

            // A null or empty license type string skips the LicenseTypeInfoDA lookup and leaves
            // the label blank instead.
            if (!string.IsNullOrEmpty(domainInfo.LicenseInfo.LicenseTypeString))
            {
                lblLicenseType.Text = LicenseTypeInfoDA.GetInfo(domainInfo.LicenseInfo.LicenseTypeString);
            }
            else
            {
                lblLicenseType.Text = string.Empty;
            }

            lblLicensedDate.Text = ConvertTime.ToLocalTime(domainInfo.LicenseInfo.RegistDate);

            // ドメインライセンスが有効期限切れの場合
            // もしくは 永久ではない場合
            string remainingDays = ConvertTime.Difference(domainInfo.LicenseInfo.ExpireDate);

            // An empty result hides both the title and value labels, so the expiration row
            // disappears. Otherwise the days string is inserted into the LicenseExpirationDate
            // resource format.
            if (!string.IsNullOrEmpty(remainingDays))
            {
                lblExpirationDate.Text = string.Format(Properties.Resources.LicenseExpirationDate, remainingDays);
                lblTitleExpirationDate.Visible = true;
                lblExpirationDate.Visible = true;
            }
            else
            {
                lblTitleExpirationDate.Visible = false;
                lblExpirationDate.Visible = false;
            }

            // Widths are fixed only after the text has been set. lblExpirationDate is not adjusted
            // and keeps its designer width.
            adjustLabelWidth(lblDomainName);
            adjustLabelWidth(lblCompanyName);
            adjustLabelWidth(lblZipCode);
            adjustLabelWidth(lblState);
            adjustLabelWidth(lblCity);
            adjustLabelWidth(lblTown);
            adjustLabelWidth(lblCountry);
            adjustLabelWidth(lblPhone);
            adjustLabelWidth(lblNameOfRetailer);
            adjustLabelWidth(lblAdministrator);
            adjustLabelWidth(lblAdministratorEmail);

            adjustLabelWidth(lblLastUpdateDate);
            adjustLabelWidth(lblLicenseType);
            adjustLabelWidth(lblLicensedDate);

            adjustLabelWidth(lblLine1);
            adjustLabelWidth(lblLine2);
            adjustLabelWidth(lblLine3);
            adjustLabelWidth(lblLine4);
        }

        /// <summary>
        /// [Clickイベント]
        /// [OK]ボタンが押下された際に発生するイベントです。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Close also ends a form opened with Show, where the button's DialogResult alone would
            // not close it.
            this.Close();
        }

        #endregion

        #region "Private methodss"
        /// <summary>
        /// ラベルコントロールのAutoSizeプロパティがFalseの場合、Widthプロパティはコントロールのサイズを設定できるが、
        /// 表示上のコントロールのサイズは初期サイズのまま ■検証結果　 1)AutoSizeをTrue　 2)Widthをセット 　→ 表示上のサイズが変わらない
        /// 1)AutoSizeをFrue 2)Widthをセット 　→　表示上のサイズが変わる
        /// </summary>
        /// <param name="lbl">ラベルコントロール</param>
        private void adjustLabelWidth(Label lbl)
        {
            int padding = 5;
            // The labels are children of grpDomainInformation, so Bounds.Left is measured from the
            // group box. For example, a group width of 400 and a label left of 120 give 400 - 120
            // - 5 = 275.
            lbl.Width = grpDomainInformation.Width - lbl.Bounds.Left - padding;
            // Turning AutoSize off keeps the computed width. It also lets the value labels'
            // AutoEllipsis trim overlong text instead of growing past the group box.
            lbl.AutoSize = false;
        }

        /// <summary>
        /// 画面を初期状態に戻します。
        /// </summary>
        private void initializeForm()
        {
            // All fifteen value labels stay blank until the Load handler fills them.
            // lblExpirationDate keeps this empty text when its row is hidden.
            lblDomainName.Text = string.Empty;
            lblCompanyName.Text = string.Empty;
            lblZipCode.Text = string.Empty;
            lblState.Text = string.Empty;
            lblCity.Text = string.Empty;
            lblTown.Text = string.Empty;
            lblCountry.Text = string.Empty;
            lblPhone.Text = string.Empty;
            lblNameOfRetailer.Text = string.Empty;
            lblAdministrator.Text = string.Empty;
            lblAdministratorEmail.Text = string.Empty;
            lblLastUpdateDate.Text = string.Empty;
            lblLicenseType.Text = string.Empty;
            lblLicensedDate.Text = string.Empty;
            lblExpirationDate.Text = string.Empty;
        }
        #endregion
    }
}
