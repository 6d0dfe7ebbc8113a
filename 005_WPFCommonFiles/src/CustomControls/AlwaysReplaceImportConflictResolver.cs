/*
 * Answers every import conflict with yes, so content is always replaced without any prompt.
 */
using WPFCommonFiles.WindowWrappers;

namespace WPFCommonFiles.CustomControls;

public class AlwaysReplaceImportConflictResolver : IImportConflictResolver
{
    /// <inheritdoc />
    public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
    {
        return true;
    }
}
