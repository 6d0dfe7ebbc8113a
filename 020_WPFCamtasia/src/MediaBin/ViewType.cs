using System;
using System.Windows;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Helper class for CompositeContentControl.
    /// </summary>
    /// <remarks></remarks>
    public class ViewType : DependencyObject
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        /// <remarks></remarks>
        public Type Type
        {
            // This must be a concrete type with a public parameterless constructor, because
            // CompositeContentControl creates it with Activator.
            get { return (Type)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        /// <summary>
        /// The dependency property
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type",
                typeof(Type), typeof(ViewType));

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        /// <remarks></remarks>
        public string Name
        {
            // Holds one or more comma-separated keys that activate this view by name. Null or
            // empty means the view is reachable only by index.
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// The name property.
        /// </summary>
        /// <remarks></remarks>
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string),
            typeof(ViewType));
    }
}
