using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFTimeline.CustomPanels;

/// <summary>
/// Stacks tracks upward from the bottom, each taking the height given by its TrackHeight attached
/// property.
/// </summary>
public class TrackPanel : Panel
{
    public double PixelsAtEndOfTimeline
    {
        get => (double)GetValue(PixelsAtEndOfTimelineProperty);
        set => SetValue(PixelsAtEndOfTimelineProperty, value);
    }


    public double RightmostObjectPixelOffset
    {
        get => (double)GetValue(RightmostObjectPixelOffsetProperty);
        set => SetValue(RightmostObjectPixelOffsetProperty, value);
    }

    public double ScrollViewerPixelOffset
    {
        get => (double)GetValue(ScrollViewerPixelOffsetProperty);
        set => SetValue(ScrollViewerPixelOffsetProperty, value);
    }

    public static readonly DependencyProperty PixelsAtEndOfTimelineProperty = DependencyProperty.Register(
        nameof(PixelsAtEndOfTimeline), typeof(double), typeof(TrackPanel),
        new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty RightmostObjectPixelOffsetProperty = DependencyProperty.Register(
        nameof(RightmostObjectPixelOffset), typeof(double), typeof(TrackPanel),
        new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty ScrollViewerPixelOffsetProperty = DependencyProperty.Register(
        nameof(ScrollViewerPixelOffset), typeof(double), typeof(TrackPanel),
        new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty TrackHeightProperty =
        DependencyProperty.RegisterAttached(NeverTranslate("TrackHeight"), typeof(double), typeof(TrackPanel),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

    public static void SetTrackHeight(DependencyObject dependencyObject, double value)
    {
        dependencyObject.SetValue(TrackHeightProperty, value);
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        var desiredSize = new Size();

        foreach (var child in Children.Cast<UIElement>()
                     .Where(delegate(UIElement? element) { return element != null; }))
        {
            //Measure the child respecting the available width, and the track height using the height keyframes from the viewmodel
            var trackHeight = (double)child.GetValue(TrackHeightProperty);
            // The track height is passed as a firm limit, so the child's own content cannot make
            // its row taller.
            child.Measure(new Size(availableSize.Width, trackHeight));
            var childDesiredSize = child.DesiredSize;

            //Update the desired size so that it A) extends to the rightmost element, and B) has a total height of all the track heights
            desiredSize.Width = Math.Max(desiredSize.Width, childDesiredSize.Width + PixelsAtEndOfTimeline);
            // The total height is the sum of track heights, not desired heights; arrange depends
            // on the two agreeing.
            desiredSize.Height += trackHeight;
        }
        //Panel has to be at least as wide as the required width for the rightmost child, plus the end padding
        desiredSize.Width = Math.Max(desiredSize.Width, RightmostObjectPixelOffset + PixelsAtEndOfTimeline);

        //Panel has to be at least as wide to encompass all media, plus the padding before the start of the project
        desiredSize.Width = Math.Max(desiredSize.Width, ScrollViewerPixelOffset);

        return desiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Starting at the bottom edge, each track moves the rectangle up by its own height before
        // being arranged.
        var trackPositionRect = new Rect(finalSize) { Y = finalSize.Height };
        var zIndex = Children.Count - 1;
        foreach (var child in Children.Cast<UIElement>()
                     .Where(delegate(UIElement? element) { return element != null; }))
        {
            var trackHeight = (double)child.GetValue(TrackHeightProperty);
            //update vertical position of track
            trackPositionRect.Y -= trackHeight;
            trackPositionRect.Height = trackHeight;
            // A track wider than the panel keeps its desired width rather than being cut to the
            // panel.
            trackPositionRect.Width = Math.Max(finalSize.Width, child.DesiredSize.Width);

            child.Arrange(trackPositionRect);

            //Give tracks with a lower index a higher z-position, such that they are rendered in front-to-back order as intended
            SetZIndex(child, zIndex--);
        }

        return finalSize;
    }
}
