/*
 * Defines how caption UI works with caption data it does not hold. Events push changes out to the
 * UI: text, timing, index, selection, locking, global styling and play state. Edit methods take a
 * captionable media id and a caption keyframe id that together pick the caption. The gate extends
 * IUncertain, so IsReady and the GateReady event tell callers when it can be used. Global styling,
 * import and export, ADA font queries and the playback stopper also go through it.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Captions;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Kinds of cause for a caption selection update; the enum sets no explicit values, so
    /// MediaChange, PlayheadChange and CoercedValue are 0, 1 and 2 in that order.
    /// </summary>
    public enum CaptionSelectionUpdateType
    {
        MediaChange,
        PlayheadChange,
        CoercedValue,
    }

    public interface ICaptionsGate : IUncertain
    {
        event EventHandler<CaptionAddedUIEventArgs> CaptionAdded;
        event EventHandler<CaptionUIEventArgs> CaptionRemoved;
        event EventHandler<CaptionTextChangedUIEventArgs> CaptionTextChanged;
        event EventHandler<CaptionTimeChangedUIEventArgs> CaptionTimeChanged;

        event EventHandler<CaptionIndexChangedUIEventArgs> CaptionIndexChanged;
        event EventHandler<CaptionSelectionChangedUIEventArgs> CaptionSelectionChanged;
        event EventHandler<CaptionLockedChangedUIEventArgs> CaptionLockedChanged;
        event EventHandler<CaptionUIEventArgs> CaptionAddAfterChanged; // Used to strategically highlight the add a block button
        event EventHandler<CaptionGlobalPropertiesChangedUIEventArgs> CaptionGlobalPropertiesChanged;
        event EventHandler<EventArgs> ClearAllCaptions;

        event EventHandler<TimelinePlayStateEventArgs> PlayStateChanged;

        // Used to alert the UI to update their values after Captions are loaded
        event EventHandler<CaptionDimensionsChangedEventArgs> CaptionDimensionsChanged;

        // Used to alert the UI that the Gate is Ready. The Gate starts as Not Ready.
        event EventHandler<EventArgs> GateReady;

        void AddCaption();
        bool HasCaptions();
        /// <summary>
        /// Edits name a caption by two ids: the captionable media that holds it, and the caption
        /// keyframe within that media.
        /// </summary>
        void ChangeCaptionText(ObjectId captionableMediaId, ObjectId captionKeyframeId, RichText text);
        void SelectCaptionMedia(ObjectId captionableMediaId);
        void DeselectCaption(ObjectId captionableMediaId);

        /// <summary>
        /// Only for newly created captions that aren't on the timeline yet
        /// </summary>
        /// <param name="captionableMediaId"></param>
        /// <param name="captionKeyframeId"></param>
        /// <param name="splitIndex"></param>
        void SplitText(ObjectId captionableMediaId, ObjectId captionKeyframeId, int splitIndex);

        /// <summary>
        /// SplitText is limited to captions not yet on the timeline, and this variant declares no
        /// such limit; both take the same text split index.
        /// </summary>
        void SplitTextAtPlayhead(ObjectId captionableMediaId, ObjectId captionKeyframeId, int splitIndex);
        void SplitCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId, RichText captionText);

        void DeleteAllCaptions();

        bool CanMergeWithPreviousCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId);

        bool CanMergeWithNextCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId);

        void MergeCaptionWithPrevious(ObjectId captionableMediaId, ObjectId captionKeyframeId);

        void MergeCaptionWithNext(ObjectId captionableMediaId, ObjectId captionKeyframeId);

        /// <summary>
        /// Duration is passed as a long, and the interface does not state its unit, so match what
        /// the implementation reads.
        /// </summary>
        void ChangeCaptionDuration(ObjectId captionableMediaId, ObjectId captionKeyframeId, long duration);
        ObjectId GetSelectedCaptionId();
        void MovePlayheadToCaptionStart(ObjectId captionableMediaId, ObjectId captionKeyframeId);
        bool IsUIUpdating();

        void SetGlobalFontFamily(string fontFamily);
        void SetGlobalTextColor(System.Windows.Media.Color color);
        void SetGlobalFontSize(int size);
        void SetGlobalFillColor(System.Windows.Media.Color color);
        void SetGlobalTextAlignment(FontHorizontalAlignment alignment);
        /// <summary>
        /// splitIndex is passed by ref, so the call can change the caller's split index as well as
        /// returning the array of wrap indexes.
        /// </summary>
        int[] WordWrapIndexes(RichText richText, ref int splitIndex);

        /// <summary>
        /// Import and export each return a bool for the caller to check, and the file path is
        /// passed straight through.
        /// </summary>
        bool ImportCaptions(string filePath);
        bool ExportCaptions(string filePath);

        List<string> GetADAFontList();

        void MakeCompliant();

        string GetDefaultADAFont();

        void CombineAllCaptionsPastOption(SyncCaptionsStart syncStart, bool allowAdjustPlayhead);

        void EnablePlaybackStopper();

        void DisablePlaybackStopper();

        bool AreThereCaptionsPastPlayhead();

        void MoveStartOfCaptionToPlayhead(ObjectId captionableMediaId, ObjectId captionKeyframeId);

        void SetShouldUpdateSelectionAndAddAfter(bool value);

        bool IsCaptionMediaSelected(ObjectId captionableMediaId);
    }
}
