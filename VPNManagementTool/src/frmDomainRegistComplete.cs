namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン登録完了画面
    /// </summary>
    public partial class frmDomainRegistComplete : BaseForm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainRegistComplete()
        {
            InitializeComponent();
        }
    }
}
