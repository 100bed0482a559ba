/*
 * Data-format error codes in which each member's value is the number in its name, so E0110 is 110,
 * running without gaps to E0131; None is -1.
 */
namespace VPNManagementTool.EnumDatas.Types
{
    public enum ResponseDataFormat
    {
        None = -1,
        E0110 = 110,
        E0111 = 111,
        E0112 = 112,
        E0113 = 113,
        E0114 = 114,
        E0115 = 115,
        E0116 = 116,
        E0117 = 117,
        E0118 = 118,
        E0119 = 119,
        E0120 = 120,
        E0121 = 121,
        E0122 = 122,
        E0123 = 123,
        E0124 = 124,
        E0125 = 125,
        E0126 = 126,
        E0127 = 127,
        E0128 = 128,
        E0129 = 129,
        E0130 = 130,
        E0131 = 131
    }
}
