/*
 * Holds the SmartPlayer tab's export settings: the main SmartPlayer data, the SCORM data and the
 * player options. Two option dialogs edit copies of the SCORM data and the player options. When a
 * dialog is accepted with changed data, the view model raises the callback set through SetCallback
 * and keeps the dialog's object. The LoadFrom overloads copy stored values into the current
 * objects. The options overload also refreshes the project-derived flags. The UpdateEmbedSize
 * methods keep the embed and caption sizes in step with the export dimensions.
 */
using System;
using System.ComponentModel;
using InteropDependencies.DeploymentTool;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using WPFCommonFiles.Exporter.SCORM;
using WPFCommonFiles.Exporter.SmartPlayer;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;
using InteropDependencies.Project;
using IDeploymentSwitchGate = InteropDependencies.DeploymentTool.IDeploymentSwitchGate;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCommonFiles.Exporter;


public class ExporterSmartPlayerSettingsViewModel : ExporterSettingsViewModel
{
    private readonly IReusableDialogFactory _dialogFactory;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IUrlLauncherGate _urlLauncherGate;
    private readonly IDeploymentSwitchGate _deploymentSwitchGate;
    private readonly IProjectInfoGate _projectInfoGate;
    
    /// <summary>
    /// Set only through SetCallback and invoked with this view model as sender and null event args.
    /// SetCallback must run before a dialog is accepted with changed data.
    /// </summary>
    private PropertyChangedEventHandler _propertyChangedCallback;

    public SCORMData ScormData { get; set; } = new SCORMData();
    /// <summary>
    /// Get-only, so this instance is the one SettingsData always exposes; LoadFrom copies values
    /// into it rather than replacing it.
    /// </summary>
    public ExporterSmartPlayerData SmartPlayerData { get; } = new ExporterSmartPlayerData();
    public ExporterSmartPlayerOptionsData SmartPlayerOptionsData { get; set; } = new ExporterSmartPlayerOptionsData();

    public override ExporterSettingsData SettingsData => this.SmartPlayerData;

    public DelegateCommand OpenScormOptionsDialogCommand { get; }
    public DelegateCommand SmartPlayerLearnMoreCommand { get; }
    public DelegateCommand OpenSmartPlayerOptionsDialogCommand { get; }

    private bool _shouldShowHostedSmartPlayerFeatures = true;
    public bool ShouldShowHostedSmartPlayerFeatures { 
        get => _shouldShowHostedSmartPlayerFeatures; 
        set => SetProperty(ref _shouldShowHostedSmartPlayerFeatures, value); 
    }
    public ExporterSmartPlayerSettingsViewModel(
        IReusableDialogFactory dialogFactory,
        IReusableDialogWrapper reusableDialogWrapper,
        IUrlLauncherGate urlLauncherGate,
        IDeploymentSwitchGate deploymentSwitchGate,
        IProjectInfoGate projectInfoGate)
    {
        _dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        _deploymentSwitchGate = deploymentSwitchGate ?? throw new ArgumentNullException(nameof(deploymentSwitchGate));
        _projectInfoGate = projectInfoGate ?? throw new ArgumentNullException(nameof(projectInfoGate));

        Title = Resources.IDS_Exporter_Dialog_Tab_Header_SmartPlayer;

        OpenScormOptionsDialogCommand = new DelegateCommand(OpenScormOptionsDialog);
        OpenSmartPlayerOptionsDialogCommand = new DelegateCommand(OpenSmartPlayerOptionsDialog);
        SmartPlayerLearnMoreCommand = new DelegateCommand(() => _urlLauncherGate.LaunchSmartPlayerLearnMore());

        // Assigns the backing field directly, so no PropertyChanged is raised during construction.
        _shouldShowHostedSmartPlayerFeatures = _deploymentSwitchGate.ShouldShowHostedSmartPlayerFeatures();
    }

    public void SetCallback(PropertyChangedEventHandler setting_PropertyChanged)
    {
        _propertyChangedCallback = setting_PropertyChanged;
    }

