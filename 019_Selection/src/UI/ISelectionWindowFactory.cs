namespace Selection.UI;

/// <summary>
/// Defines a selection window factory interface.
/// </summary>
public interface ISelectionWindowFactory
{
    /// <summary>
    /// Creates a selection window.
    /// </summary>
    ISelectionWindow CreateSelectionWindow(bool forceDisableVisualEffects);
}
