/*
 * Turns a mouse drag on this thumb into a selection rectangle held by a shared manager object,
 * placed in a container element's coordinates. Drag start fixes an anchor point and opens the
 * rectangle. Each drag delta recomputes the bounds from that anchor, and drag completion closes
 * the rectangle and zeroes its bounds. Both dependency properties must be set before the drag
 * begins, or the start handler does nothing.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// Interaction logic for BinItemMultiSelectRectangleThumb.xaml
/// </summary>
public partial class BinItemMultiSelectRectangleDragThumb : Thumb
{
  public static readonly DependencyProperty MultiSelectRectangleManagerProperty =
    DependencyProperty.Register(nameof(MultiSelectRectangleManager), typeof(MultiSelectRectangleManagerBase),
      typeof(BinItemMultiSelectRectangleDragThumb), new PropertyMetadata(null));

  public static readonly DependencyProperty BinContainerProperty =
    DependencyProperty.Register(nameof(BinContainer), typeof(FrameworkElement),
      typeof(BinItemMultiSelectRectangleDragThumb), new PropertyMetadata(null));

  /// <summary>
  /// Anchor of the current drag in BinContainer coordinates; every delta is measured from it.
  /// </summary>
  private Point _rectLocation;

  public BinItemMultiSelectRectangleDragThumb()
  {
    InitializeComponent();
    DragStarted += MultiSelectRectangleDragThumbDragStarted;
    DragDelta += MultiSelectRectangleDragThumbDragDelta;
    DragCompleted += MultiSelectRectangleDragThumbDragCompleted;
  }

  private void MultiSelectRectangleDragThumbDragStarted(object sender, DragStartedEventArgs e)
  {
    if (MultiSelectRectangleManager is null || BinContainer is null)
      return;

    // The press offset is relative to this thumb, so it is translated into container coordinates
    // to match where the manager draws.
    _rectLocation = TranslatePoint(new Point(e.HorizontalOffset, e.VerticalOffset), BinContainer);
    MultiSelectRectangleManager.Left = _rectLocation.X;
    MultiSelectRectangleManager.Top = _rectLocation.Y;
    MultiSelectRectangleManager.IsOpen = true;
  }

  private void MultiSelectRectangleDragThumbDragDelta(object sender, DragDeltaEventArgs e)
  {
    if (MultiSelectRectangleManager is null)
      return;

    // A negative change means dragging left of the anchor, so Left moves back and Width takes the
    // magnitude: anchor X 100 with change -30 gives Left 70 and Width 30.
    if (e.HorizontalChange < 0)
    {
      MultiSelectRectangleManager.Left = _rectLocation.X + e.HorizontalChange;
      MultiSelectRectangleManager.Width = -e.HorizontalChange;
    }
    else
    {
      MultiSelectRectangleManager.Left = _rectLocation.X;
      MultiSelectRectangleManager.Width = e.HorizontalChange;
    }

    // The vertical rule is the same, which keeps Height non-negative when dragging above the
    // anchor.
    if (e.VerticalChange < 0)
    {
      MultiSelectRectangleManager.Top = _rectLocation.Y + e.VerticalChange;
      MultiSelectRectangleManager.Height = -e.VerticalChange;
    }
    else
    {
      MultiSelectRectangleManager.Top = _rectLocation.Y;
      MultiSelectRectangleManager.Height = e.VerticalChange;
    }
  }

  private void MultiSelectRectangleDragThumbDragCompleted(object sender, DragCompletedEventArgs e)
  {
    if (MultiSelectRectangleManager is null)
      return;

    // Closing the rectangle and zeroing its bounds leaves no stale rectangle for the next drag.
    MultiSelectRectangleManager.IsOpen = false;
    MultiSelectRectangleManager.Left = 0;
    MultiSelectRectangleManager.Top = 0;
    MultiSelectRectangleManager.Width = 0;
    MultiSelectRectangleManager.Height = 0;
    _rectLocation = default;
  }

  public MultiSelectRectangleManagerBase MultiSelectRectangleManager
  {
    get => (MultiSelectRectangleManagerBase)GetValue(MultiSelectRectangleManagerProperty);
    set => SetValue(MultiSelectRectangleManagerProperty, value);
  }

  public FrameworkElement BinContainer
  {
    get => (FrameworkElement)GetValue(BinContainerProperty);
    set => SetValue(BinContainerProperty, value);
  }
}
