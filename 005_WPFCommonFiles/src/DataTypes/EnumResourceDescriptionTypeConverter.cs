/*
 * Turns enum values into display text. For a string target it reads the DescriptionAttribute
 * entries on the value's enum field, uses each non-blank description as a key into the shared
 * resource manager, and returns the first resource string it finds.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Allows you to convert an enum by looking up all values with a description attribute and then using that description to find a resource string. 
    /// </summary>
    public class EnumResourceDescriptionTypeConverter : EnumConverter
    {
        public EnumResourceDescriptionTypeConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value != null)
                {
                    // The field is looked up by the value's name. A combined flags value such as
                    // "A, B", or an unnamed number, has no matching field, so the method returns
                    // an empty string.
                    var fi = value.GetType().GetField(value.ToString());
                    if (fi != null)
                    {             
                        var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                        foreach (DescriptionAttribute descriptionAttribute in attributes)
                        {
                            var description = descriptionAttribute.Description;
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                string attrib = WPFElementsRes.Properties.Resources.ResourceManager.GetString(description);
                                if (!string.IsNullOrEmpty(attrib))
                                {
                                    return attrib;
                                }
                            }
                        }
                        // Reached when no description maps to a non-empty resource, including when
                        // the member has no DescriptionAttribute, so the member name is shown
                        // instead.
                        return value.ToString();
                    }
                }
                return string.Empty;

            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
