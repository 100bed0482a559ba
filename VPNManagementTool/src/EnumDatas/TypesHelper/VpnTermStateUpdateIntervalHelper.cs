/*
 * Builds display data for the update-interval choices and converts between codes and members.
 * Codes are the members' minute values, and labels come from
 * VpnTermStateUpdateIntervalLabeledEnumAttribute through GetValue.
 */
using System;
using System.Collections.Generic;
using VPNManagementTool.EnumDatas.Types;
using VPNManagementTool.EnumDatas.TypesExtender;
using VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute;

namespace VPNManagementTool.EnumDatas.TypesHelper
{
    public class VpnTermStateUpdateIntervalHelper
    {
        public static Dictionary<int, string> GetListItems()
        {
            Dictionary<int, string> items = new Dictionary<int, string>();
            foreach (VpnTermStateUpdateInterval type in System.Enum.GetValues(typeof(VpnTermStateUpdateInterval)))
            {
                // Enum values are distinct, so Add never meets a duplicate key; the keys are 0, 1,
                // 5, 10, 30 and 60.
                items.Add(type.GetCode(), type.GetValue());
            }
            return items;
        }

        public static VpnTermStateUpdateInterval GetEnum(string code)
        {
            foreach (VpnTermStateUpdateInterval type in System.Enum.GetValues(typeof(VpnTermStateUpdateInterval)))
            {
                if (type.GetCode().ToString() == code)
                {
                    return type;
                }
            }
            // A null or unknown code falls back to Minute0.
            return VpnTermStateUpdateInterval.Minute0;
        }

        public static KeyValuePair<int, string> GetItem(VpnTermStateUpdateInterval code)
        {
            KeyValuePair<int, string> item = new KeyValuePair<int, string>();
            foreach (VpnTermStateUpdateInterval type in System.Enum.GetValues(typeof(VpnTermStateUpdateInterval)))
            {
                // Members are compared by label text, not by value, so the first member whose
                // label equals code's label wins. If the labels resolve to null, every member
                // matches and Minute0 is returned.
                if (type.GetValue() == code.GetValue())
                {
                    item = new KeyValuePair<int, string>(type.GetCode(), type.GetValue());
                    break;
                }
            }

            return item;
        }
    }
}
