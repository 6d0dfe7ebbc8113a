/*
 * Exposes one ScrollViewer through IScrollViewer so callers can read its offsets and viewport and
 * scroll it without depending on the control directly. Every member forwards straight to the
 * wrapped control, so values reflect its live state at the time of the call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Wrappers;

public class ScrollViewerWrapper : IScrollViewer
{
    /// <summary>
    /// Assigned only in the constructor, so a wrapper stays bound to one control for its whole
    /// lifetime.
    /// </summary>
    private ScrollViewer _scrollViewer;

    /// <summary>
    /// The wrapper initializer
    /// </summary>
    /// <param name="scrollViewer">The scrollviewer to be wrapped</param>
    /// <exception cref="ArgumentNullException">The scrollViewer parameter cannot be null</exception>
    public ScrollViewerWrapper(ScrollViewer scrollViewer)
    {
        _scrollViewer = scrollViewer ?? throw new ArgumentNullException(nameof(scrollViewer));
    }

    /// <summary>
    /// Delegates to an extension method on the wrapped control.
    /// </summary>
    public Point GetRelativeMousePosition()
    {
        return _scrollViewer.GetRelativeMousePosition();
    }

    public void ScrollToHorizontalOffset(double offset)
    {
        _scrollViewer.ScrollToHorizontalOffset(offset);
    }

    public void ScrollToVerticalOffset(double offset)
    {
        _scrollViewer.ScrollToVerticalOffset(offset);
    }

    /// <summary>
    /// These three values are read fresh on each access, so they reflect any scroll done since the
    /// last read.
    /// </summary>
    public double ViewportHeight => _scrollViewer.ViewportHeight;

    public double HorizontalOffset => _scrollViewer.HorizontalOffset;

    public double VerticalOffset => _scrollViewer.VerticalOffset;
}
