/*
 * View model behind the "save project as template" command. The command asks for a template name
 * in a modal dialog, with the current project's file name as the default and length and validation
 * rules applied. It then saves the project as a template and records an analytics event. Last, it
 * may show a tip dialog that lets the user turn off further tips through the editor config. A
 * cancelled name dialog ends the command quietly. A failure while saving, tracking or showing the
 * tip shows an error message that names the template.
 */
using System.IO;
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using InteropDependencies;

namespace WPFCamtasia.Project
{
    [ConfigurationPlugin]
    public class SaveTemplateViewModel : ViewModelBase, ISaveTemplateViewModel
    {
        /// <summary>
        /// Passed to the name dialog as the longest template name it accepts.
        /// </summary>
        private const int _maxTemplateFileName = 50;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IEditorInterop _editorInterop;
        private readonly ISaveTemplateTipDlgWrapper _saveTemplateTipDlgWrapper;
        private readonly IEditorConfig _editorConfig;
        private readonly LaunchSaveTemplateTipHelpFunction _templateSavedLearnMoreAction;
        private readonly IProjectSaver _projectSaver;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private ICommand _saveProjectAsTemplateCommand;

        public SaveTemplateViewModel(IReusableDialogWrapper reusableDialogWrapper,
                                     IApplicationMainWindowWrapper applicationMainWindowWrapper,
                                     IEditorInterop editorInterop,
                                     ISaveTemplateTipDlgWrapper saveTemplateTipDlgWrapper,
                                     IEditorConfig editorConfig,
                                     LaunchSaveTemplateTipHelpFunction templateSavedLearnMoreAction,
                                     IProjectSaver projectSaver,
                                     IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new System.ArgumentNullException(nameof(applicationMainWindowWrapper));
            _editorInterop = editorInterop ?? throw new System.ArgumentNullException(nameof(editorInterop));
            _saveTemplateTipDlgWrapper = saveTemplateTipDlgWrapper ?? throw new System.ArgumentNullException(nameof(saveTemplateTipDlgWrapper));
            _editorConfig = editorConfig ?? throw new System.ArgumentNullException(nameof(editorConfig));
            _templateSavedLearnMoreAction = templateSavedLearnMoreAction ?? throw new System.ArgumentNullException(nameof(templateSavedLearnMoreAction));
            _projectSaver = projectSaver ?? throw new System.ArgumentNullException(nameof(projectSaver));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new System.ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        public ICommand SaveProjectAsTemplateCommand
        {
            get
            {
                // The command is built on first access and then cached. Its can-execute check
                // always returns true.
                return _saveProjectAsTemplateCommand ??
                    (_saveProjectAsTemplateCommand = new RelayCommand(SaveProjectAsTemplate, () => true));
            }
        }

        private void SaveProjectAsTemplate()
        {
            string title = Resources.IDS_New_Template;
            string prompt = Resources.IDS_Template_Name;
            var validationRules = TemplateNameValidationRulesProvider.TemplateNameValidationRules;
            // Example: a project at "C:\p\Demo.tscproj" suggests "Demo" as the template name.
            var defaultName = Path.GetFileNameWithoutExtension(_editorInterop.GetProjectFilePath());

            string filenameWithoutExtension = _reusableDialogWrapper.ShowModal(_applicationMainWindowWrapper.Window, title, prompt, validationRules, _maxTemplateFileName, defaultName);
            // A null or empty result is treated as the user cancelling, so nothing is saved.
            if (string.IsNullOrEmpty(filenameWithoutExtension))
                return;

            // Analytics and the tip dialog sit inside the try as well, so a failure in either also
            // brings up the save-error message.
            try
            {
                _projectSaver.SaveProjectAsTemplate(filenameWithoutExtension);
                _projectAnalyticsEventTracker.NewTemplate();
                ShowTemplateSavedDialog();
            }
            catch
            {
                _reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(Resources.IDS_Save_Template_Error, filenameWithoutExtension), MessageBoxContentImage.Error);
            }
        }

        private void ShowTemplateSavedDialog()
        {
            if (_editorConfig.GeneralConfig.ShowTemplateSaveTip)
            {
                _saveTemplateTipDlgWrapper.ShowModal(_templateSavedLearnMoreAction);
                // The config flag is overwritten with the dialog's "show again" answer. Once the
                // user opts out, the tip is skipped on later saves.
                _editorConfig.GeneralConfig.ShowTemplateSaveTip = _saveTemplateTipDlgWrapper.ShowTipAgain();
            }
        }
    }
}
