/*
 * Declares the attached bool StaysOpenOnScroll, false by default, with get and set accessors on
 * UIElement; nothing here reacts to the value, so code that reads it gives it effect.
 */
using System.Windows;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    public class CustomPopupProperties : DependencyObject
    {
        public static readonly DependencyProperty StaysOpenOnScrollProperty =
        DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("StaysOpenOnScroll"), typeof(bool), typeof(CustomPopupProperties), new PropertyMetadata(false));

        public static void SetStaysOpenOnScroll(UIElement element, bool value)
        {
            element.SetValue(StaysOpenOnScrollProperty, value);
        }

        public static bool GetStaysOpenOnScroll(UIElement element)
        {
            return (bool)element.GetValue(StaysOpenOnScrollProperty);
        }
    }
}
