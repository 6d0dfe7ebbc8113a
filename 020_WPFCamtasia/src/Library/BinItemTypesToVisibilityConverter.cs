using System;
using System.Windows;
using System.Windows.Data;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Converts a bin item type to a media source which is displayed at the top of the media bin.
    /// The converter param must match the value, or is false.
    /// </summary>
    public class BinItemTypesToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// These defaults give Visible for a match and Collapsed otherwise. Either can be
        /// overridden, for example with Hidden.
        /// </summary>
        public BinItemTypesToVisibilityConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        public object Convert(
            object value, 
            Type targetType, 
            object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // Both sides are converted to int, so an enum value matches its enum or its number. A
            // parameter of "2" in XAML matches the enum whose value is 2.
            if (value == null || parameter == null) return FalseValue;
            return System.Convert.ToInt32(value) == System.Convert.ToInt32(parameter) ? TrueValue : FalseValue;
        }

        public object ConvertBack(
            object value, 
            Type targetType, 
            object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // This converter is one-way only.
            throw new NotSupportedException();
        }

        public Visibility TrueValue { get; set; }

        public Visibility FalseValue { get; set; }
    }
}
