using ObsaDex.Win32;

namespace Selection.UI;

/// <summary>
/// Construct the selection window.
/// </summary>
/// <seealso cref="ISelectionWindowFactory" />
public class SelectionWindowFactory : ISelectionWindowFactory
{
    /// <summary>
    /// Creates a new instance of the <see cref="SelectionWindow"/> class.
    /// </summary>
    public ISelectionWindow CreateSelectionWindow(bool forceDisableVisualEffects)
    {
        // This is a static setting, so it applies to every window created afterwards, not only
        // this one.
        SoftwareRenderingDetectionBehavior.ForceDisable = forceDisableVisualEffects;

        // The window is returned uninitialized; callers must call Initialize before showing it.
        return new SelectionWindow();
    }
}
