/*
 * Saves and restores an IWindow's placement for each RestorableWindowType, with each call
 * returning a bool.
 */
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.WindowPlacement;

public interface IWindowPlacementRestorer
{
    bool SaveWindowPlacement(IWindow window, RestorableWindowType type);

    bool RestoreWindowPlacement(IWindow window, RestorableWindowType type);
}
