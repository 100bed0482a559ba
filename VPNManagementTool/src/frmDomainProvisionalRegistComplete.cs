/*
 * Dialog that shows a token lifetime in a label, falling back to
 * clsDomainToken.DEFAULT_TOKEN_EXPIRE_INTERVAL whenever the value set is null or empty.
 */
using VPNManagementToolLib.DataModel.Auth;

namespace VPNManagementTool
{
    /// <summary>
    /// ドメイン仮登録完了画面
    /// </summary>
    public partial class frmDomainProvisionalRegistComplete : BaseForm
    {
        /// <summary>
        /// トークンの有効期間(時間)。nullなら既定の有効期間を表示します
        /// </summary>
        public string TokenExpireInterval
        {
            set
            {
                this.lblTokenExpireInterval.Text = string.IsNullOrEmpty(value) ? clsDomainToken.DEFAULT_TOKEN_EXPIRE_INTERVAL : value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDomainProvisionalRegistComplete()
        {
            InitializeComponent();
            // Setting null here puts the default into the label, so the dialog shows a lifetime
            // even when the caller never sets one.
            this.TokenExpireInterval = null;
        }
    }
}
