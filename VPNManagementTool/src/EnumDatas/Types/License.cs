/*
 * License tiers as codes 0 to 3, with None as -1, each tagged with the resource key used for its
 * display label.
 */
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.Types
{
    public enum License
    {
        [LicenseLabeledEnum("")]
        None = -1,
        [LicenseLabeledEnum("LicenseFree")]
        Free = 0,
        [LicenseLabeledEnum("LicenseSinglePaid")]
        Single = 1,
        [LicenseLabeledEnum("LicenseSinglePlusPaid")]
        SinglePlus = 2,
        [LicenseLabeledEnum("LicenseMultiPaid")]
        Multi = 3
    }
}
