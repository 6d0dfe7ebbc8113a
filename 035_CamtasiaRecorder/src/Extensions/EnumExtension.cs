/*
 * Reflection helpers that read attributes from the member an enum value names. GetAttributeOfType
 * returns the first attribute of type T, or default when there is none. ToDescriptionString falls
 * back to the value's own name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CamtasiaRecorder.Extensions
{
    public static class EnumExtension
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString()).FirstOrDefault(m => m.DeclaringType == type);
            var attributes = memInfo.GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : default;
        }

        public static string ToDescriptionString(this Enum value)
        {
            // GetField finds no field for a combined or undefined value, so the null-conditional
            // yields null and the plain ToString text is returned.
            DescriptionAttribute? attribute = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
