using System;
using System.Drawing;
using System.Threading.Tasks;
using Selection;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Lets the user draw or pick the region to record in the selection window of the Selection
    /// library, and ends the selection when it is completed or cancelled.
    /// </summary>
    public class RegionCustomSelector : IRegionCustomSelector
    {
        private readonly ISelectionProvider _selectionProvider;

        public RegionCustomSelector(ISelectionProvider selectionProvider)
        {
            _selectionProvider = selectionProvider ?? throw new ArgumentNullException(nameof(selectionProvider));
        }

        /// <summary>
        /// The selected region is rounded outwards to whole pixels.
        /// </summary>
        public Task<RegionCustomSelectionResult> GetSelectionAsync()
        {
            var selection = new TaskCompletionSource<RegionCustomSelectionResult>();
            EventHandler<SelectionEventArgs> completed = null;
            EventHandler canceled = null;

            void Finish(RegionCustomSelectionResult result)
            {
                _selectionProvider.SelectionCompleted -= completed;
                _selectionProvider.SelectionCanceled -= canceled;
                _selectionProvider.EndSelection();
                selection.SetResult(result);
            }

            completed = (sender, e) => Finish(new RegionCustomSelectionResult(true, Rectangle.FromLTRB(
                (int)Math.Floor(e.SelectedRegion.Left), (int)Math.Floor(e.SelectedRegion.Top),
                (int)Math.Ceiling(e.SelectedRegion.Right), (int)Math.Ceiling(e.SelectedRegion.Bottom))));
            canceled = (sender, e) => Finish(new RegionCustomSelectionResult(false, Rectangle.Empty));
            _selectionProvider.SelectionCompleted += completed;
            _selectionProvider.SelectionCanceled += canceled;
            _selectionProvider.StartSelection();
            return selection.Task;
        }
    }
}
