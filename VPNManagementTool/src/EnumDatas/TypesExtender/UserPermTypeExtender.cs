/*
 * Adds GetCode, the underlying integer such as 101, and GetValue, the localized label from
 * UserPermTypeLabeledEnumAttribute or null, to UserPermType.
 */
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.EnumDatas.TypesExtender
{
    public static class UserPermTypeExtender
    {
        public static int GetCode(this UserPermType value)
        {
            return (int)value;
        }

        public static string GetValue(this UserPermType value)
        {
            return TypesLabeledEnumAttribute.UserPermTypeLabeledEnumAttribute.GetValue(value);
        }
    }
}
