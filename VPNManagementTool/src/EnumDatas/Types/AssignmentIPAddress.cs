/*
 * Ways an IP address is assigned, each member tagged with the resource key of its display label;
 * None is -1.
 */
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.Types
{
    public enum AssignmentIPAddress
    {
        [AssignmentIPAddressLabeledEnum("")]
        None = -1,
        [AssignmentIPAddressLabeledEnum("AssignmentIPAddressTypeDHCP")]
        DHCP = 0,
        [AssignmentIPAddressLabeledEnum("AssignmentIPAddressTypeStaticIP")]
        StaticIP = 1
    }
}
