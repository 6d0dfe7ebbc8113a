/*
 * Two-way converter between a bound value and its text form. Convert formats the value, using the
 * parameter as a composite format string when one is given. ConvertBack parses text back into
 * SourceType, so SourceType must be set before any value flows back. Parsing first looks for a
 * direct parser in a static table, then falls back to the type's TypeDescriptor converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFPropertiesPanel.Converters
{
    public class GeneralStringConverter : IValueConverter
    {
        /// <summary>
        /// Only double has a direct parser. double.Parse reads the text with the current thread
        /// culture, not with the culture argument of the binding.
        /// </summary>
        private static readonly Dictionary<Type, Func<string, object>> _conversionTable = new Dictionary<Type, Func<string, object>>
        {
            [typeof(double)] = value => double.Parse(value),
        };

        public Type SourceType { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (parameter is string parameterString)
            {
                // For example, the parameter "{0} %" with the value 25 gives "25 %".
                return string.Format(parameterString, value);
            }

            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return DependencyProperty.UnsetValue;
            }

            string strVal = value.ToString();
            // Types not in the table get a new TypeConverter-based parser on each call.
            if (!_conversionTable.TryGetValue(SourceType, out var converter))
            {
                TypeConverter typeConverter = TypeDescriptor.GetConverter(SourceType);
                converter = e => typeConverter.ConvertFromString(e);
            }

            // Any parse failure, including empty text or text the converter rejects, returns
            // UnsetValue, so the binding passes no value to the source.
            try
            {
                return converter(strVal);
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
