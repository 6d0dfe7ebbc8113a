// Stand-in for the native engine's timeline selection: it keeps the media, the markers, the quizzes, the
// transitions and the effects the editor selects (through the track, timeline and selection gates) and
// reports each change of them, as the engine does, through the selection and timeline gates' events; a
// media, marker, quiz or transition selected without adding to the selection replaces the selection of
// the other kinds too. Selecting all media selects the media the bin placed on the timeline; the selects
// by the playhead select nothing (the selection is not told the playhead), and the stand-in makes no
// groups, so no selected media is a group or Rev media.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles;

namespace Editor
{
    /// <summary>
    /// What the selection gate (<see cref="WPFCommonFiles.Interfaces.ISelectionGate"/>, through
    /// <see cref="GateProxy"/>) answers and what the track and timeline gates hand it.
    /// </summary>
    public class Selection
    {
        private readonly List<ObjectId> _media = new List<ObjectId>();
        private readonly List<KeyframeSelectionChangedEventArgs> _markers = new List<KeyframeSelectionChangedEventArgs>();
        private readonly List<KeyframeSelectionChangedEventArgs> _effects = new List<KeyframeSelectionChangedEventArgs>();
        private readonly List<KeyframeSelectionChangedEventArgs> _quizzes = new List<KeyframeSelectionChangedEventArgs>();
        private readonly List<ObjectId> _transitions = new List<ObjectId>();
        private readonly MediaBin _mediaBin;

        public Selection(MediaBin mediaBin)
        {
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// Given the name of the selection or timeline gate's event and its arguments on each change;
        /// the engine raises it on the gates.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        /// <summary>
        /// Handles of the selected media, in selection order.
        /// </summary>
        public List<ObjectId> GetSelectedMedia() => _media.ToList();

        /// <summary>
        /// The markers and quizzes selected (each with its media, none for one on the timeline) and
        /// the transitions selected, in selection order.
        /// </summary>
        public List<(ObjectId MediaId, ObjectId Id)> SelectedMarkers => _markers.Select(m => (m.MediaId, m.KeyframeId)).ToList();

        public List<(ObjectId MediaId, ObjectId Id)> SelectedQuizzes => _quizzes.Select(q => (q.MediaId, q.KeyframeId)).ToList();

        public List<ObjectId> SelectedTransitions => _transitions.ToList();

        /// <summary>
        /// The media selected that lie on the timeline's tracks (callouts too), in selection order.
        /// </summary>
        public List<ObjectId> SelectedTimelineMedia() => _media.Where(_mediaBin.MediaTracks.ContainsKey).ToList();

        public bool IsAnyMediaSelected() => _media.Count > 0;

        public bool IsGroupSelected() => false;

        public bool IsRevMediaSelected() => false;

        public bool IsExactlyOneRevMediaSelected() => false;

        public void SelectAllMedia()
        {
            if (_mediaBin.TimelineMedia.Count > 0)
                SetAreMultipleMediasSelected(_mediaBin.TimelineMedia.Keys.ToList(), true);
        }

        public void SelectAllMediaAtPlayhead()
        {
        }

        public void SelectAllMediaToLeftOfPlayhead()
        {
        }

        public void SelectAllMediaToRightOfPlayhead()
        {
        }

        public void SelectFirstOrNextMediaAtPlayhead()
        {
        }

        /// <summary>
        /// Without <paramref name="multiple"/> a selected media replaces the selection.
        /// </summary>
        public void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple)
        {
            if (selected && !multiple)
            {
                _media.Clear();
                ClearOtherKinds(_media);
            }
            _media.Remove(mediaId);
            if (selected)
                _media.Add(mediaId);
            ReportMedia(mediaId, selected);
        }

        public void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected)
        {
            _media.RemoveAll(mediaIds.Contains);
            if (selected)
                _media.AddRange(mediaIds);
            ReportMedia(mediaIds.LastOrDefault(), selected);
        }

        /// <summary>
        /// The stand-in holds no text clips, so every flag clears the whole selection.
        /// </summary>
        public void ClearSelection(ClearSelectionFlags flags)
        {
            ClearMarkerSelection();
            ClearQuizSelection();
            SetAreMultipleTransitionsSelected(_transitions.ToList(), false);
            foreach (var effect in _effects.ToList())
                SelectEffect(effect.MediaId, effect.KeyframeId, null, false, false);
            if (_media.Count == 0)
                return;
            var last = _media.Last();
            _media.Clear();
            ReportMedia(last, false);
        }

        public void SelectMarker(ObjectId markerId, bool isSelected, bool multiple) => SelectMarker(default, markerId, isSelected, multiple);

        /// <summary>
        /// A timeline marker has no media; without <paramref name="multiple"/> a selected marker
        /// replaces the marker selection.
        /// </summary>
        public void SelectMarker(ObjectId mediaId, ObjectId markerId, bool isSelected, bool multiple)
        {
            if (isSelected && !multiple)
                ClearOtherKinds(_markers);
            var (selected, deselected) = Select(_markers, mediaId, markerId, isSelected, multiple);
            ReportMarkers(markerId, isSelected, selected, deselected);
        }

