/*
 * Thumb control whose DragPosition dependency property tells bindings which side it drags,
 * defaulting to End. It switches to a horizontal resize cursor on mouse enter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.Timeline;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for MediaEffectThumb.xaml
/// </summary>
public partial class MediaEffectThumb : UserControl
{
    public static readonly DependencyProperty DragPositionProperty =
        DependencyProperty.Register(nameof(DragPosition), typeof(DragPosition), typeof(MediaEffectThumb),
            new PropertyMetadata(DragPosition.End));

    public DragPosition DragPosition
    {
        get { return (DragPosition)GetValue(DragPositionProperty); }
        set { SetValue(DragPositionProperty, value); }
    }

    public MediaEffectThumb()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Sets the control's own Cursor, so the cursor applies only while the mouse is over this
    /// thumb.
    /// </summary>
    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
        Cursor = Cursors.SizeWE;
    }
}
