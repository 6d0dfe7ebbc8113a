/*
 * Multi-value converter that gathers the bound values into a new ObservableCollection of T, and
 * turns such a collection back into an array.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WPFSharedFiles.Shortcuts;

public class MultiObjectToObservableCollectionConverter<T> : IMultiValueConverter where T : class
{
    public Type TypeArgument { get; set; }

    public MultiObjectToObservableCollectionConverter(Type typeArgument)
    {
        TypeArgument = typeArgument;
    }

    public MultiObjectToObservableCollectionConverter() : this(typeof(object))
    {
    }

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // If any binding has no value yet, returning UnsetValue makes WPF treat the result as
        // unset instead of getting a partial collection.
        if (values.Any(v => v == DependencyProperty.UnsetValue))
        {
            return DependencyProperty.UnsetValue;
        }

        // Cast throws InvalidCastException for a value that is not T; null values become null
        // items.
        return new ObservableCollection<T>(values.Cast<T>());
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
        // Expects value to be an ObservableCollection of T.
        return (value as ObservableCollection<T>).ToArray();
    }
}
