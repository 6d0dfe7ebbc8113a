/*
 * Declares the attached bool IsPrimaryFocus, false by default and settable on any
 * DependencyObject; it has no change callback, so setting it does nothing by itself and only code
 * that reads it gives it meaning.
 */
using System.Windows;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    public class CustomProperties : DependencyObject
    {
        public static readonly DependencyProperty IsPrimaryFocusProperty =
        DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("IsPrimaryFocus"), typeof(bool), typeof(CustomProperties), new PropertyMetadata(false));

        public static void SetIsPrimaryFocus(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsPrimaryFocusProperty, value);
        }

        public static bool GetIsPrimaryFocus(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsPrimaryFocusProperty);
        }
    }
}
