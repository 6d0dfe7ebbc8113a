/*
 * Shows a remove-device-frames dialog for the given frames and returns the answer as a bool.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFrameDialogDisplayer
    {
        bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames);
    }
}
