/*
 * Traces a freehand path while the mouse is being dragged. The path starts from the points
 * gathered before the drag threshold was crossed. Each update appends the pointer position as a
 * new point. Finishing converts every point to screen coordinates and reports the result as a
 * freehand selection. Cancelling discards the path and returns to the idle freehand state instead
 * of ending the selection.
 */
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.Command;
using Selection.UI;

namespace Selection.State
{
  public class SelectionFreehandDraggingRegionState : SelectionState
  {
    readonly SelectionFreehandDraggingRegionViewModel _viewModel;

    public SelectionFreehandDraggingRegionViewModel ViewModel => _viewModel;

    public SelectionFreehandDraggingRegionState(RegionSelectionProvider context, PointCollection dragPoints)
        : base(context)
    {
      _viewModel = new SelectionFreehandDraggingRegionViewModel
                   {
                       Common = context.CommonViewModel,
                       SelectionPoints = dragPoints,
                       UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                       FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                       CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
                   };
    }

    public override void EnterState()
    {
      Context.SelectionWindow.DataContext = _viewModel;
    }

    public override void LeaveState()
    {
    }

    void UpdateSelectionArea(Point pt)
    {
      // Copies the existing points and adds the new one, so the property setter always receives a
      // new collection instead of a mutated one.
      var newPoints = new PointCollection(_viewModel.SelectionPoints) { pt };
      _viewModel.SelectionPoints = newPoints;
    }

    PointCollection WindowPointsToScreenPoints(PointCollection windowPoints)
    {
      var screenPoints = new PointCollection();
      // Points are converted one by one in their original order, so the reported polygon keeps the
      // drawing order.
      for (var i = 0; i < windowPoints.Count; i++)
      {
        var pointInScreenCoords = Context.SelectionWindow.WindowToScreen(windowPoints[i]);
        screenPoints.Add(pointInScreenCoords);
      }

      return screenPoints;
    }

    void FinishRegionSelection()
    {
      var screenPoints = WindowPointsToScreenPoints(_viewModel.SelectionPoints);
      Context.OnSelectionCompleted(new SelectionFreehandEventArgs(screenPoints));
    }

    void CancelRegionSelection()
    {
      // A new idle state replaces this one, which throws the current path away while the selection
      // window stays up.
      Context.ChangeState(new SelectionFreehandRegionState(Context));
    }
  }
}
