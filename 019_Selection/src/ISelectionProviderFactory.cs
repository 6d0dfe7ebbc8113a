namespace Selection;

/// <summary>
/// Defines an interface for a factory which provides <see cref="ISelectionProvider"/> implementations for
/// different types of selection (region, full screen, etc).
/// </summary>
public interface ISelectionProviderFactory
{
    /// <summary>
    /// Gets a selection provider of the type requested by the caller.
    /// </summary>
    /// <param name="selectionType">Selection type requested.</param>
    /// <returns>An <see cref="ISelectionProvider"/> instance of the proper type (if found), else null.</returns>
    ISelectionProvider GetSelectionProvider(SelectionType selectionType);
}
