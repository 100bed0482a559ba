/*
 * Shows a domain's registration details in an edit dialog, checks that the required fields are
 * filled in, and sends an edited copy to the server through the library's SetDomain call. The
 * caller must set SelectedDomain before the form loads, because Load reads it to fill the
 * controls. On success the copy replaces SelectedDomain, modified becomes true and the dialog
 * closes with OK. On failure an error is shown and the dialog stays open, and Cancel closes it
 * without changing either value.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン情報修正画面
    /// </summary>
    /// <remarks>
    /// Edits the fields frmDomainInformation shows (company, address, telephone, administrator and
    /// e-mail) on the copy frmMain passes in, and sends it to domain/set.
    /// </remarks>
    public partial class frmDomainSet : BaseForm
    {
        /// <summary>編集中のドメイン情報（frmMainのコピー）</summary>
        private clsDomainInfo selectedDomain = null;

        /// <summary>ドメイン情報を更新した場合 true</summary>
        private bool modified = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 編集するドメイン情報（更新後は更新した内容）
        /// </summary>
        public clsDomainInfo SelectedDomain
        {
            get { return selectedDomain; }
            set { selectedDomain = value; }
        }

        /// <summary>
        /// ドメイン情報を更新したかどうか
        /// </summary>
        /// <returns>更新した場合 true</returns>
        public bool GetModifiedResult()
        {
            // Stays false after Cancel or a failed save, because it is set only in the same step
            // that closes the dialog with OK.
            return modified;
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDomainSet_Load(object sender, EventArgs e)
        {
            // An empty address is put in place of a missing one so the reads below and the Address
            // writes in btnOK_Click never meet null; this changes the object the caller passed in.
            if (selectedDomain.Address == null)
            {
                selectedDomain.Address = new clsAddress();
            }

            // Domain name and country are shown in labels, so they can't be edited and are carried
            // over unchanged from selectedDomain.
            lblDomainName.Text = selectedDomain.DomainName;
            txtCompanyName.Text = selectedDomain.CompanyName;
            txtZipCode.Text = selectedDomain.Address.ZipCode;
            txtState.Text = selectedDomain.Address.StateOrProvince;
            txtCity.Text = selectedDomain.Address.City;
            txtTown.Text = selectedDomain.Address.Town;
            lblCountry.Text = selectedDomain.Address.Country;
            txtPhone.Text = selectedDomain.TelNo;
            txtAdministrator.Text = selectedDomain.AdminFullName;
            txtAdministratorEmail.Text = selectedDomain.AdminEmail;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>正しい場合 true</returns>
        private bool validateInputValue(out string errorMessage)
        {
            // Fields are checked in order and only the first empty one is reported, e.g. blank
            // company and blank city gives only the company message; zip code, town and
            // administrator name are never checked and may be empty.
            errorMessage = string.Empty;

            // The fields that domain registration requires may not be emptied.
            if (string.IsNullOrEmpty(txtCompanyName.Text.Trim()))
            {
                errorMessage = Properties.ErrorResource.Message_NewDomain_Company_Min;
                return false;
            }
            if (string.IsNullOrEmpty(txtState.Text.Trim()))
            {
                errorMessage = Properties.ErrorResource.Message_NewDomain_Prefectures_Min;
                return false;
            }
            if (string.IsNullOrEmpty(txtCity.Text.Trim()))
            {
                errorMessage = Properties.ErrorResource.Message_NewDomain_Cities_Min;
                return false;
            }
            if (string.IsNullOrEmpty(txtPhone.Text.Trim()))
            {
                errorMessage = Properties.ErrorResource.Message_NewDomain_TelNo_Min;
                return false;
            }
            if (string.IsNullOrEmpty(txtAdministratorEmail.Text.Trim()))
            {
                errorMessage = Properties.ErrorResource.Message_NewDomain_Emai_Min;
                return false;
            }
            return true;
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if (!validateInputValue(out errorMessage))
            {
                MessageBox.Show(errorMessage, Properties.Resources.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The copy is edited only once the server has accepted it.
            clsDomainInfo domainInfo = new clsDomainInfo(selectedDomain);
            // Values are trimmed just as validation trims them, so a field of only spaces fails
            // the check and is never saved as spaces.
            domainInfo.CompanyName = txtCompanyName.Text.Trim();
            domainInfo.Address.ZipCode = txtZipCode.Text.Trim();
            domainInfo.Address.StateOrProvince = txtState.Text.Trim();
            domainInfo.Address.City = txtCity.Text.Trim();
            domainInfo.Address.Town = txtTown.Text.Trim();
            domainInfo.TelNo = txtPhone.Text.Trim();
            domainInfo.AdminFullName = txtAdministrator.Text.Trim();
            domainInfo.AdminEmail = txtAdministratorEmail.Text.Trim();

            SetDomainResponse response = null;
            // The delegate runs behind a wait form; response is filled through the closure and
            // stays null if SetDomain throws, and the exception comes back in error.
            Exception error = runWithWaitForm(delegate
            {
                response = LibraryContext.Library.SetDomain(domainInfo);
            });

            // If error is set, the || stops before response is read; otherwise any response code
            // other than E0000000 counts as a failure.
            if (error != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                // When the call threw, response is null, so the URL and the code are passed as
                // null.
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  error, Properties.ErrorResource.Message_SetDomain_SetError, "DomainSet");
                // The dialog stays open with the edits.
                return;
            }

            // The edited copy becomes SelectedDomain only at this point, so a caller reading it
            // after OK sees the values the server accepted.
            selectedDomain = domainInfo;
            modified = true;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // selectedDomain and modified keep their values, apart from any empty Address that
            // Load may have added.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
