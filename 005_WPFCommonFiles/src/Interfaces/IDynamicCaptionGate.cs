using System;
using System.Collections.Generic;
using InteropDependencies.DynamicCaption;
using InteropDependencies.Model;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The engine's gate for dynamic captions: the transcript words of media, their editing and
    /// dragging, and the visualizer callouts that show them.
    /// </summary>
    public interface IDynamicCaptionGate
    {
        /// <summary>
        /// Raised when a transcription started by the engine has finished.
        /// </summary>
        event EventHandler<DynamicCaptionTranscriptionEventArgs> TranscriptionFinished;

        /// <summary>
        /// Adds a visualizer callout made from the style file at the time (timeline units) on the
        /// track; a track handle of -1 lets the engine pick the track.
        /// </summary>
        CreatedObjectIds AddDynamicCaptionVisualizerCallout(ObjectId trackId, long time, string filePath);

        bool IsDynamicCaptionSelected();

        string GetSelectedDynamicCaptionVisualizerCalloutDisplayName();

        void ChangeProperty(DynamicProperty property);

        void RevertProperty(DynamicProperty property);

        /// <summary>
        /// The words of the transcript of the selected media.
        /// </summary>
        List<DynamicCaptionWord> GetTranscriptionWords();

        bool MediaHasTranscript(ObjectId mediaId);

        /// <summary>
        /// Path of the media file whose transcript has the given handle.
        /// </summary>
        string GetFilePath(ObjectId transcriptId);

        /// <summary>
        /// Global timeline time of a word from its time relative to the media.
        /// </summary>
        long GetGlobalTimeForTranscriptionWord(long parametricTime);

        /// <summary>
        /// Adds an empty word at the time (timeline units, relative to the media).
        /// </summary>
        void AddWordToMedia(long relativeTime, ObjectId mediaId);

        void ChangeTranscriptionWordText(ObjectId mediaId, ObjectId wordId, string text);

        /// <summary>
        /// The text that marks a word as a pause.
        /// </summary>
        string GetSpeechToTextLibGapToken();

        void RemoveSelectedTranscriptWords();

        void SelectTranscriptWord(ObjectId wordId, ObjectId mediaId, bool isSelected, bool multiple);

        void StartDrag();

        /// <summary>
        /// Moves the dragged word from its old time to its new time (timeline units, relative to the
        /// media).
        /// </summary>
        void UpdateDrag(ObjectId mediaId, ObjectId wordId, long oldParametricTime, long newParametricTime);

        void EndDrag();

        /// <summary>
        /// Brings transcripts in line after the timeline changed.
        /// </summary>
        void UpdatePerTimelineChange();
    }
}
