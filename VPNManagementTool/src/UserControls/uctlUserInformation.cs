/*
 * Shows one user's name, ID, department, e-mail and permission type in value labels. A caller
 * assigns UserInfo and then calls Setting, which blanks every value label and refills it from that
 * object; the permission text is converted to an enum and back into display text.
 */
using System.Windows.Forms;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.EnumDatas.TypesHelper;

namespace VPNManagementTool.UserControls
{
    public partial class uctlUserInformation : BaseUserControl
    {
        /// <summary>
        /// Set only through UserInfo; Setting reads it without a null check, so it must be assigned
        /// first.
        /// </summary>
        private VPNManagementToolLib.DataModel.Auth.clsUserInfo userInfo;

        #region Constructor
        public uctlUserInformation()
        {
            InitializeComponent();
        }
        #endregion

        public VPNManagementToolLib.DataModel.Auth.clsUserInfo UserInfo
        {
            set { this.userInfo = value; }
        }

        #region public void Setting()
        public void Setting()
        {
            // Clear
            this.initializeForm();

            lblFullName.Text = userInfo.FullName;
            lblUserID.Text = userInfo.UserId;
            lblDepartmentName.Text = userInfo.BelongsName;
            lblEMail.Text = userInfo.Email;

            // A null or empty PermType skips the enum conversion and leaves the label blank, as
            // cleared above.
            if (!string.IsNullOrEmpty(userInfo.PermType))
            {
                VPNManagementTool.EnumDatas.Types.UserPermType userPermType = UserPermTypeHelper.GetEnum(userInfo.PermType);
                lblPermType.Text = UserPermTypeExtender.GetValue(userPermType);
            }
        }
        #endregion

        #region private void initializeForm()
        private void initializeForm()
        {
            this.lblFullName.Text = string.Empty;
            this.lblUserID.Text = string.Empty;
            this.lblDepartmentName.Text = string.Empty;
            this.lblEMail.Text = string.Empty;
            this.lblPermType.Text = string.Empty;
        }
        #endregion
    }
}
