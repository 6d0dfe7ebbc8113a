using System;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The parts of the editor window that EnabledStateManager turns on and off, one bit each.
    /// </summary>
    [Flags]
    public enum EnabledStateElement
    {
        None = 0,
        Timeline = 1 << 0,
        ToolBar = 1 << 1,
        MainWindowMenu = 1 << 2,
        RecorderButton = 1 << 3,
        ShareButton = 1 << 4,
        IdentitySignIn = 1 << 5,
        CanvasModeSelector = 1 << 6,
        MainWindowKeyBindings = 1 << 7,
        PlaybackControls = 1 << 8,
        PlayerView = 1 << 9,
        DragDrop = 1 << 10,
        CamtasiaHomeButton = 1 << 11,
        DownloadDropdown = 1 << 12,
        CaptionsApply = 1 << 13,

        /// <summary>
        /// Everything that edits or leaves the project, which a narration recording locks while
        /// playback goes on.
        /// </summary>
        Fancy = Timeline | ToolBar | MainWindowMenu | RecorderButton | ShareButton | CanvasModeSelector | DragDrop | CamtasiaHomeButton | DownloadDropdown,

        All = ~0
    }
}
