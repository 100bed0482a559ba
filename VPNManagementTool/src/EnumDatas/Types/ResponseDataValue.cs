/*
 * Data-value error codes 210 to 217, each equal to the number in its name; None is -1.
 */
namespace VPNManagementTool.EnumDatas.Types
{
    public enum ResponseDataValue
    {
        None = -1,
        E0210 = 210,
        E0211 = 211,
        E0212 = 212,
        E0213 = 213,
        E0214 = 214,
        E0215 = 215,
        E0216 = 216,
        E0217 = 217
    }
}
