/*
 * Passes the timeline's effect edits to the timeline gate and reads effect state directly from the
 * effect lists of the media held by the media provider; no effect list is kept here. The only
 * state owned here is the set of effect model names being dragged over media. That set gates the
 * over, leave and drop calls, so they reach the engine only after a matching enter. Selection
 * reports from the engine are applied to effect view models found by id across all media.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.EffectViewModel
{
    /// <summary>
    /// Hands the timeline's effect edits (add, remove, select, drag and drop) to the engine's
    /// timeline gate, and keeps the effect view models' selection in step with the engine's reports.
    /// The effects themselves are the ones the media view models hold.
    /// </summary>
    public class EffectManager : IEffectManager, IDisposable
    {
        private readonly ITimeline _timeline;
        private readonly IMediaProvider _mediaProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        /// <summary>
        /// A name is added on enter and removed on leave or drop. Because this is a set, repeated
        /// enters with the same name collapse into one entry.
        /// </summary>
        private readonly HashSet<string> _effectsDraggedOverMedia = new HashSet<string>();

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException.
        /// </summary>
        public EffectManager(ITimeline timeline, IMediaProvider mediaProvider, IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));

            _timeline.EffectSelectionChanged += EffectSelectionChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timeline.EffectSelectionChanged -= EffectSelectionChanged;
            }
        }

        public IPixelsPerFrameProvider PixelsPerFrameProvider() => _pixelsPerFrameProvider;

        /// <summary>
        /// Each selected effect gets a flag that is true only when every selected effect is
        /// bypassed.
        /// </summary>
        public void UpdateAreAllSelectedEffectsDisabled()
        {
            // Taken once with ToList, so both the check and the loop see the same effects.
            var selectedEffects = SelectedEffects().ToList();
            // All returns true on an empty list, but the loop then has nothing to set.
            bool allBypassed = selectedEffects.All(effect => effect.IsBypassed);

            foreach (var effect in selectedEffects)
            {
                effect.AreAllSelectedEffectsDisabled = allBypassed;
            }
        }

        /// <summary>
        /// The engine tells whether the selected effects can be copied; with none selected it is not
        /// asked.
        /// </summary>
        public void UpdateCanAllSelectedEffectsBeCopiedOrDisabled()
        {
            var selectedEffects = SelectedEffects().ToList();
            // With nothing selected, the flags stay as they were and the engine is not asked.
            if (selectedEffects.Count == 0)
            {
                return;
            }

            // One engine call covers every selected effect; they all get the same answer.
            bool canBeCopied = _timeline.CanCopyEffects();
            foreach (var effect in selectedEffects)
            {
                effect.CanAllSelectedEffectsBeCopiedOrDisabled = canBeCopied;
            }
        }

        public void DragDropEnterMedia(ObjectId mediaId, string effectModelName, string effectFilePath, long globalTime)
        {
            // The name is recorded before the engine call, so the over, leave and drop calls that
            // follow are recognised.
            _effectsDraggedOverMedia.Add(effectModelName);
            _timeline.DragDropEffect_EnterMedia(mediaId, effectFilePath, globalTime);
        }

        public void DragDropOverMedia(string effectModelName, long newTime)
        {
            // An over call with no matching enter is ignored.
            if (_effectsDraggedOverMedia.Contains(effectModelName))
            {
                _timeline.DragDropEffect_OverMedia(newTime);
            }
        }

        public void DragDropLeaveMedia(string effectModelName)
        {
            // Remove returns false for an unknown name, so a leave without an enter, or a second
            // leave, never reaches the engine.
            if (_effectsDraggedOverMedia.Remove(effectModelName))
            {
                _timeline.DragDropEffect_LeaveMedia();
            }
        }

        public void DragDropDropMedia(string effectModelName)
        {
            // Like leave, a drop reaches the engine only once per enter, and it ends the tracked
            // drag.
            if (_effectsDraggedOverMedia.Remove(effectModelName))
            {
                _timeline.DragDropEffect_Drop();
            }
        }

        public bool IsValidMediaForEffect(ObjectId mediaId, string effectModelName) =>
            _timeline.IsValidMediaForEffect(mediaId, effectModelName);

        public bool IsAnyEffectOnMediaSelected(ObjectId mediaId)
        {
            var media = _mediaProvider.MediaFromId(mediaId);
            // Unknown media gives false rather than an exception.
            return media != null && EffectsOf(media).Any(effect => effect.IsSelected);
        }

        public bool IsAnyEffectSelected() => SelectedEffects().Any();

        /// <summary>
        /// Effects on media that cannot be edited (such as on a locked track) are not deleted.
        /// </summary>
        public bool CanDeleteSelectedEffects() =>
            _mediaProvider.AllMedia().Any(media => EffectsOf(media).Any(effect => effect.IsSelected) && !media.IsNotEditable);

        public bool AreAnyEffectsWithNameSelected(params string[] effectModelNames) =>
            SelectedEffects().Any(effect => effectModelNames.Contains(effect.EffectModelName));

        public void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool selected, bool multiple) =>
            _timeline.SelectEffect(mediaId, effectId, effectModelName, selected, multiple);

        public void RemoveEffectsWithName(string effectModelName)
        {
            // Collects matching effects across all media as media and effect id pairs, for a
            // single batch removal.
            var effectInfoList = _mediaProvider.AllMedia()
                .SelectMany(media => EffectsOf(media)
                    .Where(effect => effect.EffectModelName == effectModelName)
                    .Select(effect => new EffectInfo { MediaId = media.MediaId, EffectId = effect.EffectId }))
                .ToList();
            // When nothing matches, the engine is not called.
            if (effectInfoList.Count > 0)
            {
                _timeline.RemoveEffects(effectInfoList);
            }
        }

        public List<ObjectId> AddEffectToSelectedMedia(string effectModelName, string effectFilePath) =>
            _timeline.AddEffectToSelectedMedia(effectFilePath);

        public List<ObjectId> AddClipSpeedToSelectedMedia() => _timeline.AddClipSpeedToSelectedMedia();

        public IMediaViewModel GetMediaFromId(ObjectId mediaId) => _mediaProvider.MediaFromId(mediaId);

        /// <summary>
        /// Media with no effects object counts as having no effects, so the callers need no null
        /// checks.
        /// </summary>
        private static IEnumerable<IEffectViewModel> EffectsOf(IMediaViewModel media) =>
            media.MediaEffects?.Effects ?? Enumerable.Empty<IEffectViewModel>();

        private IEnumerable<IEffectViewModel> SelectedEffects() =>
            _mediaProvider.AllMedia().SelectMany(EffectsOf).Where(effect => effect.IsSelected);

        /// <summary>
        /// Selections are applied before deselections; ids of effects that no media holds are
        /// ignored.
        /// </summary>
        private void EffectSelectionChanged(object sender, MediaParameterSelectionChangedEventArgs args)
        {
            // The reported effect and its flag are appended last, so they win over any earlier
            // entry for the same id.
            var changes = args.SelectedParameters.Select(selection => (EffectId: selection.KeyframeId, IsSelected: true))
                .Concat(args.DeselectedParameters.Select(deselection => (EffectId: deselection.KeyframeId, IsSelected: false)))
                .Append((EffectId: args.ParamId, args.IsSelected));

            foreach (var (effectId, isSelected) in changes)
            {
                // The first media that holds the id is used; each change scans all media again.
                var media = _mediaProvider.AllMedia().FirstOrDefault(m => m.EffectWithId(effectId) != null);
                if (media == null)
                {
                    continue;
                }

                media.EffectWithId(effectId).IsSelected = isSelected;
                // The media is notified after each change, not once for the whole report.
                media.ActiveAnimationEffectSelectionChanged();
            }
        }
    }
}
