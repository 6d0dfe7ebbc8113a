using System;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonFiles.AttachedBehaviors
{
    /// <summary>
    /// Watches one dependency property of an object and raises <see cref="ValueChanged"/> whenever its
    /// value changes. The watched object is held weakly, so the notifier does not keep it alive; call
    /// <see cref="Dispose"/> to stop watching.
    /// </summary>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        private readonly WeakReference _propertySource;

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, OnValueChanged));

        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property)
        {
            if (propertySource == null)
            {
                throw new ArgumentNullException(nameof(propertySource));
            }
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            _propertySource = new WeakReference(propertySource);

            var binding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath(property),
                Mode = BindingMode.OneWay,
                Source = propertySource
            };
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        /// <summary>
        /// Raised after the watched property's value changed; the sender is this notifier.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// The watched object, or null once it has been collected.
        /// </summary>
        public DependencyObject PropertySource => _propertySource.Target as DependencyObject;

        /// <summary>
        /// The current value of the watched property.
        /// </summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public void Dispose()
        {
            BindingOperations.ClearBinding(this, ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var notifier = (PropertyChangeNotifier)d;
            notifier.ValueChanged?.Invoke(notifier, EventArgs.Empty);
        }
    }
}
