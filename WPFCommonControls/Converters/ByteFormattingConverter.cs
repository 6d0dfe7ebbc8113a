using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    /// <summary>
    /// Shows a byte count in the largest unit that keeps it at least 1, with up to one decimal:
    /// 512 gives "512 B", 1536 gives "1.5 KB". A value that is not a number is not converted.
    /// </summary>
    public class ByteFormattingConverter : IValueConverter
    {
        private static readonly string[] _units = { "B", "KB", "MB", "GB", "TB", "PB" };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double bytes;
            try
            {
                bytes = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return DependencyProperty.UnsetValue;
            }

            int unit = 0;
            while (Math.Abs(bytes) >= 1024 && unit < _units.Length - 1)
            {
                bytes /= 1024;
                unit++;
            }

            return string.Format(culture ?? CultureInfo.CurrentCulture, "{0:0.#} {1}", bytes, _units[unit]);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
