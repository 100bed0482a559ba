/*
 * Refresh intervals whose numeric values are minutes, so Minute30 is 30. Minute0 carries a label
 * key ending in None and is also what VpnTermStateUpdateIntervalHelper.GetEnum returns for an
 * unknown code, since this enum has no None member.
 */
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.Types
{
    public enum VpnTermStateUpdateInterval
    {
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateIntervalNone")]
        Minute0 = 0,
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateInterval1Minute")]
        Minute1 = 1,
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateInterval5Minute")]
        Minute5 = 5,
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateInterval10Minute")]
        Minute10 = 10,
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateInterval30Minute")]
        Minute30 = 30,
        [VpnTermStateUpdateIntervalLabeledEnum("VpnTermStateUpdateInterval60Minute")]
        Minute60 = 60
    }
}
