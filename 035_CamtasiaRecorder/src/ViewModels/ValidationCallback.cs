using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.ViewModels
{
    /// <summary>
    /// Represents the callback function that is used to validate the shortcut combinations
    /// </summary>
    public delegate bool ValidationCallback(ShortcutCombination shortcutCombination, string shortcutId);
}
