/*
 * Contract for a container exposing a view object plus settable content and its visibility.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.AttachedBehaviors
{
    public interface IVirtualizationContainerProvider
    {
        object GetView();

        object Content { get; set; }
        Visibility ContentVisibility { get; set; }
    }
}
