/*
 * Backs the template manager dialog. It mirrors the populator's available templates as
 * TemplateViewModel items, tracks one selection, and drives the dialog's primary button, help,
 * delete, rename, export and asset-store actions. Initialize rebuilds the list; the launcher calls
 * it, and so does every TemplatesUpdated event from the populator. Setting SelectedTemplate
 * updates each item's IsSelected flag and rechecks the primary button, which needs a non-empty
 * list and a selection. The start command sets DialogResult, and the launcher then reads
 * GetSelectedTemplate. Delete, rename and export all act on SelectedTemplate.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Templates;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using InteropDependencies.ExternalWebAccess;
using WPFElementsRes.Properties;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCamtasia.Project;

public class TemplateManagerViewModel : ReusableDialogViewModel
{
    public ObservableCollection<TemplateViewModel> Templates { get; } = new ObservableCollection<TemplateViewModel>();
    
    private readonly IUrlLauncherGate _urlLauncherGate;
    private readonly ITemplateModifier _templateModifier;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IProjectExporter _projectExporter;

    private TemplateViewModel _selectedTemplate;
    private ICommand _startNewProjectFromSelectedTemplateCommand;
    private ICommand _launchAssetStoreCommand;
    private ICommand _deleteTemplateCommand;
    private readonly WPFCommonFiles.IsEditingProjectBasedOnTemplateFunction _isEditingProjectBasedOnTemplateFunction;
    private readonly ITemplatePopulator _templatePopulator;
    private ICommand _renameTemplateCommand;
    private ICommand _exportTemplateCommand;

    public TemplateManagerViewModel(
        IUrlLauncherGate urlLauncherGate,
        ITemplateModifier templateModifier,
        IReusableDialogWrapper reusableDialogWrapper,
        IsEditingProjectBasedOnTemplateFunction isEditingProjectBasedOnTemplateFunction,
        ITemplatePopulator templatePopulator,
        IProjectImporter projectImporter,
        IProjectExporter projectExporter)
    {
        _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        _templateModifier = templateModifier ?? throw new ArgumentNullException(nameof(templateModifier));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _isEditingProjectBasedOnTemplateFunction = isEditingProjectBasedOnTemplateFunction ?? throw new ArgumentNullException(nameof(isEditingProjectBasedOnTemplateFunction));
        _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
        ProjectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
        _projectExporter = projectExporter ?? throw new ArgumentNullException(nameof(projectExporter));
        
        // Initialize is the only code here that changes Templates. A deleted or added template
        // therefore appears in the list only once the populator raises this event.
        _templatePopulator.TemplatesUpdated += (_, __) => { Initialize(); };

        ShowSecondaryActionButton = false;
        PrimaryButtonText = Resources.IDS_Start_New_Project_From_Template;
        ShowHelpButton = true;
        HeaderText = Resources.IDS_Template_Manager;
        FooterHeight = 36;
        FontSize = 15;
        MinimumButtonWidth = 244;
        BlurRadiusAmount = 0;
        BorderThickness = 1;
    }

    public void Initialize()
    {
        // Clearing first makes repeated calls replace the list rather than append to it. With no
        // available templates, SelectedTemplate is left as it was, but PrimaryButtonCanClick still
        // returns false because the list is empty.
        Templates.Clear();

        foreach (var template in _templatePopulator.AvailableTemplates)
        {
            Uri thumbnailURI;

            // new Uri throws for a null path or for a relative one, such as a bare file name.
            // Either case falls back to the no-thumbnail resource, so one bad template does not
            // stop the rest from loading.
            try
            {
                thumbnailURI = new Uri(template.TemplatePreviewFileFullPath);
            }
            catch
            {
                thumbnailURI = new Uri(TemplateDefines.TemplateNoThumbnailResourcePath);
            }

            var templateViewModel = new TemplateViewModel(template.TemplateDisplayName, template.TemplateProjectFullPath, thumbnailURI, _templateModifier);

            // Each item reports its own failed rename here. Title still holds the old name at that
            // point, and that name goes into the error text.
            templateViewModel.FailedToRename += (_, __) =>
            {
                _reusableDialogWrapper.ShowModal(
                    "Camtasia Editor",
                    string.Format(Resources.IDS_Rename_Template_Error, templateViewModel.Title),
                    MessageBoxContentImage.Error);
            };
            
            Templates.Add(templateViewModel);
            
            // This runs on every pass, so after the loop the selection is the first template in
            // the rebuilt list.
            SelectedTemplate = Templates.FirstOrDefault();
        }

        // Templates changed even if SelectedTemplate did not. The primary button state and
        // HasTemplates are therefore raised by hand, because no collection change notifies them.
        PrimaryButtonCommand.RaiseCanExecuteChanged();
        OnPropertyChanged("HasTemplates");
    }

    protected override void ShowHelp()
    {
        _urlLauncherGate.LaunchOnlineHelp(HelpTopics.Template);
    }

    public IProjectImporter ProjectImporter { get; }

    /// <summary>
    /// Leaves exactly the item equal to SelectedTemplate flagged, or no item when SelectedTemplate
    /// is null.
    /// </summary>
    public void UpdateSelectedTemplate()
    {
        foreach (var item in Templates)
        {
            if (item == SelectedTemplate)
            {
                item.IsSelected = true;
                continue;
            }

            item.IsSelected = false;
        }
    }

    public TemplateViewModel SelectedTemplate
    {
        get { return _selectedTemplate; }
        set
        {
            // Both follow-up steps run only when SetProperty reports a change.
            if (SetProperty(ref _selectedTemplate, value))
            {
                UpdateSelectedTemplate();

                PrimaryButtonCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public ICommand StartNewProjectFromSelectedTemplateCommand
    {
        get
        {
            // Created on first access. It shares PrimaryButtonCanClick with the primary button, so
            // both are enabled under the same rule.
            return _startNewProjectFromSelectedTemplateCommand ?? (_startNewProjectFromSelectedTemplateCommand = new RelayCommand(StartNewProjectFromSelectedTemplate, PrimaryButtonCanClick));
        }
    }

    private void StartNewProjectFromSelectedTemplate()
    {
        DialogResult = true;
    }

    public TemplateViewModel GetSelectedTemplate()
    {
        return Templates.FirstOrDefault(t => t.IsSelected);
    }

    public ICommand LaunchAssetStoreCommand
    {
        get
        {
            return _launchAssetStoreCommand ?? (_launchAssetStoreCommand = new RelayCommand(LaunchAssetStore));
        }
    }

    private void LaunchAssetStore()
    {
        _urlLauncherGate.LaunchDownloadMoreTemplates();
    }

    public ICommand DeleteTemplateCommand
    {
        get
        {
            return _deleteTemplateCommand ?? (_deleteTemplateCommand = new RelayCommand(DeleteTemplate));
        }
    }

    private void DeleteTemplate()
    {
        // A template cannot be deleted while the open project is based on it. The check compares
        // paths with the populator's currently opened template; a null current template never
        // matches, because item paths are never null.
        if (_isEditingProjectBasedOnTemplateFunction())
        {
            if (SelectedTemplate.TemplateProjectFilePath == _templatePopulator.CurrentlyOpenedTemplate?.TemplateProjectFullPath)
            {
                _reusableDialogWrapper.ShowModal(
                    "Camtasia Editor",
                    string.Format(Resources.IDS_Delete_Template_Error_Unsaved_Project_Based_On_Template, SelectedTemplate.Title, "Camtasia Editor"),
                    MessageBoxContentImage.Warning);

                return;
            }
        }

        // Asks for confirmation with Delete and Cancel buttons. A false result returns early and
        // leaves everything unchanged.
        if (!_reusableDialogWrapper.ShowModal(
                "Camtasia Editor",
                string.Format(Resources.IDS_Delete_Template_Warning_Message, SelectedTemplate.Title),
                Resources.IDS_Delete,
                Resources.IDS_Cancel,
                MessageBoxContentImage.Warning,
                null,
                null))
        {
            return;
        }

        // Any exception from the modifier is shown in an error dialog instead of escaping the
        // command. The entry stays in Templates until Initialize runs again.
        try
        {
            _templateModifier.DeleteTemplate(SelectedTemplate.TemplateProjectFilePath);

            PrimaryButtonCommand.RaiseCanExecuteChanged();
        }
        catch
        {
            _reusableDialogWrapper.ShowModal(
                "Camtasia Editor",
                string.Format(Resources.IDS_Delete_Template_Error, SelectedTemplate.Title),
                MessageBoxContentImage.Error);
        }
    }

    protected override bool PrimaryButtonCanClick()
    {
        // Both checks are needed, because an empty list can still leave an item from before the
        // last Initialize in SelectedTemplate.
        return Templates.Any() && SelectedTemplate != null;
    }

    public bool HasTemplates
    {
        get
        {
            return Templates.Any();
        }
    }

    public ICommand RenameTemplateCommand
    {
        get
        {
            return _renameTemplateCommand ?? (_renameTemplateCommand = new RelayCommand(StartRenamingTemplate));
        }
    }

    private void StartRenamingTemplate()
    {
        SelectedTemplate.StartRenaming();
    }

    public ICommand ExportTemplateCommand
    {
        get
        {
            return _exportTemplateCommand ?? (_exportTemplateCommand = new RelayCommand(ExportTemplate));
        }
    }

    private void ExportTemplate()
    {
        _projectExporter.ExportTemplate(SelectedTemplate.TemplateProjectFilePath, SelectedTemplate.Title);
    }
}
