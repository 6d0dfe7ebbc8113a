/*
 * Holds a key/value pair as dependency properties, so either side can be set or bound in XAML.
 * RelationalConverter looks entries up by key or by value.
 */
using System.Windows;

namespace WPFCamtasia.MediaBin
{
    public class ObjectMapping : DependencyObject
    {
        public static readonly DependencyProperty KeyProperty = 
                                    DependencyProperty.Register("Key", typeof(object), typeof(ObjectMapping));

        public object Key
        {
            get => GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        public static readonly DependencyProperty ValueProperty = 
                                    DependencyProperty.Register("Value", typeof(object), typeof(ObjectMapping));

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// The parameterless constructor lets XAML create entries as element content and then set
        /// the properties.
        /// </summary>
        public ObjectMapping()
        {}

        /// <summary>
        /// The key and value are applied through the dependency properties.
        /// </summary>
        public ObjectMapping(object key, object value)
        {
            Key = key;
            Value = value;
        }
    }
}
