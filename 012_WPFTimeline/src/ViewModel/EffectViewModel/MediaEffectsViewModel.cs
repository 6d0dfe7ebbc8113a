/*
 * Keeps a clip's effects in one list and rebuilds the row layout in Tracks from scratch after
 * every Add, Remove or Change. Rows are computed by sorting on ParametricStartFrame and placing
 * each effect first-fit, using Overlaps on half-open frame ranges. Lookups go through
 * EffectWithId, and unknown ids are ignored.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.ViewModel.EffectViewModel
{
    /// <summary>
    /// The effects on one clip, laid out in tracks (rows) under the clip so that effects whose
    /// frame ranges overlap never share a row: each effect, in start order, takes the first row
    /// where it fits.
    /// </summary>
    public class MediaEffectsViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        /// <summary>
        /// The source of truth, in insertion order; Tracks is only a view rebuilt from it.
        /// </summary>
        private readonly List<IEffectViewModel> _effects = new List<IEffectViewModel>();

        public ObservableCollection<ObservableCollection<IEffectViewModel>> Tracks { get; } = new ObservableCollection<ObservableCollection<IEffectViewModel>>();

        public int Count => _effects.Count;

        public IEnumerable<IEffectViewModel> Effects => _effects;

        public IEffectViewModel EffectWithId(ObjectId effectId)
        {
            // Returns the first effect with the id, or null. Add does not prevent duplicate ids,
            // so a later duplicate is never found here.
            return _effects.FirstOrDefault(e => e.EffectId == effectId);
        }

        public void Add(IEffectViewModel effect)
        {
            _effects.Add(effect);
            UpdateTracks();
        }

        public void Remove(ObjectId effectId)
        {
            IEffectViewModel effect = EffectWithId(effectId);
            if (effect == null)
            {
                return;
            }
            _effects.Remove(effect);
            effect.Dispose();
            UpdateTracks();
        }

        public void Change(ObjectId effectId, long parametricStartFrame, bool isBypassed, long parametricDurationInFrames)
        {
            IEffectViewModel effect = EffectWithId(effectId);
            if (effect == null)
            {
                return;
            }
            // All three values are written before the single relayout, so the rows use the final
            // range. The IsBypassed setter also calls the effect manager.
            effect.ParametricStartFrame = parametricStartFrame;
            effect.IsBypassed = isBypassed;
            effect.ParametricDurationInFrames = parametricDurationInFrames;
            UpdateTracks();
        }

        private void UpdateTracks()
        {
            var rows = new List<List<IEffectViewModel>>();
            // OrderBy is stable, so effects with equal starts keep their insertion order and land
            // in rows in that order.
            foreach (IEffectViewModel effect in _effects.OrderBy(e => e.ParametricStartFrame))
            {
                // First fit. With A at 0 for 100, B at 50 for 100 and C at 100 for 100, A goes to
                // row 0 and B to row 1 because it overlaps A. C goes to row 0 because A ends
                // exactly where C starts.
                List<IEffectViewModel> row = rows.FirstOrDefault(r => r.All(other => !Overlaps(other, effect)));
                if (row == null)
                {
                    row = new List<IEffectViewModel>();
                    rows.Add(row);
                }
                row.Add(effect);
            }

            // Clear then refill replaces every inner collection on each rebuild, so views bind to
            // new row objects each time.
            Tracks.Clear();
            foreach (List<IEffectViewModel> row in rows)
            {
                Tracks.Add(new ObservableCollection<IEffectViewModel>(row));
            }
            OnPropertyChanged(nameof(Count));
        }

        private static bool Overlaps(IEffectViewModel a, IEffectViewModel b)
        {
            // Ranges are half-open, [start, start + duration), so touching ends do not overlap.
            // The raw ParametricStartFrame is used here, not the effective start.
            return a.ParametricStartFrame < b.ParametricStartFrame + b.ParametricDurationInFrames
                && b.ParametricStartFrame < a.ParametricStartFrame + a.ParametricDurationInFrames;
        }
    }
}
