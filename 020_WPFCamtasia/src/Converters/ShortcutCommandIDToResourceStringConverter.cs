/*
 * Turns a single shortcut command ID into its display string for bindings. It follows the same
 * pattern as the category converter: markup extension usage, one shared static instance and
 * exceptions for bad input.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using WPFCamtasia.Shortcuts;
using WPFCommonFiles.Shortcuts;
using NeverTranslateNS;

namespace WPFCamtasia.Converters;

public class ShortcutCommandIDToResourceStringConverter : MarkupExtension, IValueConverter
{
    /// <summary>
    /// Returned by ProvideValue for every XAML use, since nothing in the converter varies per use.
    /// </summary>
    private static readonly ShortcutCommandIDToResourceStringConverter _instance = new();
    public override object ProvideValue(IServiceProvider serviceProvider) => _instance;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null and wrong-typed values throw ShortcutStringException with a message naming the type
        // received.
        if (value == null)
            throw new ShortcutStringException("Cannot convert a null value--is your binding correct?".NeverTranslate());
        if (!(value is ShortcutCommandID))
        {
            throw new ShortcutStringException(
                $"The {nameof(ShortcutCommandIDToResourceStringConverter)} converter must receive objects of type {nameof(ShortcutCommandID)}, not of type {value.GetType().Name}".NeverTranslate());
        }


        // ShortcutStrings supplies the command's text.
        return ShortcutStrings.GetCommandString((ShortcutCommandID)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
}
