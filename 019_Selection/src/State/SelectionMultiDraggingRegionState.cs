/*
 * Drags out one new rectangle from a fixed anchor point while keeping the areas already chosen.
 * Each pointer update builds the rectangle between the anchor and the pointer and, when a ratio is
 * locked, reshapes it. The result is stored both in window coordinates and in screen pixels.
 * Finishing appends the rectangle to the list and returns to the multi-region state, and
 * cancelling returns there without it. Changing the locked ratio reapplies it at once, using the
 * last selection point.
 */
using System.Collections.Generic;
using System.Windows;
using WPFCommonViewModel.Command;
using Selection.UI;

namespace Selection.State
{
  public class SelectionMultiDraggingRegionState : SelectionState
  {
    readonly SelectionMultiDraggingRegionViewModel _viewModel;

    public SelectionMultiDraggingRegionViewModel ViewModel => _viewModel;

    public SelectionMultiDraggingRegionState(RegionSelectionProvider context, Point selectionAnchorPoint, List<Rect> selectionAreas)
        : base(context)
    {
      _viewModel = new SelectionMultiDraggingRegionViewModel
                   {
                       Common = context.CommonViewModel,
                       SelectionAnchorPoint = selectionAnchorPoint,
                       SelectionArea = new WPFCommonControls.ViewModels.RectangleViewModel(new Rect(selectionAnchorPoint, selectionAnchorPoint)),
                       SelectionAreas = selectionAreas,
                       UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                       FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                       CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
                       UpdateRegionLockingAspectRatioCommand = new RelayCommand<AspectRatio>(UpdateRegionLockingAspectRatio),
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
      // Rect(Point, Point) normalises its corners, so dragging in any direction from the anchor
      // gives a valid rectangle.
      var newRect = new Rect(_viewModel.SelectionAnchorPoint, pt);
      AdjustSelectionAreaForAspectRatioLocking(ref newRect, _viewModel.SelectionAnchorPoint, pt);
      var newRectInPixels = Context.SelectionWindow.WindowToScreen(newRect);
      _viewModel.SelectionArea = new WPFCommonControls.ViewModels.RectangleViewModel(newRect);
      _viewModel.SelectionAreaInPixels = new WPFCommonControls.ViewModels.RectangleViewModel(newRectInPixels);
    }

    /// <summary>
    /// The longer side is kept and the other side is derived from it. If Ratio() is 2, a 300x100
    /// drag becomes 300x150. When the pointer lies above or left of the anchor, the rectangle is
    /// moved back so that it still grows away from the anchor.
    /// </summary>
    void AdjustSelectionAreaForAspectRatioLocking(ref Rect rect, Point anchorPoint, Point pt)
    {
      if (_viewModel.RegionLockingAspectRatio != AspectRatio.AspectRatioNone)
      {
        if (rect.Width > rect.Height)
        {
          rect.Height = rect.Width / _viewModel.RegionLockingAspectRatio.Ratio();
          if (pt.Y < anchorPoint.Y)
          {
            rect.Y = anchorPoint.Y - rect.Height;
          }
        }
        else
        {
          rect.Width = rect.Height * _viewModel.RegionLockingAspectRatio.Ratio();
          if (pt.X < anchorPoint.X)
          {
            rect.X = anchorPoint.X - rect.Width;
          }
        }
      }
    }

    void FinishRegionSelection()
    {
      // Copies the list before adding, so the list passed into the constructor is not changed and
      // the setter gets a new instance.
      var newList = new List<Rect>(_viewModel.SelectionAreas) { _viewModel.SelectionArea.Rect };
      _viewModel.SelectionAreas = newList;
      Context.ChangeState(new SelectionMultiRegionState(Context, _viewModel.SelectionAreas));
    }

    void CancelRegionSelection()
    {
      Context.ChangeState(new SelectionMultiRegionState(Context, _viewModel.SelectionAreas));
    }

    void UpdateRegionLockingAspectRatio(AspectRatio aspectRatio)
    {
      _viewModel.RegionLockingAspectRatio = aspectRatio;
      // Re-runs the update at the last known pointer position so the new ratio appears without
      // waiting for the mouse to move.
      UpdateSelectionArea(_viewModel.Common.SelectionPoint);
    }
  }
}
