using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.ViewModel;

/// <summary>
/// View model for the multi select rectangle used by the timeline
/// </summary>
public class MultiSelectRectangleManager(
    ISelectionGate selectionGate,
    IMediaSelector mediaSelector) : MultiSelectRectangleManagerBase
{
    /// <summary>
    /// Both dependencies are required; null throws at construction.
    /// </summary>
    private readonly ISelectionGate _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
    private readonly IMediaSelector _mediaSelector = mediaSelector ?? throw new ArgumentNullException(nameof(mediaSelector));

    #region Selection Events
    /// <summary>
    /// Selection changed event args for this object.
    /// </summary>
    public class MSRSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Flag to specify if anything was selected when calculating what was in the multi select rectangle
        /// </summary>
        public bool IsAnythingSelected { get; set; }
    }

    /// <summary>
    /// Selection changed event handlers to notify subscribers that there are new elements inside
    /// the multi select rectangle based on the position of the mouse
    /// </summary>
    public event EventHandler<MSRSelectionChangedEventArgs> SelectionChanged;

    protected virtual void OnSelectionChanged(MSRSelectionChangedEventArgs e)
    {
        SelectionChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Creates and triggers the event
    /// </summary>
    public void TriggerSelectionChanged()
    {
        // Reports whether any media is selected in the selection gate overall, not only media
        // inside the rectangle.
        var args = new MSRSelectionChangedEventArgs
        {
            IsAnythingSelected = _selectionGate.IsAnyMediaSelected()
        };

        OnSelectionChanged(args);
    }

    #endregion

    #region Cache

    /// <summary>
    /// Pending selections collected while the rectangle is dragged and applied together in
    /// ApplySelection.
    /// </summary>
    private readonly List<Tuple<ObjectId, bool, bool>> _mediaForSelection = [];

    public void AddMediaForSelection(ObjectId mediaId, bool selected, bool multiple)
    {
        var mediaSelection = new Tuple<ObjectId, bool, bool>(mediaId, selected, multiple);

        // Tuples compare by value, so the same id with different flags is stored as a separate
        // entry.
        if (!_mediaForSelection.Contains(mediaSelection))
        {
            _mediaForSelection.Add(mediaSelection);
        }
    }

    public void RemoveMediaForSelection(ObjectId mediaId)
    {
        // Removes every entry for the id, whatever flags it was added with.
        _mediaForSelection.RemoveAll(t => t.Item1 == mediaId);
    }

    #endregion

    public void ClearSelection(ClearSelectionFlags clearSelectionFlags = ClearSelectionFlags.None)
    {
        // Clears the pending cache too, so a later ApplySelection cannot reselect media from
        // before the clear.
        _mediaForSelection.Clear();
        _selectionGate.ClearSelection(clearSelectionFlags);
    }

    public void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple)
    {
        _mediaSelector.SetIsMediaSelected(mediaId, selected, multiple);
    }

    public List<ObjectId> GetSelectedMedia()
    {
        return _selectionGate.GetSelectedMedia();
    }

    public bool HasDrawn()
    {
        // A drag along only one axis still counts as drawn.
        return Width > 0 || Height > 0;
    }

    public void ApplySelection()
    {
        if (!_mediaForSelection.Any())
        {
            return;
        }

        // Select all the appropriate media
        var media = _mediaForSelection.Select(x => x.Item1).ToList();

        _mediaSelector.SetAreMultipleMediasSelected(media, true);
    }
}
