/*
 * Finds the VPNStatus member whose code, as text, equals the string, so "1" gives Online. Null,
 * padded or unknown text gives None.
 */
using System;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;

namespace VPNManagementTool.EnumDatas.TypesHelper
{
    public class VPNStatusHelper
    {
        public static VPNStatus GetEnum(string code)
        {
            foreach (VPNStatus type in System.Enum.GetValues(typeof(VPNStatus)))
            {
                if (type.GetCode().ToString() == code)
                {
                    return type;
                }
            }
            return VPNStatus.None;
        }
    }
}
