/*
 * Turns a property name into a display label. It tries a static label table first, then a dynamic
 * caption map, then names ending in Color followed by digits, and otherwise returns the name
 * itself. Input that is not a string yields UnsetValue.
 */
namespace WPFCommonFiles.Converters;

using NeverTranslateNS;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using static UI.DynamicPropertyLabelLocalization;
using WPFElementsRes.Properties;

public class PropertyNameToResourceConverter : IValueConverter
{
    public object Convert(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        if (value is not string propertyName)
        {
            return DependencyProperty.UnsetValue;
        }

        if (PropertyLabelDictionary.TryGetValue(propertyName, out var label))
        {
            return label;
        }

        if (DynamicCaptionResourceMap.TryGetValue(propertyName, out var dynamicCaption))
        {
            return dynamicCaption;
        }

        var match = Regex.Match(propertyName, "Color(\\d+)$".NeverTranslate());
        if (match.Success)
        {
            // Example: FillColor0 gives the digits 0, the label number 1 and the base key
            // FillColor, which is looked up and formatted with 1.
            var indexStr = match.Groups[1].Value;
            var nextIndex = (int.Parse(indexStr) + 1).ToString();
            // The base key keeps the Color suffix; only the trailing digits are cut off.
            var baseKey = propertyName[..^indexStr.Length];

            if (PropertyLabelDictionary.TryGetValue(baseKey, out var baseLabel))
            {
                return string.Format(
                    Resources.IDS_PropertyLabel_ColorFormat,
                    baseLabel,
                    nextIndex);
            }

            // Fallback: use the raw base key if not found
            return string.Format(
                Resources.IDS_PropertyLabel_ColorFormat,
                baseKey,
                nextIndex);
        }

        return propertyName;
    }

    [ExcludeFromCodeCoverage]
    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // Conversion runs one way only; UnsetValue leaves the binding source untouched.
        return DependencyProperty.UnsetValue;
    }
}
