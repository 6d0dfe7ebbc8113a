/*
 * Returns a List of DeviceFrameViewModel items for the device frame panel.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramePopulator
    {
        List<DeviceFrameViewModel> PopulateDeviceFrames();
    }
}
