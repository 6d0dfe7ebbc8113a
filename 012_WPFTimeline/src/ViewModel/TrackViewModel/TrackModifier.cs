/*
 * Turns track-level requests into calls on the track, mixer and timeline services passed to the
 * constructor. The class keeps no state beyond those three references and two height limits.
 * Mixer-wide edits go to the mixer: insert, remove, swap, remove empty tracks, and the start and
 * stop calls. Per-track property changes, transitions and paste go to the track service, and paste
 * availability is asked of the timeline. Height is the only request whose value is changed before
 * it is forwarded.
 */
using System.Collections.Generic;
using Routines.Utils;
using WPFTimeline.TrackSoloing;
using WPFTimeline.ViewModel.MediaViewModel;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Timeline.Tracks;
using InteropDependencies.Transitions;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFTimeline.ViewModel.TrackViewModel;

public class TrackModifier : ITrackModifier
{
    /// <summary>
    /// These two constants are the lower and upper bounds given to ClampUtil.Clamp in
    /// RequestChangeHeight.
    /// </summary>
    const double DefaultTrackHeight = 29d;
    const double MaxTrackHeight = 400d;

    readonly ITrack _track;
    readonly IMixer _mixer;
    readonly ITimeline _timeline;

    public TrackModifier(ITrack track, IMixer mixer, ITimeline timeline)
    {
        _track = track ?? throw new ArgumentNullException(nameof(track));
        _mixer = mixer ?? throw new ArgumentNullException(nameof(mixer));
        _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
    }
    public void RequestInsertTrack(ObjectId mixerId, int index)
    {
        _mixer.AddTrack(mixerId, index);
    }

    public void RequestRemoveTrack(ObjectId trackId)
    {
        _mixer.RemoveTrack(trackId);
    }

    public void RequestRemoveEmptyTracks(ObjectId mixerId)
    {
        _mixer.RemoveEmptyTracks(mixerId);
    }

    public void RequestChangeIsLocked(ObjectId trackId, bool isLocked)
    {
        _track.SetTrackLocked(trackId, isLocked);
    }

    public void RequestChangeIsHidden(ObjectId trackId, bool isHidden)
    {
        _track.SetTrackHidden(trackId, isHidden);
    }

    public void RequestChangeMatteMode(ObjectId trackId, MatteModes matteMode)
    {
        _track.SetTrackMatteMode(trackId, matteMode);
    }
    public void RequestChangeHeight(ObjectId trackId, double newHeight)
    {
        // The value forwarded is the result of clamping against DefaultTrackHeight and
        // MaxTrackHeight, not the raw request. newHeight is passed by ref, so the clamp may also
        // change the local copy.
        var clampedNewHeight = ClampUtil.Clamp(DefaultTrackHeight, ref newHeight, MaxTrackHeight);
        _track.ChangeTrackHeight(trackId, clampedNewHeight);
    }
    public void RequestChangeIsMagnetic(ObjectId trackId, bool isMagnetic)
    {
        _track.SetTrackIsMagnetic(trackId, isMagnetic);
    }

    /// <summary>
    /// Solo is applied to the whole batch of ids in one call rather than track by track.
    /// </summary>
    public void RequestChangeIsSolo(IEnumerable<ObjectId> trackIds, bool isSolo)
    {
        _track.SetTracksIsSolo(trackIds, isSolo);
    }
    public void RequestChangeText(ObjectId trackId, string newText)
    {
        _track.RenameTrack(trackId, newText);
    }

    public void RequestAddTransitionToSelectedMedia(string transitionName, TransitionPosition pos)
    {
        _track.AddTransitionToSelectedMedia(transitionName, pos);
    }

    public void RequestAddTransitionToMedia(ObjectId mediaId, string transitionName, TransitionPosition pos)
    {
        _track.AddTransitionToMedia(mediaId, transitionName, pos);
    }
    
    /// <summary>
    /// Paste availability is asked of the timeline alone, so the answer is the same whichever track
    /// is the target.
    /// </summary>
    public bool CanPasteAtTrack()
    {
        return _timeline.CanPaste();
    }

    public void PasteAtTrack(ObjectId trackId, long startTime)
    {
        _track.PasteAtTrack(trackId, startTime);
    }

    public void RequestSwapTrack(ObjectId mixerId, ObjectId trackId1, ObjectId trackId2)
    {
        _mixer.SwapTracks(mixerId, trackId1, trackId2);
    }

    /// <summary>
    /// Forwarded unchanged to the mixer with no state kept here, so nothing in this class checks
    /// that each start is matched by a stop.
    /// </summary>
    public void StartMixerChanges()
    {
        _mixer.StartMixerChanges();
    }

    public void StopMixerChanges()
    {
        _mixer.StopMixerChanges();
    }
}
