/*
 * Turns an enum value into the localized label named by the LicenseLabeledEnumAttribute on its
 * field. getAttribute finds the field whose name matches the value, and GetValue reads that
 * attribute's key from Properties.Resources using Properties.Resources.Culture. Values whose field
 * has no such attribute give null.
 */
using System;
using System.Text;

namespace VPNManagementTool.EnumDatas.TypesLabeledEnumAttribute
{
    [AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class LicenseLabeledEnumAttribute : System.Attribute
    {
        private string key;
        public LicenseLabeledEnumAttribute(string key)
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

            // ResourceManager.GetString also gives null when the key is not in the resources.
            return Properties.Resources.ResourceManager.GetString(attr.key, Properties.Resources.Culture);
        }

        private static LicenseLabeledEnumAttribute getAttribute(System.Enum value)
        {
            Type type = value.GetType();
            string name = System.Enum.GetName(type, value);
            LicenseLabeledEnumAttribute[] attrs = (LicenseLabeledEnumAttribute[])type.GetField(name)
                .GetCustomAttributes(typeof(LicenseLabeledEnumAttribute), false);

            if (attrs == null || attrs.Length == 0)
            {
                return null;
            }

            return attrs[0];
        }
    }
}
