using InteropDependencies;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.ViewModel.EffectViewModel
{
    /// <summary>
    /// Contract for one effect placed on a media.
    /// </summary>
    public interface IEffectViewModel
    {
        /// <summary>
        /// Represents the effectId that the viewmodel manages.
        /// </summary>
        ObjectId EffectId { get; }
        /// <summary>
        /// The effect's name.
        /// </summary>
        string EffectDisplayName { get; }
        /// <summary>
        /// The effect model's name.
        /// </summary>
        string EffectModelName { get; }
        /// <summary>
        /// The effect's parameter specified startOffset
        /// from media offset.
        /// </summary>
        long ParametricStartFrame { get; set; }
        /// <summary>
        /// The effect's parameter specified duration.
        /// </summary>
        long ParametricDurationInFrames { get; set; }
        /// <summary>
        /// How long this effect is delayed by
        /// from the start offset of the media.
        /// </summary>
        long EffectiveParametricStartFrame { get; }

        /// <summary>
        /// Category of the effect, used together with the Is*Effect flags below.
        /// </summary>
        string EffectCategoryName { get; }

        /// <summary>
        /// Bypasses or enables the effect.
        /// </summary>
        bool IsBypassed { get; set; }

        /// <summary>
        /// Releases the resources held by this viewmodel.
        ///
        /// Must be called when discarding this model.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Resets neccessary internals now that the media duration has changed.
        /// </summary>
        void OnMediaDurationChanged();

        /// <summary>
        /// Recomputes where the effect label is drawn.
        /// </summary>
        void UpdateLabelOffset();

        /// <summary>
        /// Sets IsSelected on the effect.
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="multiple"></param>
        void SetIsSelected(bool selected, bool multiple);
        /// <summary>
        /// Set through SetIsSelected when other selections need updating, since this setter does
        /// not receive the multiple flag.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// True if the effect changes the picture.
        /// </summary>
        bool IsVisualEffect { get; }
        /// <summary>
        /// True if the effect changes the sound.
        /// </summary>
        bool IsAudioEffect { get; }

        /// <summary>
        /// True if the effect applies to the cursor.
        /// </summary>
        bool IsCursorEffect { get; }

        /// <summary>
        /// True if this effect is a cursor click effect
        /// </summary>
        bool IsCursorClickEffect { get; }

        /// <summary>
        /// True if this effect is the clip speed
        /// </summary>
        bool IsClipSpeed { get; }

        /// <summary>
        /// Indicates if all of the selected effects within the timeline are disabled
        /// </summary>
        bool AreAllSelectedEffectsDisabled { get; set; }

        /// <summary>
        /// Indicates that the selected effects
        /// can be copied or disabled.
        /// </summary>
        bool CanAllSelectedEffectsBeCopiedOrDisabled { get; set; }
    }
}
