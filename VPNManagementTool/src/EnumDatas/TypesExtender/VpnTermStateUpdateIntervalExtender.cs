/*
 * Adds GetCode, the interval in minutes, and GetValue, the localized label from
 * VpnTermStateUpdateIntervalLabeledEnumAttribute, which the helper uses for list items and label
 * matching.
 */
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.EnumDatas.TypesExtender
{
    public static class VpnTermStateUpdateIntervalExtender
    {
        public static int GetCode(this VpnTermStateUpdateInterval value)
        {
            return (int)value;
        }

        public static string GetValue(this VpnTermStateUpdateInterval value)
        {
            return TypesLabeledEnumAttribute.VpnTermStateUpdateIntervalLabeledEnumAttribute.GetValue(value);
        }
    }
}
