using System.Windows;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    /// <summary>
    /// Attached property that tags an element with the FreezeType used when its edits freeze
    /// history. It defaults to FreezeType.None.
    /// </summary>
    public class FreezeCategory : DependencyObject
    {
        public static readonly DependencyProperty CategoryProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("Category"), typeof(WPFCommonFiles.AttachedProperties.FreezeType),
            typeof(FreezeCategory), new PropertyMetadata(WPFCommonFiles.AttachedProperties.FreezeType.None));

        public static void SetCategory(UIElement element, WPFCommonFiles.AttachedProperties.FreezeType value)
        {
            element.SetValue(CategoryProperty, value);
        }

        public static WPFCommonFiles.AttachedProperties.FreezeType GetCategory(UIElement element)
        {
            return (WPFCommonFiles.AttachedProperties.FreezeType)element.GetValue(CategoryProperty);
        }
    }
}
