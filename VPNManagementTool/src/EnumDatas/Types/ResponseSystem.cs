/*
 * System error codes, each equal to the number in its name, with None as -1.
 */
namespace VPNManagementTool.EnumDatas.Types
{
    public enum ResponseSystem
    {
        None = -1,
        E0910 = 910,
        E0911 = 911,
        E0919 = 919
    }
}
