/*
 * Converter that shows an element only while the shortcut input status is AwaitingInput and
 * collapses it otherwise; it is also its own markup extension.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFSharedFiles.Shortcuts;

[ValueConversionAttribute(typeof(ShortcutInputStatus), typeof(Visibility))]
public class ShortcutInputStatusVisibilityConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        // Returns the instance the XAML parser created, so markup can use the converter without a
        // resource entry.
        return this;
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Unboxing throws InvalidCastException when value is not a ShortcutInputStatus, including
        // null.
        return (ShortcutInputStatus)value == ShortcutInputStatus.AwaitingInput 
            ? Visibility.Visible 
            : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Only one-way bindings are supported.
        throw new NotSupportedException();
    }
}