        /// <summary>
        /// A quiz on the timeline has no media; it is reported through the timeline gate's quiz
        /// events, one on media through the media quiz event.
        /// </summary>
        public void SelectQuiz(ObjectId mediaId, ObjectId quizId, bool isSelected, bool multiple)
        {
            if (isSelected && !multiple)
                ClearOtherKinds(_quizzes);
            var (selected, deselected) = Select(_quizzes, mediaId, quizId, isSelected, multiple);
            ReportQuizzes(mediaId, quizId, isSelected, selected, deselected);
        }

        public void ClearQuizSelection()
        {
            foreach (var quiz in _quizzes.ToList())
                SelectQuiz(quiz.MediaId, quiz.KeyframeId, false, true);
        }

        /// <summary>
        /// Without <paramref name="multiple"/> a selected transition replaces the selection.
        /// </summary>
        public void SetIsTransitionSelected(ObjectId transitionId, bool selected, bool multiple)
        {
            if (selected && !multiple)
            {
                SetAreMultipleTransitionsSelected(_transitions.Where(t => t != transitionId).ToList(), false);
                ClearOtherKinds(_transitions);
            }
            SetAreMultipleTransitionsSelected(new List<ObjectId> { transitionId }, selected);
        }

        public void SetAreMultipleTransitionsSelected(List<ObjectId> transitionIds, bool selected)
        {
            foreach (var transitionId in transitionIds.Where(t => _transitions.Contains(t) != selected).ToList())
            {
                if (selected)
                    _transitions.Add(transitionId);
                else
                    _transitions.Remove(transitionId);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITimeline.TransitionSelectionChanged),
                    new TransitionSelectionChangedEventArgs { MediaId = transitionId, IsSelected = selected });
            }
        }

        /// <summary>
        /// Clears the media, markers, quizzes and transitions selected but the kind given.
        /// </summary>
        private void ClearOtherKinds(object kind)
        {
            if (kind != _markers)
                ClearMarkerSelection();
            if (kind != _quizzes)
                ClearQuizSelection();
            if (kind != _transitions)
                SetAreMultipleTransitionsSelected(_transitions.ToList(), false);
            if (kind != _media && _media.Count > 0)
                SetAreMultipleMediasSelected(_media.ToList(), false);
        }

        /// <summary>
        /// Without <paramref name="multiple"/> a selected effect replaces the effect selection.
        /// </summary>
        public void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool isSelected, bool multiple)
        {
            var (selected, deselected) = Select(_effects, mediaId, effectId, isSelected, multiple);
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITimeline.EffectSelectionChanged),
                new MediaParameterSelectionChangedEventArgs { MediaId = mediaId, ParamId = effectId, IsSelected = isSelected, SelectedParameters = selected, DeselectedParameters = deselected });
        }

        private static (List<KeyframeSelectionChangedEventArgs> Selected, List<KeyframeSelectionChangedEventArgs> Deselected) Select(
            List<KeyframeSelectionChangedEventArgs> selection, ObjectId mediaId, ObjectId id, bool isSelected, bool multiple)
        {
            var deselected = selection.Where(m => m.KeyframeId == id || isSelected && !multiple).ToList();
            selection.RemoveAll(deselected.Contains);
            var selected = new List<KeyframeSelectionChangedEventArgs>();
            if (isSelected)
            {
                selected.Add(new KeyframeSelectionChangedEventArgs { MediaId = mediaId, KeyframeId = id, IsSelected = true });
                selection.AddRange(selected);
                deselected.RemoveAll(m => m.KeyframeId == id);
            }
            foreach (var parameter in deselected)
                parameter.IsSelected = false;
            return (selected, deselected);
        }

        public void ClearMarkerSelection()
        {
            if (_markers.Count == 0)
                return;
            var deselected = _markers.ToList();
            _markers.Clear();
            foreach (var marker in deselected)
                marker.IsSelected = false;
            ReportMarkers(deselected.Last().KeyframeId, false, new List<KeyframeSelectionChangedEventArgs>(), deselected);
        }

        private void ReportMedia(ObjectId mediaId, bool isSelected)
        {
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ISelectionGate.MediaSelectionChanged),
                new MediaSelectionChangedEventArgs { MediaId = mediaId, IsSelected = isSelected, SelectedMediaIds = _media.ToList() });
        }

        private void ReportQuizzes(ObjectId mediaId, ObjectId quizId, bool isSelected, List<KeyframeSelectionChangedEventArgs> selected, List<KeyframeSelectionChangedEventArgs> deselected)
        {
            if (mediaId > 0)
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITimeline.MediaQuizSelectionChanged),
                    new MediaParameterSelectionChangedEventArgs { MediaId = mediaId, ParamId = quizId, IsSelected = isSelected, SelectedParameters = selected, DeselectedParameters = deselected });
            else
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITimeline.QuizSelectionChanged),
                    new ParameterSelectionChangedEventArgs { ParamId = quizId, IsSelected = isSelected, SelectedParameters = selected, DeselectedParameters = deselected });
        }

        private void ReportMarkers(ObjectId markerId, bool isSelected, List<KeyframeSelectionChangedEventArgs> selected, List<KeyframeSelectionChangedEventArgs> deselected)
        {
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ISelectionGate.MarkerSelectionChanged),
                new ParameterSelectionChangedEventArgs { ParamId = markerId, IsSelected = isSelected, SelectedParameters = selected, DeselectedParameters = deselected });
        }
    }
}
