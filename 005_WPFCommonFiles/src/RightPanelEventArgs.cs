/*
 * Holds five argument classes for panel properties: audio settings, basic selection and tab state,
 * cursor click effect flags, ease-in and ease-out times, and edit-all-animations availability.
 * Each class is a flat set of settable properties with no logic, so a sender fills in the values
 * and handlers only read them. The classes share no base and no state, and nothing ties one to
 * another. Nullable bools recur wherever a setting needs a third, unset state beside true and
 * false.
 */
using InteropDependencies;
using System;
using WPFCommonFiles.DataTypes;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace WPFCommonFiles
{
    /// <summary>
    /// Audio settings: MixToMonoApplied and ShouldApplyLoudnessNormalization are nullable, while
    /// CanMixToMono and IsLoudnessNormalizable are plain flags that sit beside them, and Gain is a
    /// double.
    /// </summary>
    public class AudioEventArgs : EventArgs
    {
        public bool? MixToMonoApplied { get; set; }
        public bool CanMixToMono { get; set; }
        public double Gain { get; set; }
        public bool? ShouldApplyLoudnessNormalization { get; set; }
        public bool IsLoudnessNormalizable { get; set; }
        
    }

    /// <summary>
    /// Describes the current selection for the panel: a header title and kind, selection flags, tab
    /// visibility, size with revert flags, and flags for cursor and restore handling.
    /// </summary>
    public class BasicEventArgs : EventArgs
    {
        public string HeaderTitle { get; set; }
        public MediaTypes HeaderMediaType { get; set; }
        public StreamTag HeaderStreamTag { get; set; }

        /// <summary>
        /// These selection flags are independent bools, and nothing here keeps them consistent with
        /// one another, for example Multiselect against MultipleAnnotationsSelected.
        /// </summary>
        public bool Multiselect { get; set; }
        public bool MultipleAnnotationsSelected { get; set; }
        public bool AnnotationSelected { get; set; }
        public bool VisualMediaSelected { get; set; }
        public bool AudioMediaSelected { get; set; }
        public bool HasCalloutText { get; set; }
        public bool HasCaptions { get; set; }
        public bool TextOnlyCallout { get; set; }
        public bool RemixTextOnlyCallout { get; set; }

        /// <summary>
        /// There is one visibility flag for each of the annotation, behaviors and cursor tabs.
        /// </summary>
        public bool ShowAnnotationTab { get; set; }
        public bool ShowBehaviorsTab { get; set; }
        public bool ShowCursorTab { get; set; }

        public bool ShowBasicCursorProperties { get; set; }
        public bool UnsupportedMediaSelected { get; set; }
        /// <summary>
        /// TimelineLength is a long, the same type the other args use for times.
        /// </summary>
        public long TimelineLength { get; set; }
        public bool CalloutSelected { get; set; }
        public bool GroupSelected { get; set; }
        /// <summary>
        /// Width and Height are doubles, each with its own revert flag further down.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public bool MediaHeightRevertable { get; set; }
        public bool MediaWidthRevertable { get; set; }
        public bool HasCaptionWithEffect { get; set; }
        public bool GroupWithQuickPropertySelected { get; set; }
        public bool TextOnlyCalloutSelected { get; set; }
        public bool MediaWithBehaviorSelected { get; set; }
        /// <summary>
        /// The type is fully qualified because this file imports InteropDependencies but not its
        /// Annotations namespace.
        /// </summary>
        public InteropDependencies.Annotations.CalloutType CalloutType { get; set; }
        public bool AllowCursorPathEditing { get; set; }
        public bool CanRestore { get; set; }
        public bool ShouldSetCursorEffectProperties { get; set; }
        public bool ShouldSetCursorMediaProperties { get; set; }
    }

    /// <summary>
    /// Ten nullable flags, one for each click effect on each button: rings, ripple, warp, scope and
    /// target for left clicks, and the same five for right clicks.
    /// </summary>
    public class CursorEffectEventArgs : EventArgs
    {
        public bool? LeftClickRingsShowBefore { get; set; }
        public bool? LeftClickRippleShowBefore { get; set; }
        public bool? LeftClickWarpShowBefore { get; set; }
        public bool? LeftClickScopeShowBefore { get; set; }
        public bool? LeftClickTargetShowBefore { get; set; }
        public bool? RightClickRingsShowBefore { get; set; }
        public bool? RightClickRippleShowBefore { get; set; }
        public bool? RightClickWarpShowBefore { get; set; }
        public bool? RightClickScopeShowBefore { get; set; }
        public bool? RightClickTargetShowBefore { get; set; }
    }

    /// <summary>
    /// Ease-in and ease-out times as doubles for cursor highlight, spotlight and magnify, drop
    /// shadow, colorize, color adjustment, glow, color tint and media matte.
    /// </summary>
    public class EaseInOutEventArgs : EventArgs
    {
        public double CursorHighlightEaseIn { get; set; }
        public double CursorHighlightEaseOut { get; set; }

        public double CursorSpotlightEaseIn { get; set; }
        public double CursorSpotlightEaseOut { get; set; }

        public double CursorMagnifyEaseIn { get; set; }
        public double CursorMagnifyEaseOut { get; set; }

        /// <summary>
        /// Only the drop shadow pair has revert flags.
        /// </summary>
        public double DropShadowEaseIn { get; set; }
        public bool DropShadowEaseInRevertable { get; set; }

        public double DropShadowEaseOut { get; set; }
        public bool DropShadowEaseOutRevertable { get; set; }

        public double ColorizeEaseIn { get; set; }
        public double ColorizeEaseOut { get; set; }

        public double ColorAdjustmentEaseIn { get; set; }
        public double ColorAdjustmentEaseOut { get; set; }

        public double GlowEaseIn { get; set; }
        public double GlowEaseOut { get; set; }

        public double ColorTintEaseIn { get; set; }
        public double ColorTintEaseOut { get; set; }

        public double MediaMatteEaseIn { get; set; }
        public double MediaMatteEaseOut { get; set; }
    }

    /// <summary>
    /// Three flags for edit-all-animations: whether the selected media or effect already has an
    /// animation, whether a selected effect is animatable, and whether a selected annotation is
    /// animatable.
    /// </summary>
    public class EditAllAnimationsEventArgs : EventArgs
    {
        /// <summary>
        /// True if there is an animation on the selected media or selected effect; false otherwise
        /// </summary>
        public bool HasAnimationOnSelectedMediaOrEffect { get; set; }
        public bool HasAnimatableSelectedEffect { get; set; }
        public bool HasAnimatableSelectedAnnotation { get; set; }
    }
}
