/*
 * Builds TemplateManagerViewModel instances for the launcher. It holds the seven services the view
 * model needs and hands the same ones to every new instance. Each instance subscribes to the
 * shared populator's TemplatesUpdated in its constructor, so every instance created here listens
 * to that event.
 */
using System;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Templates;
using InteropDependencies.ExternalWebAccess;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCamtasia.Project;

public class TemplateManagerViewModelFactory : ITemplateManagerViewModelFactory
{
    private readonly IUrlLauncherGate _urlLauncherGate;
    private readonly ITemplateModifier _templateModifier;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IsEditingProjectBasedOnTemplateFunction _isEditingProjectBasedOnTemplateFunction;
    private readonly ITemplatePopulator _templatePopulator;
    private readonly IProjectImporter _projectImporter;
    private readonly IProjectExporter _projectExporter;

    /// <summary>
    /// A null dependency is rejected here, so a bad registration fails at construction rather than
    /// on the first Create.
    /// </summary>
    public TemplateManagerViewModelFactory(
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
        _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
        _projectExporter = projectExporter ?? throw new ArgumentNullException(nameof(projectExporter));
    }

    /// <summary>
    /// Returns a new view model whose Templates list is empty until Initialize is called, as the
    /// launcher does straight after.
    /// </summary>
    public TemplateManagerViewModel Create()
    {
        return new TemplateManagerViewModel(
            _urlLauncherGate,
            _templateModifier,
            _reusableDialogWrapper,
            _isEditingProjectBasedOnTemplateFunction,
            _templatePopulator,
            _projectImporter,
            _projectExporter);
    }
}
