/*
 * Maps an animation interpolator type to the localized easing name shown to the user. The
 * conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InteropDependencies.Animations;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Converters
{
    public class InterpolatorTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not an InterpolaterType, including null, give null.
            if (!(value is InterpolaterType interpolatorType))
                return null;

            switch (interpolatorType)
            {
                case InterpolaterType.CircularOut:
                    return Resources.IDS_Easing_Exponential_In_Out;
                case InterpolaterType.Linear:
                    return Resources.IDS_Easing_Linear;
                case InterpolaterType.Bounce:
                    return Resources.IDS_Easing_Bounce;
                case InterpolaterType.Spring:
                    return Resources.IDS_Easing_Spring;
                // Every type not listed above shows the Auto label.
                default:
                    return Resources.IDS_Easing_Auto;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
