/*
 * Abstracts a scroll viewer. Callers read the relative mouse position, the viewport height and
 * both offsets, and scroll to a given horizontal or vertical offset.
 */
using System.Windows;

namespace WPFCommonFiles.Interfaces
{
    public interface IScrollViewer
    {
        Point GetRelativeMousePosition();
        void ScrollToHorizontalOffset(double offset);
        void ScrollToVerticalOffset(double offset);

        double ViewportHeight { get; }

        double HorizontalOffset { get; }

        double VerticalOffset { get; }
    }
}
