/*
 * Finds the AssignmentIPAddress member whose integer code, as text, equals the given string, or
 * None otherwise. Matching is exact text, so "1" gives StaticIP while "01" gives None.
 */
using System;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;

namespace VPNManagementTool.EnumDatas.TypesHelper
{
    public class AssignmentIPAddressHelper
    {
        public static AssignmentIPAddress GetEnum(string code)
        {
            foreach (AssignmentIPAddress type in System.Enum.GetValues(typeof(AssignmentIPAddress)))
            {
                if (type.GetCode().ToString() == code)
                {
                    return type;
                }
            }
            return AssignmentIPAddress.None;
        }
    }
}
