/*
 * Lets bindings drive a ScrollViewer's scroll position: setting either offset property scrolls the
 * attached viewer to that offset. The scrolling happens inside the coerce callbacks. They return
 * the value unchanged, so the stored property value is never altered.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors;

internal class ScrollToOffsetBehavior : Behavior<ScrollViewer>
{
    private ScrollViewer _attachedScrollViewer;

    protected override void OnAttached()
    {
        // Until this runs, the field is null, so offsets set earlier are stored but do not scroll
        // anything.
        _attachedScrollViewer = AssociatedObject;
    }
    public static readonly DependencyProperty VerticalOffsetToMatchProperty =
        DependencyProperty.Register(
            nameof(VerticalOffsetToMatch),
            typeof(double),
            typeof(ScrollToOffsetBehavior),
            new FrameworkPropertyMetadata(OnChangedVerticalOffset, CoerceVerticalOffset)
        );
    private static void OnChangedVerticalOffset(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Don't change it directly, use CoerceVerticalOffset instead.
    }
    /// <summary>
    /// Coercion runs on each set of the property, so the viewer is scrolled even when the new value
    /// equals the old one, a case the change callback would not be called for.
    /// </summary>
    private static object CoerceVerticalOffset(DependencyObject d, object value)
    {
        if (d is ScrollToOffsetBehavior { _attachedScrollViewer: not null } scrollToOffsetBehavior)
        {
            scrollToOffsetBehavior._attachedScrollViewer.ScrollToVerticalOffset((double)value);
        }
        return value;
    }

    public double VerticalOffsetToMatch
    {
        get => (double)GetValue(VerticalOffsetToMatchProperty);
        set => SetValue(VerticalOffsetToMatchProperty, value);
    }

    public static readonly DependencyProperty HorizontalOffsetToMatchProperty =
        DependencyProperty.Register(
            nameof(HorizontalOffsetToMatch),
            typeof(double),
            typeof(ScrollToOffsetBehavior),
            new FrameworkPropertyMetadata(OnChangedHorizontalOffset, CoerceHorizontalOffset)
        );
    private static void OnChangedHorizontalOffset(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Don't change it directly, use CoerceHorizontalOffset instead.
    }
    /// <summary>
    /// Mirrors the vertical coerce callback: it scrolls as a side effect and hands the value back
    /// untouched.
    /// </summary>
    private static object CoerceHorizontalOffset(DependencyObject d, object value)
    {
        if (d is ScrollToOffsetBehavior { _attachedScrollViewer: not null } scrollToOffsetBehavior)
        {
            scrollToOffsetBehavior._attachedScrollViewer.ScrollToHorizontalOffset((double)value);
        }
        return value;
    }

    public double HorizontalOffsetToMatch
    {
        get => (double)GetValue(HorizontalOffsetToMatchProperty);
        set => SetValue(HorizontalOffsetToMatchProperty, value);
    }
}
