/*
 * Multi-value converter that gathers bound values into an ObservableCollection<T> and turns such a
 * collection back into an array.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WPFCamtasia.Shortcuts
{
    public class MultiObjectToObservableCollectionConverter<T> : IMultiValueConverter where T : class
    {
        public Type TypeArgument { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If any binding has not produced a value yet, returns UnsetValue instead of building
            // a partial collection.
            bool anyUnset = values.Any(v => v == DependencyProperty.UnsetValue);

            if (anyUnset)
            {
                return DependencyProperty.UnsetValue;
            }

            // Cast<T> throws InvalidCastException during construction if any value is not a T.
            // Null values pass through as null items.
            return new ObservableCollection<T>(values.Cast<T>());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return (value as ObservableCollection<T>).ToArray();
        }

        /// <summary>
        /// Stores the given type in TypeArgument; the parameterless constructor passes
        /// typeof(object).
        /// </summary>
        public MultiObjectToObservableCollectionConverter(Type typeArgument)
        {
            TypeArgument = typeArgument;
        }

        public MultiObjectToObservableCollectionConverter() : this(typeof(object))
        { }
    }
}
