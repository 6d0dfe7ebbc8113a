/*
 * Turns timeline drag-and-drop gestures into calls on the timeline and track gates. Assets, media
 * and callouts dropped onto a track are inserted at the drop offset, clamped to zero. StartDrag
 * sets the track provider's IsMediaDragging flag, and EndDrag acts only while that flag is set,
 * clearing it first. The gate's EndDrag therefore runs at most once per started drag.
 * Temporary-track, enter/leave and smart-focus requests pass straight through to the gates.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.Timeline;
using ITimeline = WPFCommonFiles.Interfaces.ITimeline;
using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFCommonFiles.Drags;
using Prism.Events;
using WPFCommonFiles.Events;
using WPFCommonFiles.Input;

namespace WPFTimeline.ViewModel.MediaViewModel;

public class MediaDragger : IMediaDragger
{
    private readonly ITimeline _timelineGate;
    private readonly WPFCommonFiles.Interfaces.ITrack _trackGate;
    private readonly ITrackProvider _trackProvider;
    private readonly IMediaManager _mediaManager;
    private readonly IDragState _dragState;        
    private readonly IEventAggregator _eventAggregator;

    public MediaDragger(ITimeline timelineGate, WPFCommonFiles.Interfaces.ITrack trackGate, ITrackProvider trackProvider, IMediaManager mediaManager, IDragState dragState, IEventAggregator eventAggregator)
    {
        _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _trackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
        _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
        _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
    }

    public CreatedObjectIds AddAssetsToTrack(ITrackViewModel track, long offset, string[] files)
    {
        // Negative offsets are clamped to 0 before they reach the gate; the media and callout
        // variants do the same.
        if (offset < 0)
        {
            offset = 0;
        }

        return _trackGate.AddAssetsToTrack(track.ParentMixerId, track.TrackId, offset, files);
    }
    
    public CreatedObjectIds AddMediasToTrack(ITrackViewModel track, long offset, string[] files)
    {
        if (offset < 0)
        {
            offset = 0;
        }

        return _trackGate.AddMediasToTrack(track.ParentMixerId, track.TrackId, offset, files);
    }

    public CreatedObjectIds AddCalloutToTrack(ITrackViewModel track, long offset, string fileName, string calloutType, string themeId)
    {
        if (offset < 0)
        {
            offset = 0;
        }

        return _trackGate.AddCalloutToTrack(track.TrackId, offset, fileName, calloutType, themeId);
    }

    /// <summary>
    /// Marks dragging, then selects the clip or, if already selected, clears its selected
    /// keyframes. A null media skips selection and only marks dragging.
    /// </summary>
    public bool StartDrag(MediaViewModelBase media)
    {
        // To simulate a drag of a newly drag and dropped video
        _trackProvider.IsMediaDragging = true;

        // The multiple-selection key state is read once here and decides whether selecting this
        // clip adds to the current selection or replaces it.
        bool appendSelection = KeyboardUtil.IsMultipleSelectionKeyDown();
        if (media != null)
        {
            if (media.IsSelected)
            {
                media.KeyframeModifier.ClearSelectedKeyframes();
            }
            else
            {
                _mediaManager.SetIsMediaSelected(media.MediaId, true, appendSelection);
            }
        }

        if (media == null)
        {
            return true;
        }

        // The flag stays set even if the gate refuses the drag, so a later EndDrag still calls the
        // gate; a null media returns true above without contacting it.
        return _timelineGate.StartDrag(media.MediaId);
    }

    public void UpdateDrag(ObjectId currentTrackId, long time)
    {
        _timelineGate.UpdateDrag(currentTrackId, time);
    }

    public void RippleInsertUpdateDrag(ObjectId currentTrackId, long time)
    {
        _timelineGate.RippleInsertUpdateDrag(currentTrackId, time);
    }

    public void EndDrag(MediaViewModelBase media, bool dragSuccess)
    {
        // Without a matching StartDrag the flag is false and the call is ignored, so duplicate
        // EndDrag calls reach the gate only once.
        if (!_trackProvider.IsMediaDragging)
        {
            return;
        }

        _trackProvider.IsMediaDragging = false;
        _timelineGate.EndDrag(dragSuccess);
        
        // For custom track auto switching
        if (_dragState.IsMediaDragDrop)
        {
            return;
        }

        // The end-of-drag event is published only for drags that are not media drag-drops; the
        // gate has already ended the drag in both cases.
        _eventAggregator.GetEvent<MediaDraggerEndDragEvent>().Publish();
    }

    public void OnDragEnterTimeline()
    {
        _trackGate.OnDragEnterTimeline();
    }

    public void OnDragLeaveTimeline()
    {
        _trackGate.OnDragLeaveTimeline();
    }
    
    public void AddTemporaryTracksForDrag()
    {
        _timelineGate.AddTemporaryTracksForDrag();
    }

    public void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds)
    {
        _timelineGate.MarkTracksAsTemporary(trackIds);
    }

    public void ApplySmartFocusDragDrop(ObjectId mediaId)
    {
        _timelineGate.ApplySmartFocusDragDrop(mediaId); 
    }
}
