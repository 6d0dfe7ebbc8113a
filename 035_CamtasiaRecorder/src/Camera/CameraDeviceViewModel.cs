/*
 * Bindable camera entry that holds a display name, a device id and a selection flag. Each setter
 * goes through SetProperty, which raises property-change notification, so bound views update when
 * a value actually changes.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.Camera
{
    public class CameraDeviceViewModel : BindableBase
    {
        public CameraDeviceViewModel(string displayName, string deviceId)
        {
            DisplayName = displayName;
            DeviceId = deviceId;
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public string DeviceId
        {
            get => _deviceId;
            set => SetProperty(ref _deviceId, value);
        }

        /// <summary>
        /// IsSelected starts false. This class does not make sure that only one entry is selected.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private string _displayName;
        private string _deviceId;
        private bool _isSelected;
    }
}
