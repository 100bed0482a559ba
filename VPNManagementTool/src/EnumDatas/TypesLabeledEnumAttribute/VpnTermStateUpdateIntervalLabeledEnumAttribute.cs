/*
 * Attribute on each VpnTermStateUpdateInterval field that stores a resource key. GetValue finds
 * the member's field by reflection, reads the key and returns the localized label from application
 * resources, or null when the field has no attribute. The helper's list items and label matching
 * depend on these results.
 */
using System;
using System.Text;

namespace VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute
{
    /// <summary>
    /// AllowMultiple false keeps one key per field, so getAttribute returns attrs[0].
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class VpnTermStateUpdateIntervalLabeledEnumAttribute : System.Attribute
    {
        private string key;
        public VpnTermStateUpdateIntervalLabeledEnumAttribute(string key)
        {
            this.key = key;
        }

        public static string GetValue(System.Enum value)
        {
            var attr = getAttribute(value);

            if (attr == null)
            {
                return null;
            }

            // GetString yields null for a missing key, and a null Culture means the current UI
            // culture.
            return Properties.Resources.ResourceManager.GetString(attr.key, Properties.Resources.Culture);
        }

        private static VpnTermStateUpdateIntervalLabeledEnumAttribute getAttribute(System.Enum value)
        {
            Type type = value.GetType();
            // Casting an undefined number such as 7 gives a null name, and GetField(null) then
            // throws.
            string name = System.Enum.GetName(type, value);
            VpnTermStateUpdateIntervalLabeledEnumAttribute[] attrs = (VpnTermStateUpdateIntervalLabeledEnumAttribute[])type.GetField(name)
                .GetCustomAttributes(typeof(VpnTermStateUpdateIntervalLabeledEnumAttribute), false);

            if (attrs == null || attrs.Length == 0)
            {
                return null;
            }

            return attrs[0];
        }
    }
}