    private void OpenScormOptionsDialog()
    {
        var dialog = _dialogFactory.Create<SCORMOptionsDialog>();
        var dataContext = dialog.DataContext as SCORMOptionsDialogViewModel;

        // Copies the current SCORM settings into the dialog's own object, so edits made in the
        // dialog stay apart from ScormData until the primary button is pressed.
        ExporterSettingsData.CopyProperties(typeof(SCORMData), dataContext.ScormData, this.ScormData);
        dataContext.Initialize();
        if (_reusableDialogWrapper.ShowReusableDialog(dialog) == ReusableDialogButtonType.PrimaryButton)
        {
            // The comparison runs before the assignment below, so the callback fires only on an
            // actual change; cancelling or accepting unchanged data raises nothing.
            if (!this.ScormData.Equals(dataContext.ScormData))
                _propertyChangedCallback.Invoke(this, null);
            // Replaces the reference with the dialog's object instead of copying into the existing
            // one.
            this.ScormData = dataContext.ScormData;
        }
    }

    private void OpenSmartPlayerOptionsDialog()
    {
        var dialog = _dialogFactory.Create<SmartPlayerOptionsDialog>();
        var dataContext = dialog.DataContext as SmartPlayerOptionsViewModel;
            
        // Same seed, show, compare and swap sequence as the SCORM dialog, applied to the player
        // options.
        ExporterSettingsData.CopyProperties(typeof(ExporterSmartPlayerOptionsData), dataContext.SmartPlayerOptionsData, this.SmartPlayerOptionsData);
        dataContext.Initialize();
        if (_reusableDialogWrapper.ShowReusableDialog(dialog) == ReusableDialogButtonType.PrimaryButton)
        {
            if (!SmartPlayerOptionsData.Equals(dataContext.SmartPlayerOptionsData))
                _propertyChangedCallback.Invoke(this, null);
            this.SmartPlayerOptionsData = dataContext.SmartPlayerOptionsData;
        }
    }

    // Update caption area to reflect new aspect ratio
    public void UpdateEmbedSizeAfterChangingExportDimensions(int width, int height)
    {
        // The embed size is overwritten with the new export size first. The caption bar height is
        // then derived from that same width and height.
        SmartPlayerOptionsData.UpdateEmbedDimensions(width, height);
        int captionHeight = _projectInfoGate.GetProductionCaptionBarHeight(width, height);
        SmartPlayerHelper.UpdateEmbedCaptionAreaForNewDimensions(this.SmartPlayerOptionsData, width, height, captionHeight);
    }

    // Update embed size and caption area to reflect new dimensions when loading a preset
    public void UpdateEmbedSizeAfterLoadingPreset(int width, int height)
    {
        // Stored embed dimensions from the preset are kept when valid. Only invalid ones fall back
        // to the export size.
        if (!SmartPlayerOptionsData.DimensionIsValid())
        {
            // No valid embed dimensions, use the given ones
            SmartPlayerOptionsData.UpdateEmbedDimensions(width, height);
        }

        // The caption area is recomputed in both cases, always from the export width and height
        // rather than the embed size.
        int captionHeight = _projectInfoGate.GetProductionCaptionBarHeight(width, height);
        SmartPlayerHelper.UpdateEmbedCaptionAreaForNewDimensions(this.SmartPlayerOptionsData, width, height, captionHeight);
    }

    public void LoadFrom(ExporterSmartPlayerData smartPlayerData)
    {
        // Copies into the existing SmartPlayerData instead of replacing it, so references to it
        // stay current.
        ExporterSettingsData.CopyProperties(typeof(ExporterSmartPlayerData), this.SmartPlayerData, smartPlayerData);
    }

    public void LoadFrom(ExporterSmartPlayerOptionsData smartPlayerOptionsData)
    {
        ExporterSettingsData.CopyProperties(typeof(ExporterSmartPlayerOptionsData), this.SmartPlayerOptionsData, smartPlayerOptionsData);

        // These flags come from the project, not from the stored options, so they overwrite
        // whatever the copy above brought in.
        SmartPlayerOptionsData.HasCaptions = _projectInfoGate.HasCaptions();
        SmartPlayerOptionsData.HasQuizzes = _projectInfoGate.HasQuizzes();
        SmartPlayerOptionsData.HasMarkers = _projectInfoGate.HasMarkers();
        // Searchable when there are captions, markers or screen text; HasScreenText is queried
        // only when both earlier flags are false, e.g. no captions, no markers but screen text
        // gives true.
        SmartPlayerOptionsData.IsSearchable = SmartPlayerOptionsData.HasCaptions || SmartPlayerOptionsData.HasMarkers || _projectInfoGate.HasScreenText();
    }

    public void LoadFrom(SCORMData scormData)
    {
        // Copies into the current ScormData object; a later accepted SCORM dialog swaps in a new
        // instance.
        ExporterSettingsData.CopyProperties(typeof(SCORMData), this.ScormData, scormData);
    }

}
