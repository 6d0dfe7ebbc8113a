/*
 * Maps a MessageBoxContentImage value to the glyph shown in a message box, for one-way WPF
 * bindings. Standard system icons are converted to image sources, while Success uses a drawing
 * from a resource dictionary. That dictionary is loaded once, in the static initializer, and
 * shared by every instance. Null, non-enum or undefined values yield DependencyProperty.UnsetValue
 * so the binding falls back. None yields Binding.DoNothing, so the target keeps its current value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Converters
{
    public class MessageBoxContentImageEnumToImageSourceConverter : IValueConverter
    {
        private static readonly ResourceDictionary MessageBoxDictionary = new ResourceDictionary
        {
            Source = new Uri(NeverTranslateClass.NeverTranslate("/WPFCommonFiles;component/Resources/MessageBoxGlyphDictionary.xaml"), UriKind.RelativeOrAbsolute)
        };

        /// <summary>
        /// Converts the MessageBoxGlyph to an ImageSource.
        /// </summary>
        /// <param name="value">MessageBoxContentImage value.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Image Source</returns>
        public object Convert(object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            MessageBoxContentImage contentImage;

            if (value is MessageBoxContentImage messageBoxContentImage)
            {
                contentImage = messageBoxContentImage;
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }

            object imageSource;
            switch (contentImage)
            {
                case MessageBoxContentImage.None:
                    imageSource = Binding.DoNothing;
                    break;
                case MessageBoxContentImage.Error:
                    // Icon.ToBitmap creates a new bitmap, so each conversion builds a fresh image
                    // rather than reusing one.
                    imageSource = SystemIcons.Error.ToBitmap().ConvertToImageSource();
                    break;
                case MessageBoxContentImage.Warning:
                    imageSource = SystemIcons.Warning.ToBitmap().ConvertToImageSource();
                    break;
                case MessageBoxContentImage.Question:
                    imageSource = SystemIcons.Question.ToBitmap().ConvertToImageSource();
                    break;
                case MessageBoxContentImage.Information:
                    imageSource = SystemIcons.Information.ToBitmap().ConvertToImageSource();
                    break;
                case MessageBoxContentImage.Success:
                    // The as cast gives null if the resource under this key is not a DrawingImage.
                    imageSource = MessageBoxDictionary[NeverTranslateClass.NeverTranslate("SuccessCheckMarkImage")] as DrawingImage;
                    break;
                default:
                    imageSource = DependencyProperty.UnsetValue;
                    break;
            }

            return imageSource;
        }

        /// <summary>
        /// Only one-way binding is supported; converting back always throws.
        /// </summary>
        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            CultureInfo culture) => throw new NotSupportedException();
    }
}
