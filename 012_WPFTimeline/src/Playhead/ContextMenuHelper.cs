/*
 * Walks up the visual tree from an element, the element itself included, to the nearest one whose
 * ContextMenu is set.
 */
using System.Windows;
using System.Windows.Media;

namespace WPFTimeline.Playhead
{
    public static class ContextMenuHelper
    {
        /// <summary>
        /// Returns null if the start is null, if the root is passed without finding a context menu,
        /// or if a non-Visual object is met first; the check runs before
        /// VisualTreeHelper.GetParent, so that call only ever gets a Visual.
        /// </summary>
        public static DependencyObject GetContextMenuOwner(DependencyObject obj)
        {
            var contextMenuOwner = obj;
            while (contextMenuOwner != null && !HasContextMenu(contextMenuOwner))
            {
                if (contextMenuOwner is not Visual)
                {
                    return null;
                }

                contextMenuOwner = VisualTreeHelper.GetParent(contextMenuOwner);
            }

            return contextMenuOwner;
        }

        /// <summary>
        /// Only a FrameworkElement can report a menu here, so any other DependencyObject gives
        /// false.
        /// </summary>
        public static bool HasContextMenu(DependencyObject obj)
        {
            var hasContextMenu = false;
            if (obj is FrameworkElement element)
            {
                hasContextMenu = element.ContextMenu != null;
            }

            return hasContextMenu;
        }
    }
}
