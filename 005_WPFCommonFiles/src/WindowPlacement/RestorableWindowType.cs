/*
 * Window kinds used by IWindowPlacementRestorer; MainWindow is zero and the default.
 */
namespace WPFCommonFiles.WindowPlacement;

public enum RestorableWindowType
{
    MainWindow,
    DetachedCanvas,
    MediaPreview
}
