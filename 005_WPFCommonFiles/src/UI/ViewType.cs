using System;
using System.Windows;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// A mapping between a view type and a name.
    /// </summary>
    public class ViewType : DependencyObject
    {
        /// <summary>
        /// The key for the <see cref="Type"/> property.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register(nameof(Type),
            typeof(Type), typeof(ViewType));

        /// <summary>
        /// The view type.
        /// </summary>
        public Type Type
        {
            // The cast throws if a value of another type was stored, because Register gives no
            // type-checked default beyond null.
            get => (Type)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        /// <summary>
        /// The key for the <see cref="Name"/> property.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register(nameof(Name),
            typeof(string), typeof(ViewType));

        /// <summary>
        /// The name of the view.
        /// </summary>
        public string Name
        {
            // Reads go through the dependency property, so bindings and styles can supply the name
            // in XAML.
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }
    }
}
