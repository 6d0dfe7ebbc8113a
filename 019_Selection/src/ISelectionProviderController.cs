using CodeGeneration;

using Selection.UI;

namespace Selection;

/// <summary>
/// Provides a client-end controller interface for <see cref="ISelectionProvider"/>.
/// </summary>
[GenerateInteropController]
public interface ISelectionProviderController
{
    /// <summary>
    /// Notify the client end that the selection was canceled.
    /// </summary>
    void SelectionCancelled();

    /// <summary>
    /// Notify the client end that the selection is completed.
    /// </summary>
    /// <param name="args">Selection data.</param>
    void SelectionCompleted(SelectionEventArgs args);

    /// <summary>
    /// Get/Set the selection UI appearance parameters.
    /// </summary>
    SelectionWindowSettings SelectionWindowSettings { get; set; }
}
