/*
 * Deletes one access point after the user confirms. The caller opens the dialog through
 * ShowDialog(owner, subDomainInfo), which keeps the record and shows its name. The delete button
 * then sends only its ID, with forced deletion, through runWithWaitForm. The dialog closes with OK
 * only when the server answers E0000000; otherwise it shows the error and closes with Cancel.
 */
using System;
using System.Windows.Forms;
using VPNManagementTool.Context;
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// アクセスポイント削除画面
    /// </summary>
    public partial class frmSubDomainDelete : BaseForm
    {
        /// <summary>
        /// VPN接続中のユーザがいても削除する
        /// </summary>
        private const string FORCE_DELETE = "1";

        /// <summary>削除対象のアクセスポイント</summary>
        private clsSubDomainInfo subDomainInfo = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmSubDomainDelete()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 削除対象のアクセスポイントを表示して、確認画面を開く
        /// </summary>
        /// <param name="owner">親画面</param>
        /// <param name="subDomainInfo">削除するアクセスポイント</param>
        /// <returns>OK: 削除済み</returns>
        public DialogResult ShowDialog(IWin32Window owner, clsSubDomainInfo subDomainInfo)
        {
            // btnOK_Click reads SubDomainId from this field, so the dialog has to be opened
            // through this overload; a null argument throws on the next line.
            this.subDomainInfo = subDomainInfo;
            lblAccessPointName.Text = subDomainInfo.SubDomainName;

            return base.ShowDialog(owner);
        }

        /// <summary>
        /// [削除]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DeleteSubDomainResponse response = null;

            // Only the ID identifies the access point to delete.
            clsSubDomainInfo target = new clsSubDomainInfo();
            target.SubDomainId = subDomainInfo.SubDomainId;

            Exception error = runWithWaitForm(delegate
            {
                // FORCE_DELETE asks the server to delete even while users are connected over VPN,
                // so no in-use refusal is expected here.
                response = LibraryContext.Library.DeleteSubDomain(UserContext.DomainName, target, FORCE_DELETE);
            });

            // If the delegate threw, response can still be null. The short-circuit skips reading
            // it, and the arguments below pass null for its URL and code.
            if (error != null || response.Response.ResponseCode != EnumDatas.Types.ResponseCommon.E0000000.ToString())
            {
                showResponseError(response == null ? null : response.ApiURL,
                                  response == null ? null : response.Response.ResponseCode,
                                  error, Properties.ErrorResource.Message_SubDomain_DeleteError, "SubDomainDelete");

                // Nothing was deleted, so frmMain skips its refresh.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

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
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
