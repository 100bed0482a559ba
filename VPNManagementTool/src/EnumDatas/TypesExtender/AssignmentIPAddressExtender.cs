/*
 * Adds GetCode, the member's underlying integer, and GetValue, which passes the member to
 * AssignmentIPAddressLabeledEnumAttribute.GetValue, to AssignmentIPAddress.
 */
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.EnumDatas.TypesExtender
{
    public static class AssignmentIPAddressExtender
    {
        public static int GetCode(this AssignmentIPAddress value)
        {
            return (int)value;
        }

        public static string GetValue(this AssignmentIPAddress value)
        {
            return TypesLabeledEnumAttribute.AssignmentIPAddressLabeledEnumAttribute.GetValue(value);
        }
    }
}
