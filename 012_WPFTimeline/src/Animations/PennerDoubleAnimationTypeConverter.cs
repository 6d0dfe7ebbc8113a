/*
 * Type converter that maps the name of a PennerDoubleAnimation.Equations member, given as a
 * string, to that enum value and back.
 */
using System;
using System.Runtime.CompilerServices;

using System.ComponentModel;
using System.Globalization;

namespace WPFTimeline.Animations
{
    public class PennerDoubleAnimationTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (destinationType == typeof(Enum));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Compares each member name with value.ToString() exactly, case included; if no member
            // matches, ConvertFrom returns null.
            foreach (int enumValue in Enum.GetValues(typeof(PennerDoubleAnimation.Equations)))
            {
                if (Enum.GetName(typeof(PennerDoubleAnimation.Equations), enumValue) == value.ToString())
                {
                    return (PennerDoubleAnimation.Equations)enumValue;
                }
            }

            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value != null)
            {
                // A non-null value is cast to the enum and turned into its member name.
                return ((PennerDoubleAnimation.Equations)value).ToString();
            }

            return null;
        }
    }
}
