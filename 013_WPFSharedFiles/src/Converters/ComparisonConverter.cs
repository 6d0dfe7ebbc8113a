/*
 * Binds a bool to equality with ConverterParameter: Convert yields true when the value equals the
 * parameter (null for a null value), and ConvertBack returns the parameter only for true,
 * otherwise UnsetValue leaves the source unchanged.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFSharedFiles.Converters;

public class ComparisonConverter : IValueConverter
{
    public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
        return value?.Equals(parameter);
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !value.Equals(true))
            return DependencyProperty.UnsetValue;

        return parameter;
    }
}
