/*
 * Hover preview sources; Unknown is -1, so ToolPreview is zero.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum HoverPreviewSources
    {
        Unknown = -1,
        ToolPreview,
        DeviceFrames
    }
}
