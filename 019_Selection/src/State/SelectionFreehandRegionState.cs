/*
 * Idle freehand mode: EnterState binds its view model to the selection window and shows the
 * window. When a drag crosses the threshold, it hands over to the dragging state, seeded with the
 * points collected so far. Cancelling ends the whole selection through the provider.
 */
using WPFCommonViewModel.Command;
using Selection.UI;

namespace Selection.State
{
  public class SelectionFreehandRegionState : SelectionState
  {
    readonly SelectionFreehandRegionViewModel _viewModel;

    public SelectionFreehandRegionViewModel ViewModel => _viewModel;

    public SelectionFreehandRegionState(RegionSelectionProvider context)
        : base(context)
    {
      _viewModel = new SelectionFreehandRegionViewModel
                   {
                       Common = context.CommonViewModel,
                       EnterDraggingRegionSelectionCommand = new RelayCommand<DragThresholdEventArgs>(EnterDraggingRegionSelection),
                       CancelSelectionCommand = new RelayCommand(CancelSelection),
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

    void EnterDraggingRegionSelection(DragThresholdEventArgs args)
    {
      // The dragging state receives args.DragPoints as its starting path, so movement made before
      // the threshold was crossed is kept.
      Context.ChangeState(new SelectionFreehandDraggingRegionState(Context, args.DragPoints));
    }

    void CancelSelection()
    {
      Context.OnSelectionCanceled();
    }
  }
}
