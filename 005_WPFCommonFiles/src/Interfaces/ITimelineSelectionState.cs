/*
 * Holds flags describing what is selected on the timeline, plus Update methods that take argument
 * objects for quizzes, behaviors, effects, general selection and media; SelectionStateUpdated
 * announces changes. Some flags are get-only and each has a matching parameterless Update method,
 * which is the only way this interface offers to recompute them. The remaining flags are settable
 * directly by callers.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.Interfaces
{
    public interface ITimelineSelectionState
    {
        event EventHandler SelectionStateUpdated;

        bool EffectSelected { get; }
        
        bool BehaviorSelected { get; }

        bool ShowBehaviorsPanel { get; }

        void UpdateShowBehaviorsPanel();

        bool ShowEffectsPanel { get; }

        void UpdateShowEffectsPanel();

        bool AnnotationSelected { get; set; }

        bool MultipleAnnotationsSelected { get; set; }

        bool AudioMediaSelected { get; set; }

        bool PlaceholderMediaSelected { get; set; }

        /// <summary>
        /// MediaSelected is get-only and has no Update method of its own, unlike the settable media
        /// flags around it.
        /// </summary>
        bool MediaSelected { get; }

        bool MediaWithQuickPropertiesSelected { get; set; }

        bool MediaWithBehaviorSelected { get; set; }

        bool Multiselect { get; set; }

        bool NothingSelected { get;}

        void UpdateNothingSelected();

        bool TextOnlyCalloutSelected { get; }

        bool HasNonTextOnlyCalloutSelected { get; }

        bool UnsupportedMediaSelected { get; set; }

        bool VisualMediaSelected { get; set; }

        bool CursorPathEffectOnlySelected { get; set; }

        bool ShowCursorTab { get; set; }

        /// <summary>
        /// Both counters take a model name and return an int count for the current selection.
        /// </summary>
        int NumEffectsWithName(string effectModelName);

        int NumBehaviorsWithName(string behaviorModelName);

        bool UnsupportedEffectInSelection { get; }

        void UpdateQuizSelectionProperties(QuizSelectionArgs args);
        
        void UpdateBehaviorSelectionProperties(EffectSelectionArgs args);

        void UpdateEffectSelectionProperties(EffectSelectionArgs args);
        
        void UpdateSelectionProperties(SelectionArgs args);
        
        void UpdateMediaSelectionProperties(BasicEventArgs baseArgs);

        bool TransitionSelected { get; set; }

        bool MarkerSelected { get; set; }

        bool AnyQuizSelected { get; set; }

        bool SingleQuizSelected { get; set; }

        bool GroupWithQuickPropertySelected { get; set; }

        bool RevMediaSelected { get; set; }
    }
}
