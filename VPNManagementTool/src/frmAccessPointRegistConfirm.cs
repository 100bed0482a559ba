using System;
using System.Windows.Forms;

namespace VPNManagementTool
{
    /// <summary>
    /// アクセスポイント登録確認画面
    /// </summary>
    /// <remarks>
    /// Shown by frmMain right after login when the domain has no access point yet; frmMain opens
    /// the new access point dialog once this notice is closed.
    /// </remarks>
    public partial class frmAccessPointRegistConfirm : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmAccessPointRegistConfirm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// [OK]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
