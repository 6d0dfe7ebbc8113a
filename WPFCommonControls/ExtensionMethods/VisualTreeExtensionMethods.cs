using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WPFCommonControls.Views;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Searches up and down the visual and logical trees from an element.
    /// </summary>
    public static class VisualTreeExtensionMethods
    {
        /// <summary>
        /// Returns the nearest ancestor of type <typeparamref name="T"/>, or null. The element itself
        /// is not considered.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            return VisualTree.Instance.FindVisualAncestor<T>(element);
        }

        /// <summary>
        /// Returns the nearest ancestor of type <typeparamref name="T"/> for which
        /// <paramref name="predicate"/> is true, or null. The predicate only sees ancestors of type
        /// <typeparamref name="T"/>.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element, Func<DependencyObject, bool> predicate) where T : DependencyObject
        {
            T ancestor = VisualTree.Instance.FindVisualAncestor<T>(element);
            while (ancestor != null && predicate != null && !predicate(ancestor))
            {
                ancestor = VisualTree.Instance.FindVisualAncestor<T>(ancestor);
            }

            return ancestor;
        }

        /// <summary>
        /// Returns the nearest logical ancestor of type <typeparamref name="T"/>, or null.
        /// </summary>
        public static T FindLogicalAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : LogicalTreeHelper.GetParent(element);
            while (current != null)
            {
                if (current is T ancestor)
                {
                    return ancestor;
                }

                current = LogicalTreeHelper.GetParent(current);
            }

            return null;
        }

        /// <summary>
        /// Returns the first visual descendant of type <typeparamref name="T"/>, depth first, for
        /// which <paramref name="predicate"/> (when given) is true; null when there is none.
        /// </summary>
        public static T FindChildInVisualTree<T>(this DependencyObject parent, Func<DependencyObject, bool> predicate = null) where T : DependencyObject
        {
            return VisualTree.Instance.FindChildrenInVisualTree<T>(parent, predicate).FirstOrDefault();
        }

        /// <summary>
        /// Returns every visual descendant of type <typeparamref name="T"/>, depth first, for which
        /// <paramref name="predicate"/> (when given) is true.
        /// </summary>
        public static IEnumerable<T> FindChildrenInVisualTree<T>(this DependencyObject parent, Func<DependencyObject, bool> predicate = null) where T : DependencyObject
        {
            return VisualTree.Instance.FindChildrenInVisualTree<T>(parent, predicate);
        }

        /// <summary>
        /// Returns the first logical descendant of type <typeparamref name="T"/>, depth first, for
        /// which <paramref name="predicate"/> (when given) is true; null when there is none. Text
        /// elements such as hyperlinks inside a text block are included.
        /// </summary>
        public static T FindChildInLogicalTree<T>(this DependencyObject parent, Func<DependencyObject, bool> predicate = null) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is T match && (predicate == null || predicate(child)))
                {
                    return match;
                }

                T found = child.FindChildInLogicalTree<T>(predicate);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
