using System;
using System.Collections.Generic;
using InteropDependencies.DynamicCaption;
using InteropDependencies.PathEdit;
using InteropDependencies.Timeline;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The engine's gate for what is selected on the timeline: media, markers, path edit points and
    /// transcript words. It selects in bulk relative to the playhead and reports selection changes.
    /// </summary>
    public interface ISelectionGate
    {
        event EventHandler<MediaSelectionChangedEventArgs> MediaSelectionChanged;

        event EventHandler<ParameterSelectionChangedEventArgs> MarkerSelectionChanged;

        event EventHandler<PathEditPointSelectionChangedEventArgs> PathEditPointSelectionChanged;

        event EventHandler<TranscriptWordSelectionChangedEventArgs> TranscriptWordSelectionChanged;

        /// <summary>
        /// Handles of the selected media, in selection order.
        /// </summary>
        List<ObjectId> GetSelectedMedia();

        bool IsAnyMediaSelected();

        bool IsGroupSelected();

        bool IsRevMediaSelected();

        bool IsExactlyOneRevMediaSelected();

        void SelectAllMedia();

        void SelectAllMediaAtPlayhead();

        void SelectAllMediaToLeftOfPlayhead();

        void SelectAllMediaToRightOfPlayhead();

        void SelectFirstOrNextMediaAtPlayhead();

        /// <summary>
        /// Clears the selection, keeping the kinds of objects the flags name.
        /// </summary>
        void ClearSelection(ClearSelectionFlags flags);

        /// <summary>
        /// Selects or deselects a timeline marker; <paramref name="multiple"/> adds to the selection
        /// instead of replacing it.
        /// </summary>
        void SelectMarker(ObjectId markerId, bool isSelected, bool multiple);

        /// <summary>
        /// Selects or deselects a marker that belongs to a media.
        /// </summary>
        void SelectMarker(ObjectId mediaId, ObjectId markerId, bool isSelected, bool multiple);

        void ClearMarkerSelection();
    }
}
