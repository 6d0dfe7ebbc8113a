/*
 * Represents one selected marker in the properties panel and writes edits straight through to the
 * panel. Renaming and the delete command each pick the media-level or timeline-level panel call by
 * whether MediaId is positive. Thumbnail and the name-focus flag are only stored and
 * change-notified here; MarkersViewModel assigns them.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.Markers
{
    public class PropertiesPanelMarkerViewModel : ViewModelBase
    {
        private readonly IPropertiesPanel _propertiesPanel;

        /// <summary>
        /// This class does not apply the 200-character limit itself.
        /// </summary>
        public int MaxMarkerNameLength { get; } = 200;

        public PropertiesPanelMarkerViewModel(IPropertiesPanel propertiesPanel, ObjectId markerId, ObjectId mediaId, string markerName)
        {
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            // The ids are assigned before MarkerName because the name setter reads them. A first
            // name assignment that reports a change sends a rename to the panel from the
            // constructor.
            MarkerId = markerId;
            MediaId = mediaId;
            MarkerName = markerName;
        }

        private string _MarkerName;
        public string MarkerName
        {
            get => _MarkerName;
            set
            {
                // Only an actual change triggers the panel call, so assigning the same name again
                // does not rename.
                if (SetProperty(ref _MarkerName, value))
                {
                    if (MediaId > 0)
                        _propertiesPanel.ChangeMarkerTextOnMedia(MediaId, MarkerId, MarkerName);
                    else
                        _propertiesPanel.ChangeMarkerTextOnTimeline(MarkerId, MarkerName);
                }
            }
        }

        private ImageSource _thumbnail;
        public ImageSource Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                SetProperty(ref _thumbnail, value);
            }
        }

        public ObjectId MediaId { get; set; }
        public ObjectId MarkerId { get; set; }

        private bool _isMarkerNameFocused;
        public bool IsMarkerNameFocused
        {
            get { return _isMarkerNameFocused; }
            set
            {
                SetProperty(ref _isMarkerNameFocused, value);
            }
        }

        #region Commands

        void DeleteMarker()
        {
            if (MediaId > 0)
                _propertiesPanel.DeleteMarker(MediaId, MarkerId);
            else
                _propertiesPanel.DeleteMarker(MarkerId);
        }

        private ICommand _DeleteMarkerCommand;
        public ICommand DeleteMarkerCommand
        {
            get
            {
                // The command is created once on first access and can always execute.
                return _DeleteMarkerCommand ??
                    (_DeleteMarkerCommand = new RelayCommand(DeleteMarker, () => true));
            }
        }

        #endregion
    }
}
