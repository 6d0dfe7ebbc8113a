using Selection;

namespace Selection;

/// <summary>
/// Defines a type that ultimately reports a desired region of the screen.
/// </summary>
public interface ISelectionProvider
{
    /// <summary>
    /// Raised when the selection has been made.
    /// </summary>
    event EventHandler<SelectionEventArgs> SelectionCompleted;

    /// <summary>
    /// Raised when the selection has been canceled.
    /// </summary>
    event EventHandler SelectionCanceled;

    /// <summary>
    /// Starts the selection process.
    /// </summary>
    void StartSelection();

    /// <summary>
    /// Ends the selection process.
    /// </summary>
    void EndSelection();
}
