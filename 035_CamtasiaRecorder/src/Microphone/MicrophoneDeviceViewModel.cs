/*
 * Wraps one microphone name for binding; DisplayName and IsSelected raise change notifications
 * through SetProperty, and MicrophoneViewModel sets IsSelected so that only the current device is
 * flagged.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.Microphone
{
    public class MicrophoneDeviceViewModel : BindableBase
    {
        private string _displayName;
        private bool _isSelected;
        
        public MicrophoneDeviceViewModel(string displayName)
        {
            DisplayName = displayName;
        }
        
        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }
        
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
