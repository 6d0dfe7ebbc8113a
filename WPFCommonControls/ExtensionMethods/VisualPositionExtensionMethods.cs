using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Positions and bounds of visuals relative to one another.
    /// </summary>
    public static class VisualPositionExtensionMethods
    {
        /// <summary>
        /// Returns the mouse position relative to <paramref name="visual"/>; see
        /// <see cref="VisualExtensionMethods.GetRelativeMousePosition(Visual)"/>.
        /// </summary>
        public static Point GetRelativeMousePosition(this Visual visual)
        {
            return VisualExtensionMethods.GetRelativeMousePosition(visual);
        }

        /// <summary>
        /// Returns the rectangle that <paramref name="element"/> covers, in the coordinates of
        /// <paramref name="relativeTo"/>. Both must be in the same visual tree.
        /// </summary>
        public static Rect GetBounds(this UIElement element, Visual relativeTo)
        {
            return element.TransformToVisual(relativeTo).TransformBounds(new Rect(element.RenderSize));
        }

        /// <summary>
        /// Converts <paramref name="bounds"/> from the coordinates of <paramref name="source"/> to the
        /// coordinates of <paramref name="target"/>.
        /// </summary>
        public static Rect TranslateBounds(this Visual source, Rect bounds, Visual target)
        {
            return source.TransformToVisual(target).TransformBounds(bounds);
        }

        /// <summary>
        /// Returns the visible descendants of <paramref name="host"/> of type <typeparamref name="T"/>
        /// that <paramref name="isMatch"/> accepts and whose bounds intersect <paramref name="rect"/>,
        /// given in the host's coordinates. The descendants of an element that
        /// <paramref name="skipChildren"/> accepts are not searched.
        /// </summary>
        public static IEnumerable<T> FindElementsInHostCoordinates<T>(this Visual host, Rect rect, Func<DependencyObject, bool> isMatch, Func<DependencyObject, bool> skipChildren) where T : UIElement
        {
            var found = new List<T>();
            Collect(host, host, rect, isMatch, skipChildren, found);
            return found;
        }

        private static void Collect<T>(Visual host, DependencyObject parent, Rect rect, Func<DependencyObject, bool> isMatch, Func<DependencyObject, bool> skipChildren, List<T> found) where T : UIElement
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is UIElement element && !element.IsVisible)
                {
                    continue;
                }

                if (child is T match && (isMatch == null || isMatch(child)) && match.GetBounds(host).IntersectsWith(rect))
                {
                    found.Add(match);
                }

                if (skipChildren == null || !skipChildren(child))
                {
                    Collect(host, child, rect, isMatch, skipChildren, found);
                }
            }
        }
    }
}
