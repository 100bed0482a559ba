/*
 * Adds GetCode, the member's underlying integer, and GetValue, which passes the member to
 * LicenseLabeledEnumAttribute.GetValue, to License.
 */
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.EnumDatas.TypesExtender
{
    public static class LicenseExtender
    {
        public static int GetCode(this License value)
        {
            return (int)value;
        }

        public static string GetValue(this License value)
        {
            return TypesLabeledEnumAttribute.LicenseLabeledEnumAttribute.GetValue(value);
        }
    }
}
