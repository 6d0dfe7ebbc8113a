/*
 * Lays out keyframe markers along a horizontal time axis. Each child's frame number, set through
 * attached properties, is turned into a pixel offset using PixelsPerFrame. MeasureOverride gives
 * each child a width from its lead-in duration or its MinWidth, and takes the panel's height from
 * the tallest child. ArrangeOverride places each visible child so that its right edge sits at its
 * frame's offset, and orders children by descending frame to set their stacking order. The panel
 * then clips its content to its own width, with extra vertical room of ClipHeightPadding above and
 * below.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFTimeline.CustomPanels;

public class KeyframePanel : Panel
{
    /// <summary>
    ///     The amount we should pad our clip (out of the way of the timeline ruler). Must not be less than 0
    /// </summary>
    public double ClipHeightPadding { get; set; }

    /// <summary>
    /// Scale from frames to pixels, used both for the lead-in width in measure and for the
    /// horizontal offsets in arrange; the default is 1.
    /// </summary>
    public double PixelsPerFrame
    {
        get => (double)GetValue(PixelsPerFrameProperty);
        set => SetValue(PixelsPerFrameProperty, value);
    }

    /// <summary>
    ///     Keyframes should be positioned differently if they are part of the internal audio or visual media animation
    ///     timeline
    /// </summary>
    public bool IsInternalMediaAnimation
    {
        get => (bool)GetValue(IsInternalMediaAnimationProperty);
        set => SetValue(IsInternalMediaAnimationProperty, value);
    }

    public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(
        nameof(PixelsPerFrame), typeof(double), typeof(KeyframePanel),
        new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty IsInternalMediaAnimationProperty = DependencyProperty.Register(
        nameof(IsInternalMediaAnimation), typeof(bool), typeof(KeyframePanel), new PropertyMetadata(default(bool)));

    /// <summary>
    /// Frame that maps to pixel 0 for a child. GetKeyframePixelOffset subtracts it from the
    /// keyframe frame, so changing it only re-arranges the parent and does not re-measure it.
    /// </summary>
    public static readonly DependencyProperty EffectiveParametricStartFrameProperty =
        DependencyProperty.RegisterAttached(NeverTranslate("EffectiveParametricStartFrame"),
            typeof(long), typeof(KeyframePanel),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentArrange));

    /// <summary>
    /// Frame position of a child. It drives the child's pixel offset and its place in the
    /// descending sort that decides z-order.
    /// </summary>
    public static readonly DependencyProperty KeyframeFrameProperty =
        DependencyProperty.RegisterAttached(NeverTranslate("KeyframeFrame"),
            typeof(long), typeof(KeyframePanel),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    /// <summary>
    /// Children with this set receive a z-index equal to the child count in ArrangeOverride, which
    /// is at least as high as that of any other child.
    /// </summary>
    public static readonly DependencyProperty DrawnOnTopProperty =
        DependencyProperty.RegisterAttached(NeverTranslate("DrawnOnTop"),
            typeof(bool), typeof(KeyframePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange));

    /// <summary>
    /// Length in frames that GetLeadInPixelWidth converts into the width a child is measured with.
    /// </summary>
    public static readonly DependencyProperty LedInDurationInFramesProperty = DependencyProperty.RegisterAttached(
        NeverTranslate("LeadInDurationInFrames"), typeof(long), typeof(KeyframePanel),
        new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    /// <summary>
    /// Children set to false are left out of ArrangeOverride's sorted list, so they get no new
    /// position or z-index there; MeasureOverride still measures them.
    /// </summary>
    public static readonly DependencyProperty KeyframeVisibleProperty = DependencyProperty.RegisterAttached(
        NeverTranslate("KeyframeVisible"), typeof(bool), typeof(KeyframePanel),
        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    public static void SetEffectiveParametricStartFrame(DependencyObject dependencyObject, long value)
    {
        dependencyObject.SetValue(EffectiveParametricStartFrameProperty, value);
    }

    public static void SetKeyframeFrame(DependencyObject dependencyObject, long value)
    {
        dependencyObject.SetValue(KeyframeFrameProperty, value);
    }

    /// <summary>
    /// A null element yields 0 rather than throwing.
    /// </summary>
    protected static long GetKeyframeFrame(DependencyObject element)
    {
        if (element == null)
        {
            return 0;
        }

        return (long)element.GetValue(KeyframeFrameProperty);
    }

    public static void SetDrawnOnTop(DependencyObject dependencyObject, bool value)
    {
        dependencyObject.SetValue(DrawnOnTopProperty, value);
    }

    protected static bool GetDrawnOnTop(DependencyObject element)
    {
        if (element == null)
        {
            return false;
        }

        return (bool)element.GetValue(DrawnOnTopProperty);
    }

    public static void SetLeadInDurationInFrames(DependencyObject dependencyObject, long value)
    {
        dependencyObject.SetValue(LedInDurationInFramesProperty, value);
    }

    public static void SetKeyframeVisible(DependencyObject dependencyObject, bool value)
    {
        dependencyObject.SetValue(KeyframeVisibleProperty, value);
    }

    public static bool GetKeyframeVisible(DependencyObject element)
    {
        if (element == null)
        {
            return false;
        }

        return (bool)element.GetValue(KeyframeVisibleProperty);
    }


    /// <summary>
    /// Offset is (KeyframeFrame + optionalOffset - EffectiveParametricStartFrame) * PixelsPerFrame.
    /// For example, frame 30, offset 0 and start 10 at 2 pixels per frame give 40.
    /// </summary>
    protected double GetKeyframePixelOffset(DependencyObject element, long optionalOffset)
    {
        var keyframeOffset = (long)element.GetValue(KeyframeFrameProperty) + optionalOffset;
        var parametricStartFrame = (long)element.GetValue(EffectiveParametricStartFrameProperty);
        return (keyframeOffset - parametricStartFrame) * PixelsPerFrame;
    }


    /// <summary>
    /// A null element yields a width of 0. For example, a lead-in of 5 frames at 3 pixels per frame
    /// gives 15.
    /// </summary>
    protected double GetLeadInPixelWidth(DependencyObject element)
    {
        if (element == null)
        {
            return 0;
        }

        return (long)element.GetValue(LedInDurationInFramesProperty) * PixelsPerFrame;
    }


    /// <summary>
    /// Measures every child, visible or not, but the children's widths never enlarge the panel;
    /// only the tallest child's height matters.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
        // A finite available width is claimed in full, while an infinite one gives a desired width
        // of 0.
        var desiredSize = double.IsInfinity(availableSize.Width) ? new Size(0, 0) : new Size(availableSize.Width, 0);

        foreach (UIElement child in Children)
        {
            var leadInPixelWidth = GetLeadInPixelWidth(child);
            var childFrameworkElement = child as FrameworkElement;
            //Set the width to the minimum size there, in case there is a primary visual
            if (childFrameworkElement is not null)
            {
                // A lead-in of 15 pixels with a MinWidth of 20 is measured at 20.
                leadInPixelWidth = Math.Max(leadInPixelWidth, childFrameworkElement.MinWidth);
            }

            // Height is unconstrained, so each child reports its natural height, which then feeds
            // the panel's desired height.
            child.Measure(new Size(leadInPixelWidth, double.PositiveInfinity));

            //Try to allow the height of child elements to expand the height of the panel (to accommodate the primary visual's height if there is one)
            desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
        }

        return desiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Visible children, latest frame first; this order is what assigns the z-indices below.
        var sortedChildren = Children.Cast<UIElement>()
            .Where(delegate(UIElement? element) { return element != null && GetKeyframeVisible(element); }).OrderByDescending(GetKeyframeFrame).ToList();

        //If internal keyframe panel, find negative offset for rev points (and apply it below)
        long guaranteedKeyframe = 0;
        // The shift applies only to internal media animation panels whose DataContext is a
        // MediaViewModelBase with ParentMedia.IsRevMedia set. In that case StartFrameWithOffset is
        // added to every keyframe's frame; otherwise the shift stays 0.
        if (IsInternalMediaAnimation)
        {
            if (DataContext is ViewModel.ViewModelBase.MediaViewModelBase mediaVM && mediaVM.ParentMedia.IsRevMedia)
            {
                guaranteedKeyframe = mediaVM.MediaTimeDetails.StartFrameWithOffset;
            }
        }

        // Starts at 1 and rises with each child that is not drawn on top. Earlier frames are
        // arranged later in the loop, so they stack above later frames.
        var zIndex = 1;
        foreach (var child in sortedChildren)
        {
            var horizontalOffset = child == null ? 0 : GetKeyframePixelOffset(child, guaranteedKeyframe);

            var childWidth = child.DesiredSize.Width;

            // The rect ends at the offset, which puts the child's right edge on its frame. An
            // offset of 40 with a desired width of 12 spans 28 to 40, and every child gets the
            // panel's full height.
            child.Arrange(new Rect(horizontalOffset - childWidth, 0, childWidth,
                finalSize.Height));

            if (GetDrawnOnTop(child))
            {
                SetZIndex(child, sortedChildren.Count);
            }
            else
            {
                SetZIndex(child, zIndex);
                zIndex++;
            }
        }

        // Clips horizontally to the panel's width but extends ClipHeightPadding above and below.
        // With a height of 40 and a padding of 10, the clip runs from -10 to 50.
        Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width,
            finalSize.Height + (ClipHeightPadding * 2)));

        return finalSize;
    }
}
