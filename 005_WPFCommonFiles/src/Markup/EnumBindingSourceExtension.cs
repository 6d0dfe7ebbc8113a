/*
 * XAML markup extension that supplies every value of an enum type as a binding source. A nullable
 * enum type is accepted too, and the list then gets one extra leading slot. The type is checked
 * when it is set, and ProvideValue requires it.
 */
using System;
using System.Windows.Markup;
using NeverTranslateNS;

namespace WPFCommonFiles.Markup
{
    public class EnumBindingSourceExtension : MarkupExtension
    {
        private Type _enumType;
        public Type EnumType
        {
            get => _enumType;
            set
            {
                // Validation runs only when the value changes. Null is allowed here and clears the
                // type, but ProvideValue then throws.
                if (value != _enumType)
                {
                    if (value != null)
                    {
                        // A Nullable<T> is unwrapped to T before the IsEnum check, so both MyEnum
                        // and MyEnum? are accepted.
                        var enumType = Nullable.GetUnderlyingType(value) ?? value;

                        if (!enumType.IsEnum)
                        {
                            throw new ArgumentException(NeverTranslateClass.NeverTranslate("Type must be for an Enum."));
                        }
                    }

                    _enumType = value;
                }
            }
        }

        public EnumBindingSourceExtension()
        {
        }

        public EnumBindingSourceExtension(Type enumType)
        {
            EnumType = enumType;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_enumType == null)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The EnumType must be specified."));
            }
    
            var actualEnumType = Nullable.GetUnderlyingType(_enumType) ?? _enumType;
            var enumValues = Enum.GetValues(actualEnumType);
    
            // For a plain enum type, the values from Enum.GetValues are returned unchanged.
            if (actualEnumType == _enumType)
            {
                return enumValues;
            }
    
            // For a nullable type the array is one slot longer and the values are copied from
            // index 1. Index 0 keeps the enum's default, its zero value. For example, an enum with
            // values 1, 2 and 3 yields 0, 1, 2, 3.
            var tempArray = Array.CreateInstance(actualEnumType, enumValues.Length + 1);
            enumValues.CopyTo(tempArray, 1);
            return tempArray;
        }
    }
}
