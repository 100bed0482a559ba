using System;
using System.Windows.Forms;

namespace VPNManagementTool
{
    /// <summary>
    /// エリア変更中通知画面
    /// </summary>
    /// <remarks>
    /// Shown by frmMain when the access point's area is being changed (VpnArea.ChangeState is
    /// not "0"); frmMain then refuses the operation.
    /// </remarks>
    public partial class frmAreaChangeNow : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmAreaChangeNow()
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
