/*
 * Holds the device frame folder name as a single string constant.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
    public static class DeviceFrameDefines
    {
        public const string DeviceFrameFolder = "DeviceFrames";

    }
}
