/*
 * Defines the attached Category property that FreezeHistoryOnFocusBehavior reads to choose the
 * freeze type for an element.
 */
using System.Windows;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    public class FreezeCategory : DependencyObject
    {
        /// <summary>
        /// Elements without an explicit value report FreezeType.None.
        /// </summary>
        public static readonly DependencyProperty CategoryProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("Category"), typeof(InteropDependencies.Project.FreezeType),
            typeof(FreezeCategory), new PropertyMetadata(InteropDependencies.Project.FreezeType.None));

        /// <summary>
        /// The static Set/Get pair lets XAML set this value as FreezeCategory.Category on any
        /// UIElement.
        /// </summary>
        public static void SetCategory(UIElement element, InteropDependencies.Project.FreezeType value)
        {
            element.SetValue(CategoryProperty, value);
        }

        public static InteropDependencies.Project.FreezeType GetCategory(UIElement element)
        {
            return (InteropDependencies.Project.FreezeType)element.GetValue(CategoryProperty);
        }
    }
}
