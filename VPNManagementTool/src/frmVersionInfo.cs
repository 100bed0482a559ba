using System;
using System.Reflection;
using VPNManagementTool.Properties;

namespace VPNManagementTool
{
    /// <summary>
    /// バージョン情報画面
    /// </summary>
    public partial class frmVersionInfo : BaseForm
    {
        /// <summary>
        /// 利用者規約。nullなら空欄にします
        /// </summary>
        public string UserAgreement
        {
            set
            {
                this.txtUserAgreement.Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmVersionInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ロード。システム名とバージョンを表示します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmVersionInfo_Load(object sender, EventArgs e)
        {
            // Same four-part version text as the login screen's caption.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            this.lblSystemName.Text = Resources.SystemName;
            this.lblVersion.Text = "Ver." + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
            // The agreement is shown from its start, not selected.
            this.txtUserAgreement.Select(0, 0);
        }
    }
}
