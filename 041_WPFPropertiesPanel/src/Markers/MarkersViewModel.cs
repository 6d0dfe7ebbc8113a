/*
 * Keeps one PropertiesPanelMarkerViewModel per selected marker in step with the panel's marker
 * selection, and fills in their thumbnails. UpdateUI asks the panel for the selection args only
 * when the timeline state reports a marker selection. It hands them to
 * UpdateMarkerSelectionProperties, which reuses, appends or removes view models by index and then
 * requests a thumbnail per marker. Thumbnails come back through the panel's ThumbnailLoaded event
 * and are matched to view models by MarkerId. A FocusOnMarkerNameEvent from the Prism event
 * aggregator sets the name-focus flag of a lone selected marker.
 */
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Media;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;
using Prism.Events;
using System;
using System.Windows;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;

namespace WPFPropertiesPanel.Markers
{
    public class MarkersViewModel : IMarkersViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPlayerProvider _playerProvider;

        /// <summary>
        /// Items are overwritten in place rather than rebuilt, so existing view models keep their
        /// thumbnails across a selection change of the same size.
        /// </summary>
        public ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers { get; } =
            new ObservableCollection<PropertiesPanelMarkerViewModel>();

        public MarkersViewModel(IPropertiesPanel propertiesPanel,
            ITimelineSelectionState timelineSelectionState,
            IEventAggregator eventAggregator,
            IPlayerProvider playerProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));;
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _playerProvider = playerProvider ??throw new ArgumentNullException(nameof(playerProvider));

            // Both request tags used in the load methods below are filtered for in
            // ThumbnailLoadedHander.
            _propertiesPanel.ThumbnailLoaded += ThumbnailLoadedHander;

            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(FocusMarkerName);
        }

        private void FocusMarkerName()
        {
            //only applies if a single marker is selected
            if (SelectedMarkers.Count == 1)
            {
                SelectedMarkers[0].IsMarkerNameFocused = true;
            }
        }

        /// <summary>
        /// Null args leave the collection as it is. Example: with 3 view models and 1 selected
        /// marker, min is 1, index 0 is overwritten and the else branch removes indexes 1 and 2.
        /// With 1 view model and 3 selected, index 0 is overwritten and two new ones are appended.
        /// </summary>
        public void UpdateMarkerSelectionProperties(MarkerSelectionArgs args)
        {
            if (args == null)
                return;

            //Update existing markers
            var min = Math.Min(args.MarkersSelected.Count, SelectedMarkers.Count);
            for (int i = 0; i < min; i++)
            {
                Marker properties = args.MarkersSelected[i];
                var vm = SelectedMarkers[i];
                vm.MarkerName = properties.MarkerName;
                vm.MediaId = properties.MediaId;
                vm.MarkerId = properties.MarkerId;
            }

            //Add new markers as needed
            if (args.MarkersSelected.Count > SelectedMarkers.Count)
            {
                for (int i = min; i < args.MarkersSelected.Count; i++)
                {
                    Marker properties = args.MarkersSelected[i];
                    var vm = new PropertiesPanelMarkerViewModel(_propertiesPanel, properties.MarkerId, 
                        properties.MediaId, properties.MarkerName);
                    SelectedMarkers.Add(vm);
                }
            }
            else //Remove unused markers as needed
            {
                // Removing at min repeatedly shrinks the tail from that index. When the counts are
                // equal this branch is also taken and the loop does nothing.
                while (SelectedMarkers.Count > min)
                {
                    SelectedMarkers.RemoveAt(min);
                }
            }

            //Update thumbnails (unless the player is currently playing)
            if (!_playerProvider.IsPlaying())
            {
                foreach (var marker in args.MarkersSelected)
                {
                    // A positive MediaId marks a marker on a media item, whose thumbnail request
                    // needs both ids; otherwise the marker is requested as a timeline marker.
                    if (marker.MediaId > 0)
                        LoadMediaMarkerThumbnail(marker.MarkerId, marker.MediaId);
                    else
                        LoadTimelineMarkerThumbnail(marker.MarkerId);
                }
            }
        }

        private Size GetThumbnailDimensions()
        {
            int width = 0;
            int height = 0;
            _propertiesPanel.GetCurrentDimensions(ref width, ref height);

            // The height is fixed at 50 and the width follows the panel's aspect ratio, truncated:
            // 1920x1080 gives 1920/1080*50 ≈ 88.9, so 88x50. The float cast keeps the division
            // from being integer division.
            return new Size((int)(width / (float)height * 50), 50);
        }

        protected void LoadTimelineMarkerThumbnail(ObjectId markerId)
        {
            var size = GetThumbnailDimensions();
            // ThumbnailLoadedHander accepts only events whose RequestSource equals this string or
            // the media one, so the literals here and there must match.
            _propertiesPanel.LoadThumbnailForMarker(markerId, "PropertiesPanelViewModel_MarkersThumbnail", (int)size.Width, (int)size.Height);
        }

        protected void LoadMediaMarkerThumbnail(ObjectId markerId, ObjectId mediaId)
        {
            var size = GetThumbnailDimensions();
            _propertiesPanel.LoadMediaThumbnailForMarker(markerId, mediaId, "PropertiesPanelViewModel_TimelineThumbnail", (int)size.Width, (int)size.Height);
        }

        public void UpdateUI()
        {
            if (_timelineSelectionState.MarkerSelected)
            {
                var markerInfo = _propertiesPanel.GetMarkerSelectionArgs();
                UpdateMarkerSelectionProperties(markerInfo);
            }
        }

        private void ThumbnailLoadedHander(object sender, ThumbnailLoadedEventArgs args)
        {          
            // Freezing makes the image read-only and usable from threads other than the one that
            // created it. It runs before the tag check, so every thumbnail this handler sees is
            // frozen.
            args.Thumbnail?.Freeze();

            if (args.RequestSource == "PropertiesPanelViewModel_MarkersThumbnail"
                || args.RequestSource == "PropertiesPanelViewModel_TimelineThumbnail")
            {
                // Results for markers no longer in SelectedMarkers are dropped. Matching is by
                // MarkerId alone, and the first match wins.
                var markerViewModel = SelectedMarkers.Where(sm => sm.MarkerId == args.Id).FirstOrDefault();
                if (markerViewModel == null)
                    return;
                if (args.Thumbnail == null)
                    return;

                markerViewModel.Thumbnail = args.Thumbnail;
            }
        }
    }
}
