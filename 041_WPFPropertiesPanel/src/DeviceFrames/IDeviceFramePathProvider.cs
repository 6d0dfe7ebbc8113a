/*
 * Supplies one read-only file path for device frames.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramePathProvider
    {
        string FilePath { get; }
    }
}
