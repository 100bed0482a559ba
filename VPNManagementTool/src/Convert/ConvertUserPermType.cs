/*
 * Maps a permission code string to UserPermType: 100 is Domain, 101 is Administrator and 102 is
 * User.
 */
using System;
using VPNManagementTool.EnumDatas.Types;

namespace VPNManagementTool.Convert
{
    public static class ConvertUserPermType
    {
        public static UserPermType getUserPermType(string permType)
        {
            if (permType != null)
            {
                try
                {
                    // int.Parse accepts surrounding whitespace, so " 101 " maps to Administrator.
                    int type = int.Parse(permType);
                    if (type == 101)
                    {
                        return UserPermType.Administrator;
                    }
                    if (type == 100)
                    {
                        return UserPermType.Domain;
                    }
                    if (type == 102)
                    {
                        return UserPermType.User;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Null text, non-numeric or overflowing text caught above, and any other number all
            // end here as None.
            return UserPermType.None;
        }
    }
}
