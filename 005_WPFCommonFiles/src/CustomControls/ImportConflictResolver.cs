using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.WindowWrappers;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// Asks the user, over the window the resolver gives, whether the import replaces the existing
/// content; the content is replaced only when the user chooses Replace.
/// </summary>
public class ImportConflictResolver : IImportConflictResolver
{
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly string _header;

    public ImportConflictResolver(IReusableDialogWrapper reusableDialogWrapper, string header)
    {
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _header = header;
    }

    public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
    {
        var prompt = new MessageBoxContent(_header, content, WPFElementsRes.Properties.Resources.IDS_Replace, WPFElementsRes.Properties.Resources.IDS_Cancel, MessageBoxContentImage.Warning);
        return _reusableDialogWrapper.ShowModal(prompt, windowOwnerResolver.Resolve());
    }
}
