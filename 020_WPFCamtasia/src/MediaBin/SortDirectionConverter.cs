using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Convers a Sort Direction into a boolean.
    /// </summary>
    /// <remarks>
    /// This is useful for binding 'sort direction' to the 
    /// checkable menu item.
    /// </remarks>
    public class SortDirectionConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified incoming value.
        /// </summary>
        /// <param name="value">The incoming value.</param>
        /// <param name="targetType">Expected type to convert to.</param>
        /// <param name="parameter">An optional parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>The type converted value.</returns>
        /// <remarks>
        /// The incoming value should be a Sorting direction, and we
        /// will pick the checked property based on that.
        /// </remarks>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a ListSortDirection yields UnsetValue, so the binding uses its
            // fallback instead of a checked state.
            ListSortDirection direction;
            if (value is ListSortDirection)
                direction = (ListSortDirection)value;
            else
                return DependencyProperty.UnsetValue;

            // Checked means ascending.
            return direction == ListSortDirection.Ascending ? true : false;
        }

        /// <summary>
        /// Converts the two way.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-bool value, such as null from a three-state item, yields UnsetValue and the
            // source is not updated.
            bool sortAscending;
            if (value is bool)
                sortAscending = (bool)value;
            else
                return DependencyProperty.UnsetValue;

            return sortAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
        }
    }
}
