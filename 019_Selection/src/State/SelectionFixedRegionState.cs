/*
 * Runs the selection mode in which a rectangle of one fixed size follows the pointer. The
 * constructor builds the view model and wires its commands, and EnterState binds that view model
 * to the shared selection window and shows the window. Each pointer update centres the rectangle
 * on the pointer and then pushes it back inside the virtual screen. Finishing converts the
 * rectangle from window to screen coordinates before reporting completion to the provider, while
 * cancelling ends the whole selection.
 */
using System.Windows;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;
using Selection.UI;

namespace Selection.State
{
  public class SelectionFixedRegionState : SelectionState
  {
    readonly SelectionFixedRegionViewModel _viewModel;
    /// <summary>
    /// Set once in the constructor and reused by every update, so the selection moves but is never
    /// resized.
    /// </summary>
    Size _fixedRegionSize;

    public SelectionFixedRegionViewModel ViewModel => _viewModel;

    public SelectionFixedRegionState(RegionSelectionProvider context, Size fixedRegionSize)
        : base(context)
    {
      _fixedRegionSize = fixedRegionSize;
      _viewModel = new SelectionFixedRegionViewModel
                   {
                       Common = context.CommonViewModel,
                       SelectionArea = new RectangleViewModel(new Rect(Context.CommonViewModel.SelectionPoint, _fixedRegionSize)),
                       UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                       FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                       CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
                   };
    }

    public override void EnterState()
    {
      Context.SelectionWindow.DataContext = _viewModel;
      Context.SelectionWindow.Show();
    }

    public override void LeaveState()
    {
    }

    void UpdateSelectionArea(Point pt)
    {
      // Offsets by half the size so the pointer sits at the centre, e.g. a 200x100 region at
      // (500,300) gets its top-left at (400,250).
      var topLeftPoint = new Point(pt.X - _fixedRegionSize.Width/2, pt.Y - _fixedRegionSize.Height/2);
      var newRect = new Rect(topLeftPoint, _fixedRegionSize);
      KeepFixedRegionOnScreen(ref newRect);
      _viewModel.SelectionArea = new RectangleViewModel(newRect);
    }

    /// <summary>
    /// Moves the rectangle without resizing it. Right and bottom are checked before left and top,
    /// so a region larger than the virtual screen ends up pinned at 0. Example: width 200, screen
    /// width 1920 and Right 2000 give X = 1720.
    /// </summary>
    void KeepFixedRegionOnScreen(ref Rect rectInWindowCoords)
    {
      if (rectInWindowCoords.Right > Context.ScreenFinder.VirtualScreenWidth)
      {
        rectInWindowCoords.Location = new Point(Context.ScreenFinder.VirtualScreenWidth - rectInWindowCoords.Width, rectInWindowCoords.Y);
      }
      if (rectInWindowCoords.Bottom > Context.ScreenFinder.VirtualScreenHeight)
      {
        rectInWindowCoords.Location = new Point(rectInWindowCoords.X, Context.ScreenFinder.VirtualScreenHeight - rectInWindowCoords.Height);
      }
      if (rectInWindowCoords.Left < 0)
      {
        rectInWindowCoords.Location = new Point(0, rectInWindowCoords.Y);
      }
      if (rectInWindowCoords.Top < 0)
      {
        rectInWindowCoords.Location = new Point(rectInWindowCoords.X, 0);
      }
    }

    void FinishRegionSelection()
    {
      // The view model holds window coordinates, so the rectangle is converted to screen
      // coordinates before it is reported.
      Context.OnSelectionCompleted(new SelectionEventArgs(Context.SelectionWindow.WindowToScreen(_viewModel.SelectionArea.Rect)));
    }

    void CancelRegionSelection()
    {
      Context.OnSelectionCanceled();
    }
  }
}
