/*
 * Shows the selection range as a band of pixels. Changes to the frame scale, the playhead or
 * either selection edge recompute the band's left offset and width, and hit testing accepts only
 * points inside that band. Start and end may come in either order, because the band uses the
 * smaller of the two as its left edge.
 */
using System;
using System.Windows;
using WPFTimeline.CustomControls;

namespace WPFTimeline.Playhead;

public partial class SelectionPlayheadTimelineRange: LeftClickPassThroughControl
{
    public SelectionPlayheadTimelineRange()
    {
        // The bounds are inclusive and are read from the current band on each test, so the hit
        // area follows later updates without being set again. With start equal to end, the band
        // has zero width at that edge.
        HitTestPredicate = point => SelectionXOffset <= point.X && point.X <= SelectionXOffset + SelectionPixelWidth;
        InitializeComponent();
    }
    
    public double PixelsPerFrame
    {
        get => (double)GetValue(PixelsPerFrameProperty);
        set => SetValue(PixelsPerFrameProperty, value);
    }
    public static readonly DependencyProperty PixelsPerFrameProperty =
        DependencyProperty.Register("PixelsPerFrame",
            typeof(double),
            typeof(SelectionPlayheadTimelineRange),
            new FrameworkPropertyMetadata(0.0, Update));

    public long PlayheadFrame
    {
        get => (long)GetValue(PlayheadFrameProperty);
        set => SetValue(PlayheadFrameProperty, value);
    }
    public static readonly DependencyProperty PlayheadFrameProperty =
        DependencyProperty.Register("PlayheadFrame",
            typeof(long),
            typeof(SelectionPlayheadTimelineRange),
            new FrameworkPropertyMetadata(0L, Update));

    public long SelectionStart
    {
        get => (long)GetValue(SelectionStartProperty);
        set => SetValue(SelectionStartProperty, value);
    }
    public static readonly DependencyProperty SelectionStartProperty =
        DependencyProperty.Register("SelectionStart",
            typeof(long),
            typeof(SelectionPlayheadTimelineRange),
            new FrameworkPropertyMetadata(0L, Update));

    public long SelectionEnd
    {
        get => (long)GetValue(SelectionEndProperty);
        set => SetValue(SelectionEndProperty, value);
    }
    public static readonly DependencyProperty SelectionEndProperty =
        DependencyProperty.Register("SelectionEnd",
            typeof(long),
            typeof(SelectionPlayheadTimelineRange),
            new FrameworkPropertyMetadata(0L, Update));

    /// <summary>
    /// One change callback is shared by the four layout inputs. It recomputes from all current
    /// values, so the order in which they change does not matter.
    /// </summary>
    private static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is SelectionPlayheadTimelineRange control)
        {
            control.UpdateValues();
        }
    }
    
    /// <summary>
    /// With 2 pixels per frame, start 40 and end 10 give 80 and 20 pixels, so the offset is 20 and
    /// the width is 60 plus 1, or 61. Equal edges give a width of 0, with no extra pixel.
    /// </summary>
    private void UpdateValues()
    {
        double startPixelWidth = PixelsPerFrame * SelectionStart;
        double endPixelWidth = PixelsPerFrame * SelectionEnd;
        SelectionXOffset = Math.Min(startPixelWidth, endPixelWidth);
        SelectionPixelWidth = Math.Max(startPixelWidth, endPixelWidth) - SelectionXOffset;
        
        if (SelectionStart != SelectionEnd)
        {
            SelectionPixelWidth += 1;
        }
    }

    public bool IsDragging
    {
        get => (bool)GetValue(IsDraggingProperty);
        set => SetValue(IsDraggingProperty, value);
    }
    
    /// <summary>
    /// It has no change callback, so it does not affect the band's offset or width.
    /// </summary>
    public static readonly DependencyProperty IsDraggingProperty =
        DependencyProperty.Register(
            nameof(IsDragging),
            typeof(bool),
            typeof(SelectionPlayheadTimelineRange),
            new PropertyMetadata(false));
    
    /// <summary>
    /// The setters are private, and only UpdateValues writes this value and SelectionPixelWidth.
    /// </summary>
    public double SelectionXOffset
    {
        get => (double)GetValue(SelectionXOffsetProperty);
        private set => SetValue(SelectionXOffsetProperty, value);
    }
    
    public static readonly DependencyProperty SelectionXOffsetProperty =
        DependencyProperty.Register(
            nameof(SelectionXOffset),
            typeof(double),
            typeof(SelectionPlayheadTimelineRange),
            new PropertyMetadata(0.0));
        
    public double SelectionPixelWidth
    {
        get => (double)GetValue(SelectionPixelWidthProperty);
        private set => SetValue(SelectionPixelWidthProperty, value);
    }
    
    public static readonly DependencyProperty SelectionPixelWidthProperty =
        DependencyProperty.Register(
            nameof(SelectionPixelWidth),
            typeof(double),
            typeof(SelectionPlayheadTimelineRange),
            new PropertyMetadata(0.0));
}
