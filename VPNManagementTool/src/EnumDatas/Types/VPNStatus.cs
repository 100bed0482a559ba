/*
 * Offline is 0, Online is 1 and None is -1, each tagged with the resource key of its display
 * label.
 */
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.Types
{
    public enum VPNStatus
    {
        [VPNStatusLabeledEnum("")]
        None = -1,
        [VPNStatusLabeledEnum("VPNStatusOffline")]
        Offline = 0,
        [VPNStatusLabeledEnum("VPNStatusOnline")]
        Online = 1
    }
}
