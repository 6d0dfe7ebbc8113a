/*
 * Holds optional placement strings for three windows and a flag for whether the canvas is
 * detached.
 */
namespace WPFCommonFiles.DataTypes;
public class WindowPositioningConfig
{
    public string? MainWindowPlacement { get; set; }
    public bool CanvasDetached { get; set; }
    public string? DetachedCanvasWindowPlacement { get; set; }
    public string? MediaPreviewWindowPlacement { get; set; }
}
