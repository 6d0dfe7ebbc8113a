/*
 * Selectable file entry for the file remover list, with a display name that marks files that
 * cannot be removed.
 */
using Prism.Mvvm;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Dialogs;

public class RemovableFile : BindableBase
{
    private bool _isSelected;
    public bool IsSelected
    {
        get => _isSelected;
        // Notifies on change; FileRemoverDialogViewModel listens for this to refresh the Remove
        // button.
        set => SetProperty(ref _isSelected, value);
    }
    public string Name { get; }
    public string FullPath { get; }
    public bool IsRemovable { get; }
    public RemovableFile(string name, string fullPath, bool isRemovable)
    {
        Name = name;
        FullPath = fullPath;
        IsRemovable = isRemovable;
    }
    /// <summary>
    /// Non-removable files show Name inserted into the in-use resource format.
    /// </summary>
    public string DisplayName => IsRemovable ? Name : string.Format(Resources.IDS_In_Use, Name);
}
