/*
 * Numbered icon kinds; values run 0 to 9, then skip 10, so OnlineUser is 11.
 */
namespace VPNManagementTool.EnumDatas.Types
{
    public enum TreeIcon
    {
        CloseFolder = 0,
        CloseVPNFolder = 1,
        AccessPoint = 2,
        Domain = 3,
        OpenFolder = 4,
        OpenVPNFolder = 5,
        User = 6,
        UserList = 7,
        OfflineVPNTerm = 8,
        OnlineVPNTerm = 9,
        OnlineUser = 11,
    }
}
