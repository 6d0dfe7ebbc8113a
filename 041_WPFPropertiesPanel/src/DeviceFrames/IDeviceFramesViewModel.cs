/*
 * Contract for the device frame panel. It populates frames, sets the current and last frame names
 * by string, and refreshes revertable flags from PropertyType values. It removes frames, with
 * CanRemoveDeviceFrames as the matching query. It also exposes an indeterminate flag, a bypass
 * view model and Initialize.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramesViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool IsDeviceFrameTypeIndeterminate { get; set; }

        void PopulateDeviceFrames();
        void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void SetDeviceFrame(string deviceFrameNameInModel);
        void SetLastDeviceFrameName(string lastDeviceFrameName);
        void RemoveDeviceFrames();
        bool CanRemoveDeviceFrames();
        void Initialize();
    }
}
