/*
 * Finds the UserPermType member whose code, as text, equals the string. Because it compares text
 * rather than parsing, " 101" gives None here but Administrator in ConvertUserPermType.
 */
using System;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;

namespace VPNManagementTool.EnumDatas.TypesHelper
{
    public static class UserPermTypeHelper
    {
        public static UserPermType GetEnum(string code)
        {
            foreach (UserPermType type in System.Enum.GetValues(typeof(UserPermType)))
            {
                if (type.GetCode().ToString() == code)
                {
                    return type;
                }
            }
            return UserPermType.None;
        }
    }
}
