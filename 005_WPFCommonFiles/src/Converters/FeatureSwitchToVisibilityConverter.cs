/*
 * Turns a feature name bound in XAML into Visible when the feature switch context reports it
 * enabled, and into Collapsed otherwise. As a markup extension, ProvideValue gives every use the
 * same cached instance. That instance is created on first use with whatever the static
 * FeatureSwitchAppContext holds at that moment, so the property must be set before any XAML using
 * the converter loads.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.Converters
{
    [MarkupExtensionReturnType(typeof (IValueConverter))]
    public class FeatureSwitchToVisibilityConverter : MarkupExtension, IValueConverter
    {
        private static FeatureSwitchToVisibilityConverter _instance;
        private readonly IFeatureSwitchAppContext _featureSwitchAppContext;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new FeatureSwitchToVisibilityConverter());
        }

        public static IFeatureSwitchAppContext FeatureSwitchAppContext { get; set; }

        public FeatureSwitchToVisibilityConverter() : this(FeatureSwitchAppContext)
        {
        }

        // constructor injection.
        public FeatureSwitchToVisibilityConverter(IFeatureSwitchAppContext featureSwitchAppContext)
        {
            _featureSwitchAppContext = featureSwitchAppContext;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null before the lookup.
            return (!_featureSwitchAppContext.IsFeatureEnabled(value as string)) ? 
                Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way only.
            throw new NotSupportedException();
        }
    }
}
