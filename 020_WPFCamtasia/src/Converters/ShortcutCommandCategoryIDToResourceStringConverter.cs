/*
 * Turns a shortcut category ID into its display string for bindings. As a markup extension it can
 * be written inline in XAML. Every use hands back the same shared static instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using WPFCamtasia.Shortcuts;
using WPFCommonFiles.Shortcuts;
using NeverTranslateNS;

namespace WPFCamtasia.Converters;

public class ShortcutCommandCategoryIDToResourceStringConverter : MarkupExtension, IValueConverter
{
    /// <summary>
    /// One instance serves all uses, because the converter holds no per-use state.
    /// </summary>
    private static readonly ShortcutCommandCategoryIDToResourceStringConverter _instance = new();
    public override object ProvideValue(IServiceProvider serviceProvider) => _instance;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Bad input throws instead of returning a fallback, so a misbound source fails at once
        // rather than showing a blank.
        if (value == null)
            throw new ShortcutStringException("Cannot convert a null value--is your binding correct?".NeverTranslate());
        if (!(value is ShortcutCategoryID))
        {
            throw new ShortcutStringException(
                $"The {nameof(ShortcutCommandCategoryIDToResourceStringConverter)} converter must receive objects of type {nameof(ShortcutCategoryID)}, not of type {value.GetType().Name}".NeverTranslate());
        }

        // The text lookup itself is left to ShortcutStrings.
        return ShortcutStrings.GetCategoryString((ShortcutCategoryID)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
}
