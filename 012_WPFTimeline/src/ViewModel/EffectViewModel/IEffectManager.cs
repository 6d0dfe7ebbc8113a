using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.Timeline;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.EffectViewModel
{
    /// <summary>
    /// Handles events originating from the UI or originating from 
    /// the <see cref="IEffectProvider"/>.
    /// </summary>
    public interface IEffectManager
    {
        /// <summary>
        /// An object that will return fixed (pixelsPerFrame) values, used for computation purposes.
        /// </summary>
        /// <returns><see cref="IPixelsPerFrameProvider"/></returns>
        IPixelsPerFrameProvider PixelsPerFrameProvider();

        /// <summary>
        /// Updates whether all selected EffectViewModels are disabled.
        /// </summary>
        void UpdateAreAllSelectedEffectsDisabled();

        /// <summary>
        /// Updates whether selected EffectViewModels can be copied or disabled.
        /// </summary>
        void UpdateCanAllSelectedEffectsBeCopiedOrDisabled();

        /// <summary>
        /// Begins an effect drag over a media; the over, leave and drop calls below refer to this
        /// session by effect model name.
        /// </summary>
        void DragDropEnterMedia(
            ObjectId mediaId,
            string effectModelName,
            string effectFilePath,
            long globalTime
        );

        /// <summary>
        /// Follows the drag to a new time over the media.
        /// </summary>
        void DragDropOverMedia(string effectModelName, long newTime);
        /// <summary>
        /// Cancels the drag preview when the pointer leaves the media.
        /// </summary>
        void DragDropLeaveMedia(string effectModelName);
        /// <summary>
        /// Commits the effect that is being dragged.
        /// </summary>
        void DragDropDropMedia(string effectModelName);

        /// <summary>
        /// Check this before dropping, because some effects apply only to some kinds of media.
        /// </summary>
        bool IsValidMediaForEffect(ObjectId mediaId, string effectModelName);

        /// <summary>
        /// True if any of the given media's effect(s) are selected.
        /// </summary>
        bool IsAnyEffectOnMediaSelected(ObjectId mediaId);

        /// <summary>
        /// True if any effects are selected.
        /// </summary>
        bool IsAnyEffectSelected();

        /// <summary>
        /// True if the current effect selection can be deleted.
        /// </summary>
        bool CanDeleteSelectedEffects();

        /// <summary>
        /// True if any selected effect has one of the given model names; an empty list matches
        /// nothing.
        /// </summary>
        bool AreAnyEffectsWithNameSelected(params string[] effectModelNames);

        /// <summary>
        /// Selects or deselects an effect; if multiple is false, other selected effects are
        /// deselected.
        /// </summary>
        void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool selected, bool multiple);

        /// <summary>
        /// Removes every effect with the given model name.
        /// </summary>
        void RemoveEffectsWithName(string effectModelName);

        /// <summary>
        /// Returns the ids of the effects created, one for each selected media that received the
        /// effect; the list is empty if none did.
        /// </summary>
        List<ObjectId> AddEffectToSelectedMedia(string effectModelName, string effectFilePath);
        /// <summary>
        /// Adds clip speed to the selected media and returns the ids of the effects created.
        /// </summary>
        List<ObjectId> AddClipSpeedToSelectedMedia();

        /// <summary>
        /// Looks up a media viewmodel by id.
        /// </summary>
        IMediaViewModel GetMediaFromId(ObjectId mediaId);
    }
}
