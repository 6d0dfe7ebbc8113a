using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFTimeline.CustomControls;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFTimeline.CustomPanels;

/// <summary>
/// Places parameter flags by frame; when overlap is not allowed, each flag's width is limited to
/// the gap before the next one.
/// </summary>
public class ParameterPanel : Panel
{
    public ParameterPanel()
    {
        // Overlapping children and sizing to the panel's own width are the defaults until a caller
        // changes them.
        ChildrenAllowedToOverlap = true;
        SizeChildrenToAvailableSpace = false;
    }

    public double ClipHeightPadding { get; set; }

    public double PixelsPerFrame
    {
        get => (double)GetValue(PixelsPerFrameProperty);
        set => SetValue(PixelsPerFrameProperty, value);
    }

    public double PanelDuration
    {
        get => (double)GetValue(PanelDurationProperty);
        set => SetValue(PanelDurationProperty, value);
    }

    /// <summary>
    ///     Set to true when the parameter children of this panel are allowed to overlap (i.e. scale = true)
    ///     This also means that the parameter flag IS allowed to exceed the timebounds of the widget
    /// </summary>
    public bool ChildrenAllowedToOverlap { get; set; }

    /// <summary>
    ///     Set to true to expand the panel child to the available size, rather than the widget's size (for IsDraggable parameters)
    /// </summary>
    public bool SizeChildrenToAvailableSpace { get; set; }

    public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(
        nameof(PixelsPerFrame), typeof(double), typeof(ParameterPanel),
        new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));

    public static readonly DependencyProperty PanelDurationProperty = DependencyProperty.Register(
        nameof(PanelDuration), typeof(double), typeof(ParameterPanel),
        new FrameworkPropertyMetadata(double.PositiveInfinity, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));


    public static readonly DependencyProperty FrameProperty =
        DependencyProperty.RegisterAttached(NeverTranslate("Frame"),
            typeof(long), typeof(ParameterPanel),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    public static readonly DependencyProperty ParameterVisibleProperty = DependencyProperty.RegisterAttached(
        NeverTranslate("ParameterVisible"), typeof(bool), typeof(ParameterPanel),
        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

    public static readonly DependencyProperty IsSelectedParameterProperty = DependencyProperty.RegisterAttached(
        NeverTranslate("IsSelectedParameter"), typeof(bool), typeof(ParameterPanel),
        new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    public static void SetFrame(DependencyObject dependencyObject, long value)
    {
        dependencyObject.SetValue(FrameProperty, value);
    }

    protected static long GetFrame(DependencyObject element)
    {
        return (long)element.GetValue(FrameProperty);
    }


    public static void SetParameterVisible(DependencyObject dependencyObject, bool value)
    {
        dependencyObject.SetValue(ParameterVisibleProperty, value);
    }

    public static bool GetParameterVisible(DependencyObject element)
    {
        return (bool)element.GetValue(ParameterVisibleProperty);
    }

    public static void SetIsSelectedParameter(DependencyObject d, bool value)
    {
        d.SetValue(IsSelectedParameterProperty, value);
    }

    public static bool GetIsSelectedParameter(DependencyObject element)
    {
        return (bool)element.GetValue(IsSelectedParameterProperty);
    }

    protected double GetPixelOffset(DependencyObject element)
    {
        return GetFrame(element) * PixelsPerFrame;
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        var desiredSize = new Size(0, 0);

        // Ordering by frame is what lets each child look at its neighbours; hidden children are
        // left out, so they neither take space nor limit others.
        var sortedChildren = Children.Cast<UIElement>()
            .Where(delegate(UIElement? element) { return element != null && GetParameterVisible(element); }).OrderBy(GetFrame).ToList();

        //Calculate the width of each child
        for (var i = 0; i < sortedChildren.Count; i++)
        {
            var child = sortedChildren[i];

            // Worked example: duration 50 at 2 pixels per frame gives a panel width of 100.
            var panelWidth = PanelDuration * PixelsPerFrame;

            var thisOffset = GetPixelOffset(child);
            var childSize = new Size(panelWidth, double.PositiveInfinity);

            // A selected flag is exempt from the gap limit and keeps the full panel width.
            if (!ChildrenAllowedToOverlap && !GetIsSelectedParameter(child))
            {
                double? nextOffset = null;
                double? lastOffset = null;
                if (sortedChildren.Count > i + 1)
                {
                    var nextChild = sortedChildren[i + 1];
                    nextOffset = GetPixelOffset(nextChild);
                }

                if (i > 0)
                {
                    var lastChild = sortedChildren[i - 1];
                    // This reads the previous child's width from the measure just done, since
                    // children are measured from left to right.
                    lastOffset = GetPixelOffset(lastChild) + lastChild.DesiredSize.Width;
                }

                //default when no keyframes or no offsets before or behind
                var timeElementWidth = childSize.Width;

                //Find the distance to the next keyframe or previous keyframe, if there is one (and it's visible), and it's before the end of the panel
                if (nextOffset.HasValue)
                {
                    timeElementWidth = nextOffset.Value - thisOffset;
                }
                else if (lastOffset.HasValue)
                {
                    timeElementWidth = panelWidth - lastOffset.Value;
                }

                //Exceeds panel needs special treatment so that it doesn't change size once it's moved to the next time panel
                var spaceLeftInPanel = panelWidth -lastOffset.GetValueOrDefault();
                //distance to next keyframe (if exists, time > duration, and the next keyframe is visible, finds the space on the panel remaining)
                var exceedsPanel = panelWidth - thisOffset;
                // Example: panel 100, this flag at 80, previous flag ending at 30 gives space 70
                // and exceedsPanel 20; 70 is not less than 20, so the gap width is used.
                if (spaceLeftInPanel < exceedsPanel)
                {
                    childSize.Width = exceedsPanel;
                }
                else
                {
                    childSize.Width = timeElementWidth;
                }
            }

            child.Measure(childSize);

            //Desired size is the width of the last child (left to right)
            desiredSize.Width = Math.Max(desiredSize.Width, thisOffset);
            desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
        }

        return desiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        foreach (UIElement child in Children)
        {
            var horizontalOffset = GetPixelOffset(child);


            if (SizeChildrenToAvailableSpace)
            {
                child.Arrange(new Rect(horizontalOffset, 0, child.DesiredSize.Width, finalSize.Height));
            }
            else
            {
                var exceedsPanel = horizontalOffset + child.DesiredSize.Width;
                var displacement = 0.0;

                // A flag running past the right edge is pulled back by its overflow, but never by
                // more than the panel width.
                if (exceedsPanel > finalSize.Width)
                {
                    displacement = Math.Min(exceedsPanel - finalSize.Width, finalSize.Width);
                    horizontalOffset -= displacement;
                }

                child.Arrange(new Rect(horizontalOffset, 0, child.DesiredSize.Width,
                    child.DesiredSize.Height));

                if (VisualTreeHelper.GetChildrenCount(child) > 0)
                {
                    if (VisualTreeHelper.GetChild(child, 0) is ParameterFlag parameterFlag)
                    {
                        //Parameter flag needs to have the tail adjunsted to the displacement
                        parameterFlag.TailOffset = displacement;
                    }
                }
            }

            // A selected parameter draws above the others, which all share z-index 0.
            SetZIndex(child, GetIsSelectedParameter(child) ? 1 : 0);
        }

        Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width,
            finalSize.Height + (ClipHeightPadding * 2)));

        return finalSize;
    }
}
