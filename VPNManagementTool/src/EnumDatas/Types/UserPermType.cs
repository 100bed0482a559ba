/*
 * Permission levels whose values 100 to 102 are the codes read by ConvertUserPermType and
 * UserPermTypeHelper, each tagged with a label resource key.
 */
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.Types
{
    public enum UserPermType
    {
        [UserPermTypeLabeledEnum("")]
        None = -1,
        [UserPermTypeLabeledEnum("UserPermTypeDomain")]
        Domain = 100,
        [UserPermTypeLabeledEnum("UserPermTypeAdministrator")]
        Administrator = 101,
        [UserPermTypeLabeledEnum("UserPermTypeUser")]
        User = 102
    }
}
