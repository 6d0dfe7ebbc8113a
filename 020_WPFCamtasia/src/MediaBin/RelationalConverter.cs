/*
 * Maps values through the ObjectMapping entries declared as its XAML content. Convert matches on
 * Key and returns Value, and ConvertBack matches on Value and returns Key. When nothing matches,
 * FallbackValue is returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFCamtasia.MediaBin
{
    [ContentProperty("Mappings")]
    public class RelationalConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty FallbackValueProperty =
            DependencyProperty.Register("FallbackValue", typeof(object), typeof(RelationalConverter));
        public object FallbackValue
        {
            get => GetValue(FallbackValueProperty);
            set => SetValue(FallbackValueProperty, value);
        }

        public static readonly DependencyProperty MappingsProperty =
            DependencyProperty.Register("Mappings", typeof(Collection<ObjectMapping>), typeof(RelationalConverter));
        public Collection<ObjectMapping> Mappings
        {
            get => (Collection<ObjectMapping>) GetValue(MappingsProperty);
            set => SetValue(MappingsProperty, value);
        }

        /// <summary>
        /// The property is registered without a default, so each instance gets its own collection
        /// here, which lets XAML content be added to it.
        /// </summary>
        public RelationalConverter()
        {
            Mappings = new Collection<ObjectMapping>();
        }

        /// <summary>
        /// Static Equals treats two nulls as equal, so a mapping with a null Key matches a null
        /// input.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => GetValueOrFallback(
            m => Equals(m.Key, value), 
            m => m.Value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => GetValueOrFallback(
            m => Equals(m.Value, value), 
            m => m.Key);

        private object GetValueOrFallback(Func<ObjectMapping, bool> getMapping, Func<ObjectMapping,object> returnValue)
        {
            // SingleOrDefault throws when more than one entry matches, for example two mappings
            // with the same Key, so each Key and each Value must be unique.
            var mapping = Mappings.SingleOrDefault(getMapping);
            if (mapping != null)
            {
                return returnValue(mapping);
            }
            return FallbackValue;
        }
    }
}
