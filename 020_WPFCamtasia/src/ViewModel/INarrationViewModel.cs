/*
 * Contract for driving narration recording through a command, with separate on/off control of
 * volume monitoring.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFCamtasia.ViewModel
{
    public interface INarrationViewModel
    {
        ICommand ToggleIsRecordingCommand { get; }

        bool CanToggleIsRecording();
        void StopRecording();
        void ControlVolumeMonitor(bool enable); 
    }
}
