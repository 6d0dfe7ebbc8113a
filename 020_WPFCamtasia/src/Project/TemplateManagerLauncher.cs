/*
 * Shows the template manager as a modal dialog over the main window and, if the dialog reports
 * success, passes the chosen template's project path to a callback from the caller. Each call gets
 * a fresh view model from the factory, fills it with Initialize, can preselect a template by path,
 * and wraps it in dialog content before showing it. IsTemplateManagerOpen exposes the open flag.
 */
using System;
using System.Linq;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Project;
using WPFSharedFiles;

namespace WPFCamtasia.Project;

public class TemplateManagerLauncher : ITemplateManagerLauncher
{
    /// <summary>
    /// Set to true just before the dialog is shown. The field is passed by reference to
    /// ValueRestorer.CallAction, so its value after the dialog closes depends on that helper.
    /// </summary>
    private bool _isTemplateManagerOpen;

    private readonly ITemplateManagerViewModelFactory _templateManagerViewModelFactory;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
    private readonly ITemplateManagerContentCreator _templateManagerContentCreator;
    public TemplateManagerLauncher(
        ITemplateManagerViewModelFactory templateManagerViewModelFactory,
        IReusableDialogWrapper reusableDialogWrapper,
        IApplicationMainWindowWrapper applicationMainWindowWrapper,
        ITemplateManagerContentCreator templateManagerContentCreator)
    {
        _templateManagerViewModelFactory = templateManagerViewModelFactory ?? throw new ArgumentNullException(nameof(templateManagerViewModelFactory));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        _templateManagerContentCreator = templateManagerContentCreator ?? throw new ArgumentNullException(nameof(templateManagerContentCreator));
    }
    public void NewProjectFromTemplate(Action<string> openTemplateProjectFunction, string templatePathSelected)
    {
        var templateManagerViewModel = _templateManagerViewModelFactory.Create();
        templateManagerViewModel.Initialize();
        
        if (!string.IsNullOrEmpty(templatePathSelected))
        {
            // The match is an exact, case-sensitive comparison of paths. If no template matches,
            // FirstOrDefault returns null, which replaces the selection made by Initialize and
            // makes PrimaryButtonCanClick return false.
            templateManagerViewModel.SelectedTemplate = templateManagerViewModel.Templates.Where(template => template.TemplateProjectFilePath == templatePathSelected).FirstOrDefault();
        }

        var templateManagerContent = _templateManagerContentCreator.Create(templateManagerViewModel);
        
        ValueRestorer.CallAction(ref _isTemplateManagerOpen, () =>
        {
            _isTemplateManagerOpen = true;

            if (_reusableDialogWrapper.ShowModal(templateManagerContent, _applicationMainWindowWrapper.Window, true))
            {
                // Reads the item whose IsSelected flag is set. The SelectedTemplate setter keeps
                // that flag in step through UpdateSelectedTemplate.
                var selectedTemplate = templateManagerViewModel.GetSelectedTemplate();
                
                openTemplateProjectFunction(selectedTemplate.TemplateProjectFilePath);
            }
        });
    }

    public bool IsTemplateManagerOpen => _isTemplateManagerOpen;
}
