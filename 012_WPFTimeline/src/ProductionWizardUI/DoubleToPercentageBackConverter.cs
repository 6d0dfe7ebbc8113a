/*
 * Maps percentage text back to a fraction. Convert returns the value unchanged, while ConvertBack
 * removes every "%" and divides the parsed number by 100, so "45%" gives 0.45.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.ProductionWizardUI
{
    public class DoubleToPercentageBackConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double number;
            // Text that cannot be parsed leaves number at 0, so the result is 0.
            double.TryParse(((string)value).Replace("%", string.Empty), out number);
            return number / 100d;
        }
    }
}
