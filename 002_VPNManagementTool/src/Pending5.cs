// TEMPORARY placeholders so the program compiles while the dialogs of issue 5 are written; removed when they land.
using VPNManagementToolLib.DataModel.Auth;
namespace VPNManagementTool
{
    public class frmDomainRegist : BaseForm { public RegistDomainResponse GetRegistDomainResponse() { return null; } public clsDomainToken GetAdminUserInfo() { return null; } }
    public class frmDomainProvisionalRegistComplete : BaseForm { public string TokenExpireInterval { set { } } }
    public class frmDomainTokenRegist : BaseForm { public frmDomainTokenRegist(clsDomainToken token) { } public string TokenExpireInterval { set { } } }
    public class frmDomainRegistComplete : BaseForm { }
    public class frmOptionSetting : BaseForm { }
    public class frmVersionInfo : BaseForm { public string UserAgreement { set { } } }
}
