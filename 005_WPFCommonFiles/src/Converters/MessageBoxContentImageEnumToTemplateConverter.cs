/*
 * Selects a dialog glyph ControlTemplate for a MessageBoxContentImage value. Templates are looked
 * up by key in one static ResourceDictionary, loaded from a pack URI into the WPFCommonControls
 * assembly and shared by all instances. None leaves the target untouched, and anything
 * unrecognised gives UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Converters
{
    public class MessageBoxContentImageEnumToTemplateConverter : IValueConverter
    {
        // The glyph templates are loaded directly from their own resource dictionary.
        private static readonly ResourceDictionary GlyphDictionary = new ResourceDictionary
        {
            Source = new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFCommonControls;component/Resources/GlyphDictionary.xaml"), UriKind.Absolute)
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and values of any other type both give UnsetValue, so the binding falls back to
            // its FallbackValue or to the property default.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            MessageBoxContentImage image;

            if (value is MessageBoxContentImage)
            {
                image = (MessageBoxContentImage)value;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }

            switch (image)
            {
                case MessageBoxContentImage.None:
                    // Binding.DoNothing makes the binding engine keep the target's current value,
                    // so whatever template the target already has stays in place.
                    return Binding.DoNothing;
                case MessageBoxContentImage.Error:
                    // The dictionary indexer gives null for a missing key, and the as cast gives
                    // null for a resource that is not a ControlTemplate, so either case yields
                    // null rather than an exception.
                    return GlyphDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("DialogErrorGraphic")] as ControlTemplate;
                case MessageBoxContentImage.Warning:
                    return GlyphDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("DialogAlertGraphic")] as ControlTemplate;
                case MessageBoxContentImage.Question:
                    return GlyphDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("DialogQuestionGraphic")] as ControlTemplate;
                case MessageBoxContentImage.Information:
                    return GlyphDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("DialogInformationGraphic")] as ControlTemplate;
                case MessageBoxContentImage.Success:
                    return GlyphDictionary[NeverTranslateNS.NeverTranslateClass.NeverTranslate("DialogSuccessGraphic")] as ControlTemplate;
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
