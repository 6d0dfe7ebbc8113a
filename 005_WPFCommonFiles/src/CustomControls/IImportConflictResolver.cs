using WPFCommonFiles.WindowWrappers;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// Decides whether an import replaces content that already exists under the same name.
/// </summary>
public interface IImportConflictResolver
{
    /// <summary>
    /// Returns true when the existing content is to be replaced; <paramref name="content"/> is the
    /// prompt text shown to the user.
    /// </summary>
    bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver);
}
