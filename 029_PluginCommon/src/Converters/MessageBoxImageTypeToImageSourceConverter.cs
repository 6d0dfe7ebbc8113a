/*
 * Maps a MessageBoxImageType to a WPF image source built from the matching Windows system icon, so
 * a bound image can show the icon for a message box kind. Input that is not the enum yields
 * DependencyProperty.UnsetValue, so the binding falls back to its fallback value. None yields
 * Binding.DoNothing, which leaves the target unchanged. Converting back is not supported.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Data;
using PluginCommon.DataTypes;
using WPFCommonControls.ExtensionMethods;

namespace PluginCommon.Converters
{
    internal sealed class MessageBoxImageTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            MessageBoxImageType imageType;
            // The as-cast to a nullable enum gives null for null input and for other reference
            // types, which sends them to UnsetValue.
            if (value as MessageBoxImageType? is { } messageBoxImageType)
            {
                imageType = messageBoxImageType;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }

            // Each call builds a new bitmap and image source. Numeric values outside the five
            // named members reach the discard arm and return UnsetValue.
            return imageType switch
            {
                MessageBoxImageType.None        => Binding.DoNothing,
                MessageBoxImageType.Error       => SystemIcons.Error.ToBitmap().ConvertToImageSource(),
                MessageBoxImageType.Warning     => SystemIcons.Warning.ToBitmap().ConvertToImageSource(),
                MessageBoxImageType.Question    => SystemIcons.Question.ToBitmap().ConvertToImageSource(),
                MessageBoxImageType.Information => SystemIcons.Information.ToBitmap().ConvertToImageSource(),
                _                               => DependencyProperty.UnsetValue
            };
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
