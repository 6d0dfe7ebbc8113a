/*
 * Walks the WPF visual tree through one stateless shared instance. Child searches gather matches
 * depth first into a single list, each parent before its own descendants, and return the finished
 * list rather than a lazy sequence. The ancestor search climbs parent links, switching to the
 * logical tree for elements that are not visuals.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.Views
{
    /// <summary>
    /// Searches the WPF visual tree with <see cref="VisualTreeHelper"/>.
    /// </summary>
    public class VisualTree : IVisualTree
    {
        /// <summary>
        /// The instance that the views share; the class keeps no state.
        /// </summary>
        public static VisualTree Instance { get; } = new VisualTree();

        public IEnumerable<T> FindChildrenInVisualTree<T>(DependencyObject parent) where T : DependencyObject
        {
            // A null predicate means every child of type T matches.
            return FindChildrenInVisualTree<T>(parent, null);
        }

        public IEnumerable<T> FindChildrenInVisualTree<T>(DependencyObject parent, Func<DependencyObject, bool> predicate) where T : DependencyObject
        {
            var found = new List<T>();
            if (parent != null)
            {
                Collect(parent, predicate, found);
            }

            return found;
        }

        public T FindVisualAncestor<T>(DependencyObject child) where T : DependencyObject
        {
            // The search starts at the parent, so child itself is never returned even when it is a
            // T; a null child gives null.
            DependencyObject current = child == null ? null : GetParent(child);
            while (current != null)
            {
                if (current is T ancestor)
                {
                    return ancestor;
                }

                current = GetParent(current);
            }

            return null;
        }

        private static void Collect<T>(DependencyObject parent, Func<DependencyObject, bool> predicate, List<T> found) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match && (predicate == null || predicate(child)))
                {
                    found.Add(match);
                }

                // Recurses into every child, matching or not, so a T nested under an element that
                // does not match is still found.
                Collect(child, predicate, found);
            }
        }

        /// <summary>
        /// Elements that are not visuals (content elements) are walked up through their logical
        /// parent.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject element)
        {
            // VisualTreeHelper.GetParent accepts only a Visual or Visual3D, hence the type test.
            return element is Visual || element is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }
    }
}
