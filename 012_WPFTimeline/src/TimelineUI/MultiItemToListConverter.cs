/*
 * Markup extension and multi-value converter that packs all bound values into a new list of the
 * binding's target type. Every XAML use gets the same stateless instance. Conversion back is not
 * supported.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Converter for converting multiple selected notes into list parameter for menu item functionality. Specifically, for
/// deleting.
/// </summary>
public class MultiItemToListConverter : MarkupExtension, IMultiValueConverter
{
    private static readonly MultiItemToListConverter _instance = new MultiItemToListConverter();

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return _instance;
    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // targetType must be a concrete IList type with a parameterless constructor, or creation
        // or the cast throws. Values are added in binding order exactly as received.
        var list = (IList)Activator.CreateInstance(targetType);
        foreach (var value in values)
        {
            list.Add(value);
        }
        return list;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
