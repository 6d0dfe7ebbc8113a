/*
 * Maps each timeline action to one analytics event under the Editing category and hands it to the
 * gate given at construction. Most methods go through the private Track helper, which fixes the
 * category. The effect method calls the gate directly because its event is free text, not an enum
 * value. Media additions are counted one event per item, and placeholders choose between two
 * events by how they were added.
 */
using System;
using System.Collections.Generic;
using CamtasiaGeneration.Analytics;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.Animations;
using InteropDependencies.Annotations;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends what the user adds to and does on the timeline, all under the Editing category.
    /// </summary>
    public class EditingAnalyticsEventTracker : IEditingAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public EditingAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void AddPlaceholder(bool viaHotkey)
        {
            // A hotkey and any other way of adding a placeholder are told apart: true sends
            // Added_Placeholder_Shortcut_Key, false sends Added_Placeholder.
            Track(viaHotkey ? AnalyticsEventTypes.Added_Placeholder_Shortcut_Key : AnalyticsEventTypes.Added_Placeholder);
        }

        public void AddedAnimation(CannedAnimationType cannedAnimationType)
        {
            Track(AnalyticsEventTypes.Added_Animation);
        }

        public void AddedAnnotation(CalloutType calloutType)
        {
            Track(AnalyticsEventTypes.Added_Annotation);
        }

        /// <summary>
        /// The effect's own name is the event.
        /// </summary>
        public void AddedEffect(string effectName)
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Editing, effectName);
        }

        public void AddedLibraryItemToTimeline()
        {
            Track(AnalyticsEventTypes.Added_Library_Item_to_Timeline);
        }

        public void AddedQuiz()
        {
            Track(AnalyticsEventTypes.Added_Quiz);
        }

        public void AddedTransition()
        {
            Track(AnalyticsEventTypes.Added_Transition);
        }

        public void AddedVoiceNarration()
        {
            Track(AnalyticsEventTypes.Added_Voice_Narration);
        }

        public void FavoritedItem()
        {
            Track(AnalyticsEventTypes.Added_Favorited_Item);
        }

        public void GenerateAudioFromVoiceNarration()
        {
            Track(AnalyticsEventTypes.Generate_Audio_from_Voice_Narration);
        }

        public void GenerateScriptFromVoiceNarration()
        {
            Track(AnalyticsEventTypes.Generate_Script_from_Voice_Narration);
        }

        public void GroupedMedia()
        {
            Track(AnalyticsEventTypes.Grouped_Media);
        }

        /// <summary>
        /// One event for each media added.
        /// </summary>
        public void TrackAddedMediaToTimeline(IEnumerable<ObjectId> mediaIds)
        {
            // Enumerates the sequence once and sends one event per element without reading the
            // ids. Three ids give three events, an empty sequence gives none, and a null sequence
            // throws as the loop starts.
            foreach (var _ in mediaIds)
            {
                Track(AnalyticsEventTypes.Added_Media_to_Timeline);
            }
        }

        /// <summary>
        /// Every enum event in this class goes out through here, so changing the category on this
        /// one line moves all of them.
        /// </summary>
        private void Track(AnalyticsEventTypes analyticsEvent) => _analyticsGate.Track(AnalyticsCategoryTypes.Editing, analyticsEvent);
    }
}
