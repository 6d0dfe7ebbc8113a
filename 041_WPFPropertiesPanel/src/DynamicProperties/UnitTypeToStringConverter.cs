/*
 * Turns a ParameterUnitType into the localized unit label shown beside a value; ConvertBack always
 * returns UnsetValue, so it serves one-way bindings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using InteropDependencies.Effects;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class UnitTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is ParameterUnitType unit)
            {
                switch (unit)
                {
                    case ParameterUnitType.Percent:
                        return Resources.IDS_Unit_Percent;
                    case ParameterUnitType.Seconds:
                        return Resources.IDS_Unit_Seconds;
                    case ParameterUnitType.Angle:
                        return Resources.IDS_Unit_Degree;
                }
                // Any other unit value maps to an empty string, so no label appears.
                return string.Empty;
            }

            // Input that is not a ParameterUnitType returns UnsetValue, which makes WPF use the
            // binding's fallback value.
            return DependencyProperty.UnsetValue;
        }

        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
