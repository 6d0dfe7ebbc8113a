// Stand-in for the native engine's timeline selection: it keeps the media and the markers the editor
// selects (through the track, timeline and selection gates) and reports each change of them, as the
// engine does, through the selection gate's events. Selecting all media selects the media the bin
// placed on the timeline; the stand-in keeps no media times, so the media at or beside the playhead
// are none, and it makes no groups, so no selected media is a group or a recording's media.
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
        private readonly MediaBin _mediaBin;

        public Selection(MediaBin mediaBin)
        {
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// Given the name of the selection gate's event and its arguments on each change; the engine
        /// raises it on the gate.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        /// <summary>
        /// Handles of the selected media, in selection order.
        /// </summary>
        public List<ObjectId> GetSelectedMedia() => _media.ToList();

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
                _media.Clear();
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
            var deselected = _markers.Where(m => m.KeyframeId == markerId || isSelected && !multiple).ToList();
            _markers.RemoveAll(deselected.Contains);
            var selected = new List<KeyframeSelectionChangedEventArgs>();
            if (isSelected)
            {
                selected.Add(new KeyframeSelectionChangedEventArgs { MediaId = mediaId, KeyframeId = markerId, IsSelected = true });
                _markers.AddRange(selected);
                deselected.RemoveAll(m => m.KeyframeId == markerId);
            }
            ReportMarkers(markerId, isSelected, selected, deselected);
        }

        public void ClearMarkerSelection()
        {
            if (_markers.Count == 0)
                return;
            var deselected = _markers.ToList();
            _markers.Clear();
            ReportMarkers(deselected.Last().KeyframeId, false, new List<KeyframeSelectionChangedEventArgs>(), deselected);
        }

        private void ReportMedia(ObjectId mediaId, bool isSelected)
        {
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ISelectionGate.MediaSelectionChanged),
                new MediaSelectionChangedEventArgs { MediaId = mediaId, IsSelected = isSelected, SelectedMediaIds = _media.ToList() });
        }

        private void ReportMarkers(ObjectId markerId, bool isSelected, List<KeyframeSelectionChangedEventArgs> selected, List<KeyframeSelectionChangedEventArgs> deselected)
        {
            foreach (var marker in deselected)
                marker.IsSelected = false;
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ISelectionGate.MarkerSelectionChanged),
                new ParameterSelectionChangedEventArgs { ParamId = markerId, IsSelected = isSelected, SelectedParameters = selected, DeselectedParameters = deselected });
        }
    }
}
