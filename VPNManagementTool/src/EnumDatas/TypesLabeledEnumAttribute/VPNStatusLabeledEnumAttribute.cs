/*
 * Attribute on each VPNStatus field that stores a resource key. GetValue finds the member's field
 * by reflection, reads its key and returns the localized string from application resources, or
 * null when the field has no attribute.
 */
using System;
using System.Text;

namespace VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute
{
    /// <summary>
    /// With AllowMultiple false a field holds at most one key, so getAttribute can take attrs[0].
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class VPNStatusLabeledEnumAttribute : System.Attribute
    {
        private string key;
        public VPNStatusLabeledEnumAttribute(string key)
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

            // GetString returns null when the key has no entry, and a null Culture falls back to
            // the current UI culture.
            return Properties.Resources.ResourceManager.GetString(attr.key, Properties.Resources.Culture);
        }

        private static VPNStatusLabeledEnumAttribute getAttribute(System.Enum value)
        {
            Type type = value.GetType();
            // An undefined value gives a null name here, and GetField(null) throws, so only
            // defined members work.
            string name = System.Enum.GetName(type, value);
            VPNStatusLabeledEnumAttribute[] attrs = (VPNStatusLabeledEnumAttribute[])type.GetField(name)
                .GetCustomAttributes(typeof(VPNStatusLabeledEnumAttribute), false);

            if (attrs == null || attrs.Length == 0)
            {
                return null;
            }

            return attrs[0];
        }
    }
}
