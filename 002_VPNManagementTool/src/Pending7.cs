// TEMPORARY placeholders so the program compiles while the dialogs of issue 7 are written; removed when they land.
using System.Windows.Forms;
using VPNManagementToolLib.DataModel.Auth;
namespace VPNManagementTool
{
    public class frmUserRegist : BaseForm { public string CurrentUserType { set { } } public clsUserInfo UserInfo { get { return null; } } }
    public class frmUserInformation : BaseForm { public clsUserInfo UserInfo { get; set; } public string CurrentUserType { set { } } }
    public class frmUserDelete : BaseForm { public DialogResult ShowDialog(IWin32Window owner, clsUserInfo info) { return DialogResult.Cancel; } }
    public class frmPasswordEdit : BaseForm { public clsUserInfo UserInfo { get; set; } }
    public class frmGroupRegist : BaseForm { }
    public class frmGroupUpdate : BaseForm { public frmGroupUpdate(clsGroupInfo g) { } }
    public class frmGroupDelete : BaseForm { public frmGroupDelete(clsGroupInfo g) { } }
}
