/*
 * Main state for picking several regions. Hovering highlights the window under the pointer, or the
 * whole monitor when that window covers the entire virtual screen. A click adds the highlighted
 * area, and a drag hands over to the dragging state with the current list. Clicking inside a
 * chosen area removes it together with every area linked to it by overlap. Finish reports all
 * areas in screen coordinates, and restart clears them. Finish and restart are enabled only while
 * the list is non-empty, so each list change must be followed by RefreshMultiSelectionCommands.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;
using Selection.UI;

namespace Selection.State
{
  public class SelectionMultiRegionState : SelectionState
  {
    readonly SelectionMultiRegionViewModel _viewModel;
    /// <summary>
    /// Kept as fields so RaiseCanExecuteChanged can be called whenever the list of areas changes.
    /// </summary>
    readonly ActionCommand _finishMultiSelectionCommand;
    readonly ActionCommand _restartMultiSelectionCommand;

    public SelectionMultiRegionViewModel ViewModel => _viewModel;

    public SelectionMultiRegionState(RegionSelectionProvider context, List<Rect> selectionAreas)
        : base(context)
    {
      _finishMultiSelectionCommand = new ActionCommand(FinishMultiSelection, HasMultiSelection);
      _restartMultiSelectionCommand = new ActionCommand(RestartMultiSelection, HasMultiSelection);

      _viewModel = new SelectionMultiRegionViewModel
                   {
                       Common = context.CommonViewModel,
                       SelectionAreas = selectionAreas,
                       UpdateSelectionAreaForWindowAtPointCommand = new RelayCommand<Point>(UpdateSelectionAreaForWindowAtPoint),
                       EnterDraggingRegionSelectionCommand = new RelayCommand<DragThresholdEventArgs>(EnterDraggingRegionSelection),
                       SelectWindowCommand = new RelayCommand(FinishSelectWindow),
                       CancelSelectionCommand = new RelayCommand(CancelSelection),
                       DeselectAreaCommand = new RelayCommand<Point>(DeselectArea),
                       FinishMultiSelectionCommand = _finishMultiSelectionCommand,
                       RestartMultiSelectionCommand = _restartMultiSelectionCommand,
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

    void UpdateSelectionAreaForWindowAtPoint(Point pt)
    {
      // The window finder works in screen coordinates, so the pointer is converted before the hit
      // test.
      var screenPoint = Context.SelectionWindow.WindowToScreen(pt);
      WindowInfo windowInfo = Context.WindowFinder.GetWindowAtPoint(screenPoint);
      Rect rectInScreenCoords = Rect.Empty;
      Rect rect = windowInfo.Rect;

      // Converted to window coordinates only to compare its size with the virtual screen.
      var windowRect = Context.SelectionWindow.ScreenToWindow(rect);

      // If whole screen
      if (windowRect.Width == Context.ScreenFinder.VirtualScreenWidth && windowRect.Height == Context.ScreenFinder.VirtualScreenHeight)
      {
        // A window that fills the whole virtual screen is replaced by the rectangle of the monitor
        // under the pointer.
        rect = Context.ScreenFinder.GetScreenRectFromPoint(screenPoint);
      }
      
      rectInScreenCoords = Context.SelectionWindow.ScreenToWindow(rect);
      // SelectionAreaInPixels gets the screen rectangle and SelectionArea gets the
      // window-coordinate one held in rectInScreenCoords.
      _viewModel.SelectionAreaInPixels = new RectangleViewModel(rect);
      _viewModel.SelectionArea = new RectangleViewModel(rectInScreenCoords);
    }

    void EnterDraggingRegionSelection(DragThresholdEventArgs args)
    {
      Context.ChangeState(new SelectionMultiDraggingRegionState(Context, args.DragStartPos, _viewModel.SelectionAreas));
    }

    void FinishSelectWindow()
    {
      // Copies, adds and reassigns, so the setter sees a new list; the command refresh then
      // re-evaluates HasMultiSelection.
      var newList = new List<Rect>(_viewModel.SelectionAreas) { _viewModel.SelectionArea.Rect };
      _viewModel.SelectionAreas = newList;
      RefreshMultiSelectionCommands();
    }

    void CancelSelection()
    {
      Context.OnSelectionCanceled();
    }

    /// <summary>
    /// Searches from the most recently added area backwards and handles only the first one
    /// containing the point, then stops.
    /// </summary>
    void DeselectArea(Point point)
    {
      var newList = new List<Rect>(_viewModel.SelectionAreas);
      for (var i = _viewModel.SelectionAreas.Count - 1; i >= 0; i--)
      {
        if (newList[i].Contains(point))
        {
          // To deal with overlapping windows
          var allNeedToRemove = TouchesRect(newList, newList[i]);
          newList.RemoveAll(x => allNeedToRemove.Contains(x));
          _viewModel.SelectionAreas = newList;
          RefreshMultiSelectionCommands();
          break;
        }
      }
    }

    /// <summary>
    /// Collects every rectangle that intersects touchesRect and, through recursion on a list
    /// without that rectangle, everything that intersects those in turn. With A overlapping B and B
    /// overlapping C, starting from A yields A itself, B and C. Duplicates can appear, but
    /// RemoveAll matches by value, so they do no harm.
    /// </summary>
    IList<Rect> TouchesRect(IList<Rect> rects, Rect touchesRect)
    {
      var touches = new List<Rect>();
      for (var i = rects.Count - 1; i >= 0; i--)
      {
        var rect = rects[i];
        if (touchesRect.IntersectsWith(rect))
        {
          touches.Add(rect);
          var newList = new List<Rect>(rects);
          newList.RemoveAt(i);
          touches.AddRange(TouchesRect(newList,rect));
        }
      }

      return touches;
    }

    IList<Rect> WindowRectsToScreenRects(IList<Rect> windowRects)
    {
      var screenRects = new List<Rect>();
      for (var i = 0; i < windowRects.Count; i++)
      {
        var rectInScreenCoords = Context.SelectionWindow.WindowToScreen(windowRects[i]);
        screenRects.Add(rectInScreenCoords);
      }

      return screenRects;
    }

    void FinishMultiSelection()
    {
      // Areas stay in window coordinates until completion, when each one is converted to screen
      // coordinates.
      Context.OnSelectionCompleted(new SelectionMultiRegionEventArgs(WindowRectsToScreenRects(_viewModel.SelectionAreas)));
    }

    bool HasMultiSelection()
    {
      // Shared CanExecute of the finish and restart commands.
      return _viewModel.SelectionAreas.Count > 0;
    }

    void RestartMultiSelection()
    {
      _viewModel.SelectionAreas = new List<Rect>();
      RefreshMultiSelectionCommands();
    }

    void RefreshMultiSelectionCommands()
    {
      _finishMultiSelectionCommand.RaiseCanExecuteChanged();
      _restartMultiSelectionCommand.RaiseCanExecuteChanged();
    }
  }
}
