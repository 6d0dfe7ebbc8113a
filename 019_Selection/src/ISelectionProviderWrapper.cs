using CodeGeneration;

namespace Selection;

/// <summary>
/// Defines an interface wrapper for a <see cref="ISelectionProvider"/> instance. Used for inter-process communication.
/// </summary>
[GenerateInteropInterface]
public interface ISelectionProviderWrapper
{
    /// <summary>
    /// Starts the selection process.
    /// </summary>
    void StartSelection();

    /// <summary>
    /// Ends the selection process.
    /// </summary>
    void EndSelection();
}
