/*
 * Authentication error code whose value is the number in its name; None is -1.
 */
namespace VPNManagementTool.EnumDatas.Types
{
    public enum ResponseAuthentication
    {
        None = -1,
        E0310 = 310
    }
}
