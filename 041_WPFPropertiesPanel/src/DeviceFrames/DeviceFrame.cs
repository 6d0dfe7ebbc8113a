/*
 * Plain data holder pairing a name and a source string with a command that views can bind to.
 */
using System.Windows.Input;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.QuickProperties;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrame
    {
        public string Name { get; set; }
        public string Source { get; set; }
        public ICommand SetDeviceFrameCommand { get; set; }
    }
}
