/*
 * Bridges focus both ways through the attached IsFocused property. Setting it to true queues a
 * FocusController.FocusElement call, and the element's own GotFocus and LostFocus handlers write
 * true or false back, so a binding can follow the real focus state. Unloaded swaps the focus
 * handlers for a one-time Loaded handler that restores them when the element returns. An element
 * that is hidden when the value changes waits on IsVisibleChanged and is focused once it becomes
 * visible while still marked true.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using WPFCommonFiles.UI;

namespace WPFCommonFiles.AttachedProperties
{
    public class FocusSetter : DependencyObject
    {
        /// <summary>
        /// The type is bool? with a null default so the callback can spot the first assignment,
        /// while the accessors use plain bool.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
        DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusSetter), new PropertyMetadata(null, OnIsFocusedChanged));
        public static void SetIsFocused(UIElement element, bool value)
        {
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// Unboxing a null value to bool throws, so call this only after the property has been set.
        /// </summary>
        public static bool GetIsFocused(UIElement element)
        {
            return (bool)element.GetValue(IsFocusedProperty);
        }

        private static void OnIsFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElem = sender as FrameworkElement;
            // Handlers are attached only on the first change away from null; they are removed
            // again on Unloaded and restored on the next Loaded.
            if (e.OldValue == null)
            {
                frameworkElem.GotFocus += (FrameworkElement_GotFocus);
                frameworkElem.LostFocus += (FrameworkElement_LostFocus);
                frameworkElem.Unloaded += new RoutedEventHandler(FrameworkElem_Unloaded);
            }

            // A hidden element cannot take focus, so focusing is deferred. This handler is added
            // even when the new value is false, and IsVisibleChanged acts only when the value is
            // true.
            if (!frameworkElem.IsVisible)
            {
                frameworkElem.IsVisibleChanged += new DependencyPropertyChangedEventHandler(IsVisibleChanged);
            }

            if (e.NewValue != null && (bool)e.NewValue)
            {
                frameworkElem.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    FocusController.FocusElement(frameworkElem);
                }));
            }
        }

        /// <summary>
        /// Drops every handler, including a pending visibility wait, and arms a Loaded handler that
        /// re-adds the focus handlers when the element comes back.
        /// </summary>
        private static void FrameworkElem_Unloaded(object sender, RoutedEventArgs e)
        {
            var elem = sender as System.Windows.FrameworkElement;
            (sender as System.Windows.FrameworkElement).IsVisibleChanged -= new DependencyPropertyChangedEventHandler(IsVisibleChanged);
            elem.GotFocus -= (FrameworkElement_GotFocus);
            elem.LostFocus -= (FrameworkElement_LostFocus);
            elem.Unloaded -= new RoutedEventHandler(FrameworkElem_Unloaded);
            elem.Loaded += new RoutedEventHandler(FrameworkElem_Loaded);
        }

        /// <summary>
        /// Removes itself first so the restore happens once per reload; a visibility wait dropped
        /// on unload is not re-added here.
        /// </summary>
        private static void FrameworkElem_Loaded(object sender, RoutedEventArgs e)
        {
            var elem = sender as System.Windows.FrameworkElement;
            elem.Loaded -= new RoutedEventHandler(FrameworkElem_Loaded);
            elem.GotFocus += (FrameworkElement_GotFocus);
            elem.LostFocus += (FrameworkElement_LostFocus);
            elem.Unloaded += new RoutedEventHandler(FrameworkElem_Unloaded);
        }

        /// <summary>
        /// Fires on each visibility change until the element is visible with IsFocused true, then
        /// unsubscribes and focuses it; becoming visible with the value false leaves the handler
        /// attached.
        /// </summary>
        private static void IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElem = sender as FrameworkElement;
            if (frameworkElem.IsVisible && (bool)frameworkElem.GetValue(IsFocusedProperty))
            {
                frameworkElem.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(IsVisibleChanged);
                frameworkElem.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    FocusController.FocusElement(frameworkElem);
                }));
            }
        }

        /// <summary>
        /// When the value was false, writing true raises OnIsFocusedChanged, which also queues a
        /// FocusElement call for the element that already has focus.
        /// </summary>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).SetValue(IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).SetValue(IsFocusedProperty, false);
        }
    }
}
