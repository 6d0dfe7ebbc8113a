/*
 * Converts between a sort direction and a boolean for binding: true means ascending and false
 * means descending, in both directions.
 */
using System;
using System.ComponentModel;

namespace WPFCamtasia.MediaBin;

using System.Globalization;
using System.Windows;
using System.Windows.Data;

public class SortDirectionConverter : IValueConverter
{
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any other input, including null, yields UnsetValue, so the binding uses its fallback
        // value rather than receiving a wrong type.
        if (value is not ListSortDirection sortDirection)
        {
            return DependencyProperty.UnsetValue;
        }

        return sortDirection == ListSortDirection.Ascending;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a boolean converts back; anything else again yields UnsetValue.
        if (value is not bool isAscending)
        {
            return DependencyProperty.UnsetValue;
        }

        return isAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
    }

    #endregion
}
