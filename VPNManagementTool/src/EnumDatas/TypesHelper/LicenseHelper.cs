/*
 * Finds the License member whose integer code, as text, equals the given string, so "3" gives
 * Multi. Null or unmatched text gives None.
 */
using System;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;

namespace VPNManagementTool.EnumDatas.TypesHelper
{
    public class LicenseHelper
    {
        public static License GetEnum(string code)
        {
            foreach (License type in System.Enum.GetValues(typeof(License)))
            {
                if (type.GetCode().ToString() == code)
                {
                    return type;
                }
            }
            return License.None;
        }
    }
}
