/*
 * Chooses a data template for an item expected to be a sequence of view models. A sequence whose
 * first element is a layout view model gets the layout-with-category template. One starting with a
 * look view model gets the look template only when the container's window has a BridgeViewModel as
 * its data context. Everything else, including empty sequences and non-sequence items, gets the
 * basic template. The layout test runs first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Bridge
{
    public class BridgeViewToolTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BridgeViewToolBasicTemplate { get; set; }
        public DataTemplate BridgeViewLayoutsWithCategoryTemplate { get; set; }
        public DataTemplate BridgeViewLooksWithCategoryTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (IsABridgeLayoutTemplate(item))
            {
                return BridgeViewLayoutsWithCategoryTemplate;
            }
            else if (IsABridgeLookTemplate(container, item))
            {
                return BridgeViewLooksWithCategoryTemplate;
            }
            else
            {
                return BridgeViewToolBasicTemplate;
            }
        }

        private static bool IsABridgeLayoutTemplate(object item)
        {
            // An empty sequence yields null from FirstOrDefault, so it fails the type test.
            return item is IEnumerable<object> tools && tools.FirstOrDefault() is BridgeLayoutViewModel;
        }

        private static bool IsABridgeLookTemplate(DependencyObject container, object item)
        {
            if (item is IEnumerable<object> tools)
            {
                if (tools.FirstOrDefault() is BridgeLookViewModel)
                {
                    // GetWindow returns null for a container not yet in a window; the
                    // null-conditional then sends the item to the basic template.
                    Window window = Window.GetWindow(container);
                    if (window?.DataContext is BridgeViewModel)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
