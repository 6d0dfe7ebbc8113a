/*
 * Represents one entry in the template manager: its display title, project file path and
 * thumbnail, plus a selection flag that the manager keeps in step. Renaming goes through the
 * template modifier, and a failure raises FailedToRename instead of throwing.
 */
using System;
using WPFCommonFiles.Templates;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.Project;

public class TemplateViewModel : RenamableViewModel
{
    private bool _isSelected;
    private string _title;
    private readonly ITemplateModifier _templateModifier;

    public TemplateViewModel(string title, string templateProjectFilePath, Uri thumbnailPath, ITemplateModifier templateModifier)
    {
        Title = title ?? throw new ArgumentNullException(nameof(title));
        TemplateProjectFilePath = templateProjectFilePath ?? throw new ArgumentNullException(nameof(templateProjectFilePath));
        ThumbnailPath = thumbnailPath ?? throw new ArgumentNullException(nameof(thumbnailPath));
        _templateModifier = templateModifier ?? throw new ArgumentNullException(nameof(templateModifier));
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set { SetProperty(ref _isSelected, value); }
    }

    public string Title
    {
        get { return _title; }
        set { SetProperty(ref _title, value); }
    }

    public Uri ThumbnailPath { get; }

    public string TemplateProjectFilePath { get; }
    
    public override void RequestRename(string newName)
    {
        try
        {
            // Empty or unchanged names are ignored. Title takes the name the modifier returns,
            // which may differ from newName, and keeps its old value if the modifier throws.
            if (!string.IsNullOrEmpty(newName) && Title != newName)
            {
                Title = _templateModifier.RenameTemplate(TemplateProjectFilePath, newName);
            }
        }
        catch
        {
            FailedToRename?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler FailedToRename;
    
    public override bool CanRename => true;
}
