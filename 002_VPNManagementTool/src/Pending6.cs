// TEMPORARY placeholders so the program compiles while the dialogs of issue 6 are written; removed when they land.
using System.Windows.Forms;
using VPNManagementToolLib.DataModel.Auth;
namespace VPNManagementTool
{
    public class frmDomainSet : BaseForm { public clsDomainInfo SelectedDomain { get; set; } public bool GetModifiedResult() { return false; } }
    public class frmDomainConfigSetting : BaseForm { }
    public class frmSubDomainInformation : BaseForm { public bool NewRegistMode { set { } } public string DomainName { set { } } public clsSubDomainIncludeVpnTermInfo SelectedSubDomainInfo { set { } } }
    public class frmSubDomainDelete : BaseForm { public DialogResult ShowDialog(IWin32Window owner, clsSubDomainInfo info) { return DialogResult.Cancel; } }
    public class frmAccessPointRegistConfirm : BaseForm { }
    public class frmAreaChange : BaseForm { public clsSubDomainIncludeVpnTermInfo SelectedSubDomainInfo { set { } } }
    public class frmAreaChangeNow : BaseForm { }
}
