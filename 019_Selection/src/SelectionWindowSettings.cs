using CodeGeneration;

namespace Selection;

/// <summary>
/// The selection UI's appearance parameters that the client end sets through
/// <see cref="ISelectionProviderController"/>.
/// </summary>
[GenerateInteropDataObject]
public class SelectionWindowSettings
{
}
