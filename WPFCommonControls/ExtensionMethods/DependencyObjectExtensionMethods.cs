using System.Windows;
using WPFCommonControls.Views;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// The tree searches as plain static methods, for callers that import this class with
    /// <c>using static</c>: extension methods cannot be called by their simple name there. The
    /// extension forms are in <see cref="VisualTreeExtensionMethods"/>.
    /// </summary>
    public static class DependencyObjectExtensionMethods
    {
        /// <summary>
        /// Returns the nearest ancestor of type <typeparamref name="T"/>, or null.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            return VisualTree.Instance.FindVisualAncestor<T>(element);
        }
    }
}
