using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Text.RegularExpressions;

using WPFCommonFiles.UI;

using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DynamicProperties
{
    /// <summary>
    /// One-way converter from an internal property name to the label shown in the properties panel.
    /// </summary>
    public class PropertyNameToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string propName)
            {
                // Look up localized property name in dictionary, and translate if present.
                if (AddOnLocalization.PropertyLabelDictionary.TryGetValue(propName, out string propTranslation))
                {
                    return propTranslation;
                }
                // The ends of color property names are numbers.
                // Incoming property names end with the 0-based color number, and the dictionary key ends instead with "Color".
                // So "GreetingColor0" -> "GreetingColor".
                Match m = Regex.Match(propName, NeverTranslateNS.NeverTranslateClass.NeverTranslate("Color(\\d+)$"));
                // Names not ending in "Color" plus digits fall through and are shown unchanged.
                if (m.Success)
                {
                    // Get the number digits and add 1 to it.
                    string colorNum = m.Groups[1].Value;
                    // A 0-based number becomes 1-based, so "GreetingColor0" shows as 1; checked
                    // makes an all-9s number too large for int throw instead of wrapping, and
                    // int.Parse throws on digits past int range.
                    string displayColorNum = checked(int.Parse(colorNum) + 1).ToString();
                    // Get the base name "GreetingColor".
                    string colorBaseName = propName.Substring(0, propName.Length - colorNum.Length);
                    if (AddOnLocalization.PropertyLabelDictionary.TryGetValue(colorBaseName, out string translatedColorBaseName))
                    {
                        return string.Format(Resources.IDS_PropertyLabel_ColorFormat, translatedColorBaseName, displayColorNum);
                    }
                    else // if no translation found, use the name directly in English.
                    {
                        return string.Format(Resources.IDS_PropertyLabel_ColorFormat, colorBaseName, displayColorNum);
                    }
                }
                return propName;
            }

            // Non-string input, including null, gives no value, so the binding falls back to its
            // default.
            return DependencyProperty.UnsetValue;
        }

        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels are display-only; nothing is ever written back to the source.
            return DependencyProperty.UnsetValue;
        }
    }

}
