namespace VPNManagementTool
{
    partial class frmDomainInformation
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDomainInformation));
            this.grpDomainInformation = new System.Windows.Forms.GroupBox();
            this.lblExpirationDate = new System.Windows.Forms.Label();
            this.lblTitleExpirationDate = new System.Windows.Forms.Label();
            this.lblLicensedDate = new System.Windows.Forms.Label();
            this.lblTitleLicensedDate = new System.Windows.Forms.Label();
            this.lblLicenseType = new System.Windows.Forms.Label();
            this.lblTitleLicenseType = new System.Windows.Forms.Label();
            this.lblLine4 = new System.Windows.Forms.Label();
            this.lblLastUpdateDate = new System.Windows.Forms.Label();
            this.lblTitleLastUpdateDate = new System.Windows.Forms.Label();
            this.lblLine3 = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblAdministratorEmail = new System.Windows.Forms.Label();
            this.lblTitleAdministratorEmail = new System.Windows.Forms.Label();
            this.lblAdministrator = new System.Windows.Forms.Label();
            this.lblTitleAdministrator = new System.Windows.Forms.Label();
            this.lblNameOfRetailer = new System.Windows.Forms.Label();
            this.lblTitleNameOfRetailer = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblTitlePhone = new System.Windows.Forms.Label();
            this.lblLine2 = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblTitleCountry = new System.Windows.Forms.Label();
            this.lblTown = new System.Windows.Forms.Label();
            this.lblTileTown = new System.Windows.Forms.Label();
            this.lblCity = new System.Windows.Forms.Label();
            this.lblTitleCity = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.lblTitleState = new System.Windows.Forms.Label();
            this.lblZipCode = new System.Windows.Forms.Label();
            this.lblTitleZipCode = new System.Windows.Forms.Label();
            this.lblLine1 = new System.Windows.Forms.Label();
            this.lblTitleAddress = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.lblTitleCompanyName = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.lblTitleDamainName = new System.Windows.Forms.Label();
            this.grpDomainInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDomainInformation
            // 
            resources.ApplyResources(this.grpDomainInformation, "grpDomainInformation");
            this.grpDomainInformation.Controls.Add(this.lblExpirationDate);
            this.grpDomainInformation.Controls.Add(this.lblTitleExpirationDate);
            this.grpDomainInformation.Controls.Add(this.lblLicensedDate);
            this.grpDomainInformation.Controls.Add(this.lblTitleLicensedDate);
            this.grpDomainInformation.Controls.Add(this.lblLicenseType);
            this.grpDomainInformation.Controls.Add(this.lblTitleLicenseType);
            this.grpDomainInformation.Controls.Add(this.lblLine4);
            this.grpDomainInformation.Controls.Add(this.lblLastUpdateDate);
            this.grpDomainInformation.Controls.Add(this.lblTitleLastUpdateDate);
            this.grpDomainInformation.Controls.Add(this.lblLine3);
            this.grpDomainInformation.Controls.Add(this.picIcon);
            this.grpDomainInformation.Controls.Add(this.btnOK);
            this.grpDomainInformation.Controls.Add(this.lblAdministratorEmail);
            this.grpDomainInformation.Controls.Add(this.lblTitleAdministratorEmail);
            this.grpDomainInformation.Controls.Add(this.lblAdministrator);
            this.grpDomainInformation.Controls.Add(this.lblTitleAdministrator);
            this.grpDomainInformation.Controls.Add(this.lblNameOfRetailer);
            this.grpDomainInformation.Controls.Add(this.lblTitleNameOfRetailer);
            this.grpDomainInformation.Controls.Add(this.lblPhone);
            this.grpDomainInformation.Controls.Add(this.lblTitlePhone);
            this.grpDomainInformation.Controls.Add(this.lblLine2);
            this.grpDomainInformation.Controls.Add(this.lblCountry);
            this.grpDomainInformation.Controls.Add(this.lblTitleCountry);
            this.grpDomainInformation.Controls.Add(this.lblTown);
            this.grpDomainInformation.Controls.Add(this.lblTileTown);
            this.grpDomainInformation.Controls.Add(this.lblCity);
            this.grpDomainInformation.Controls.Add(this.lblTitleCity);
            this.grpDomainInformation.Controls.Add(this.lblState);
            this.grpDomainInformation.Controls.Add(this.lblTitleState);
            this.grpDomainInformation.Controls.Add(this.lblZipCode);
            this.grpDomainInformation.Controls.Add(this.lblTitleZipCode);
            this.grpDomainInformation.Controls.Add(this.lblLine1);
            this.grpDomainInformation.Controls.Add(this.lblTitleAddress);
            this.grpDomainInformation.Controls.Add(this.lblCompanyName);
            this.grpDomainInformation.Controls.Add(this.lblTitleCompanyName);
            this.grpDomainInformation.Controls.Add(this.lblDomainName);
            this.grpDomainInformation.Controls.Add(this.lblTitleDamainName);
            this.grpDomainInformation.Name = "grpDomainInformation";
            this.grpDomainInformation.TabStop = false;
            // 
            // lblExpirationDate
            // 
            resources.ApplyResources(this.lblExpirationDate, "lblExpirationDate");
            this.lblExpirationDate.AutoEllipsis = true;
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
            this.lblLicensedDate.AutoEllipsis = true;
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
            this.lblLicenseType.AutoEllipsis = true;
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.UseMnemonic = false;
            // 
            // lblTitleLicenseType
            // 
            resources.ApplyResources(this.lblTitleLicenseType, "lblTitleLicenseType");
            this.lblTitleLicenseType.Name = "lblTitleLicenseType";
            // 
            // lblLine4
            // 
            resources.ApplyResources(this.lblLine4, "lblLine4");
            this.lblLine4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine4.Name = "lblLine4";
            // 
            // lblLastUpdateDate
            // 
            resources.ApplyResources(this.lblLastUpdateDate, "lblLastUpdateDate");
            this.lblLastUpdateDate.AutoEllipsis = true;
            this.lblLastUpdateDate.Name = "lblLastUpdateDate";
            this.lblLastUpdateDate.UseMnemonic = false;
            // 
            // lblTitleLastUpdateDate
            // 
            resources.ApplyResources(this.lblTitleLastUpdateDate, "lblTitleLastUpdateDate");
            this.lblTitleLastUpdateDate.Name = "lblTitleLastUpdateDate";
            // 
            // lblLine3
            // 
            resources.ApplyResources(this.lblLine3, "lblLine3");
            this.lblLine3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine3.Name = "lblLine3";
            // 
            // picIcon
            // 
            resources.ApplyResources(this.picIcon, "picIcon");
            this.picIcon.Image = global::VPNManagementTool.Properties.Resources.Domain;
            this.picIcon.Name = "picIcon";
            this.picIcon.TabStop = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblAdministratorEmail
            // 
            resources.ApplyResources(this.lblAdministratorEmail, "lblAdministratorEmail");
            this.lblAdministratorEmail.AutoEllipsis = true;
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
            this.lblAdministrator.AutoEllipsis = true;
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
            this.lblNameOfRetailer.AutoEllipsis = true;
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
            this.lblPhone.AutoEllipsis = true;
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
            resources.ApplyResources(this.lblLine2, "lblLine2");
            this.lblLine2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLine2.Name = "lblLine2";
            // 
            // lblCountry
            // 
            resources.ApplyResources(this.lblCountry, "lblCountry");
            this.lblCountry.AutoEllipsis = true;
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
            this.lblTown.AutoEllipsis = true;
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
            this.lblCity.AutoEllipsis = true;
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
            this.lblState.AutoEllipsis = true;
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
            this.lblZipCode.AutoEllipsis = true;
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
            resources.ApplyResources(this.lblLine1, "lblLine1");
            this.lblLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
            this.lblCompanyName.AutoEllipsis = true;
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
            this.lblDomainName.AutoEllipsis = true;
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.UseMnemonic = false;
            // 
            // lblTitleDamainName
            // 
            resources.ApplyResources(this.lblTitleDamainName, "lblTitleDamainName");
            this.lblTitleDamainName.Name = "lblTitleDamainName";
            // 
            // frmDomainInformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.grpDomainInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDomainInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDomainInformation_Load);
            this.Controls.SetChildIndex(this.grpDomainInformation, 0);
            this.grpDomainInformation.ResumeLayout(false);
            this.grpDomainInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpDomainInformation;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblTitleState;
        private System.Windows.Forms.Label lblZipCode;
        private System.Windows.Forms.Label lblTitleZipCode;
        private System.Windows.Forms.Label lblLine1;
        private System.Windows.Forms.Label lblTitleAddress;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblTitleCompanyName;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.Label lblTitleDamainName;
        private System.Windows.Forms.Label lblTown;
        private System.Windows.Forms.Label lblTileTown;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.Label lblTitleCity;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblTitleCountry;
        private System.Windows.Forms.Label lblLine2;
        private System.Windows.Forms.Label lblAdministratorEmail;
        private System.Windows.Forms.Label lblTitleAdministratorEmail;
        private System.Windows.Forms.Label lblAdministrator;
        private System.Windows.Forms.Label lblTitleAdministrator;
        private System.Windows.Forms.Label lblNameOfRetailer;
        private System.Windows.Forms.Label lblTitleNameOfRetailer;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblTitlePhone;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblLine3;
        private System.Windows.Forms.Label lblLastUpdateDate;
        private System.Windows.Forms.Label lblTitleLastUpdateDate;
        private System.Windows.Forms.Label lblLine4;
        private System.Windows.Forms.Label lblExpirationDate;
        private System.Windows.Forms.Label lblTitleExpirationDate;
        private System.Windows.Forms.Label lblLicensedDate;
        private System.Windows.Forms.Label lblTitleLicensedDate;
        private System.Windows.Forms.Label lblLicenseType;
        private System.Windows.Forms.Label lblTitleLicenseType;
    }
}
