/*
 * Scrolls an items control so that the container of a given item becomes visible, forcing a layout
 * pass when that container hasn't been generated yet.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.MediaBin.Views;

internal static class ItemScroll
{
    public static void BringIntoViewFromContainer(ItemsControl itemsControl, object containerItem)
    {
        FrameworkElement container = (FrameworkElement)itemsControl.ItemContainerGenerator.ContainerFromItem(containerItem);
        if (container == null)
        {
            // If the container is still null after layout, nothing scrolls.
            itemsControl.UpdateLayout();
            container = (FrameworkElement)itemsControl.ItemContainerGenerator.ContainerFromItem(containerItem);
        }
        container?.BringIntoView();
    }
}
