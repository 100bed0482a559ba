/*
 * Adds GetCode, the underlying integer, and GetValue, the localized label from
 * VPNStatusLabeledEnumAttribute or null, to VPNStatus.
 */
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.EnumDatas.TypesExtender
{
    public static class VPNStatusExtender
    {
        public static int GetCode(this VPNStatus value)
        {
            return (int)value;
        }

        public static string GetValue(this VPNStatus value)
        {
            return TypesLabeledEnumAttribute.VPNStatusLabeledEnumAttribute.GetValue(value);
        }
    }
}
