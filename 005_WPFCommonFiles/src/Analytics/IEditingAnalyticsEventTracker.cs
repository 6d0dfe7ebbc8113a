/*
 * Declares the editing analytics calls made by timeline code. EditingAnalyticsEventTracker
 * implements them under the Editing category.
 */
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.Annotations;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records what the user adds to and does on the timeline.
    /// </summary>
    public interface IEditingAnalyticsEventTracker
    {
        void AddPlaceholder(bool viaHotkey);
        void AddedAnimation(CannedAnimationType cannedAnimationType);
        void AddedAnnotation(CalloutType calloutType);
        void AddedEffect(string effectName);
        void AddedLibraryItemToTimeline();
        void AddedQuiz();
        void AddedTransition();
        void AddedVoiceNarration();
        void FavoritedItem();
        void GenerateAudioFromVoiceNarration();
        void GenerateScriptFromVoiceNarration();
        void GroupedMedia();
        /// <summary>
        /// Takes the whole set of added media rather than a count. The implementation sends one
        /// event per id.
        /// </summary>
        void TrackAddedMediaToTimeline(IEnumerable<ObjectId> mediaIds);
    }
}
