/*
 * Builds the edit-rate controls for project settings and preferences and shows the high-frame-rate
 * prompt. Building a modifier control stores that control and its view model.
 * UpdateProjectEditRate, UpdateProjectSetting and ReloadProjectSetting all act on those stored
 * objects, so a build method must run before them or they reach null fields. Preferences controls
 * get a fresh view model each time and are not kept. The prompt returns the user's choice and
 * reports the remember flag through its ref parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Extensibility.Contexts;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Features.HighFrameRate
{
    /// <summary>
    /// Builds the edit-rate controls and the high-frame-rate prompt for the feature. It holds the
    /// last modifier control it built and that control's view model.
    /// </summary>
    public class ProjectEditRateModifierModule : IProjectEditRateModifierModule
    {
        private readonly IProjectEditRateAppContext _projectEditRateAppContext;
        private readonly IProjectEditRateModifierControlFactory _projectEditRateModifierControlFactory;
        private readonly IProjectEditRatePreferencesControlFactory _projectEditRatePreferencesControlFactory;
        /// <summary>
        /// View model of the most recently built modifier control; building another control
        /// replaces it.
        /// </summary>
        public ProjectEditRateModifierViewModelBase _projectEditRateModifierViewModel;
        /// <summary>
        /// Kept so that ReloadProjectSetting can put a new view model on the control already shown.
        /// </summary>
        private FrameworkElement _projectEditRateModifierControl;

        public ProjectEditRateModifierModule(
            IProjectEditRateAppContext projectEditRateAppContext,
            IProjectEditRateModifierControlFactory projectEditRateModifierControlFactory,
            IProjectEditRatePreferencesControlFactory projectEditRatePreferencesControlFactory)
        {
            if (projectEditRateAppContext == null)
            {
                throw new ArgumentNullException(nameof(projectEditRateAppContext));
            }

            if (projectEditRateModifierControlFactory == null)
            {
                throw new ArgumentNullException(nameof(projectEditRateModifierControlFactory));
            }

            if (projectEditRatePreferencesControlFactory == null)
            {
                throw new ArgumentNullException(nameof(projectEditRatePreferencesControlFactory));
            }

            _projectEditRateAppContext = projectEditRateAppContext;
            _projectEditRateModifierControlFactory = projectEditRateModifierControlFactory;
            _projectEditRatePreferencesControlFactory = projectEditRatePreferencesControlFactory;
        }

        public void UpdateProjectEditRate()
        {
            // Applies the current view model's choice; both view-model variants skip an unchanged
            // rate.
            _projectEditRateModifierViewModel.UpdateProjectEditRate();
        }

        public FrameworkElement GetNewProjectEditRateModifierControl(bool shouldEditDefaultPreferences)
        {
            var projectEditRateModifierControl = _projectEditRateModifierControlFactory.CreateProjectEditRateModifierControl();

            // True gives a view model that edits the default rate; false gives one that edits the
            // current project's rate.
            if (shouldEditDefaultPreferences)
            {
                _projectEditRateModifierViewModel = new ProjectDefaultEditRateModifierViewModel(_projectEditRateAppContext);
            }
            else
            {
                _projectEditRateModifierViewModel = new ProjectEditRateModifierViewModel(_projectEditRateAppContext);
            }

            projectEditRateModifierControl.DataContext = _projectEditRateModifierViewModel;
            _projectEditRateModifierControl = projectEditRateModifierControl;
            return projectEditRateModifierControl;
        }

        /// <summary>
        /// The project settings' names for the modifier control: the control and its update, and the
        /// reload, which gives the newest control a view model that reads the stored rate again.
        /// </summary>
        public FrameworkElement GetFrameworkElement(bool isEditingPreferences)
        {
            return GetNewProjectEditRateModifierControl(isEditingPreferences);
        }

        public void UpdateProjectSetting()
        {
            UpdateProjectEditRate();
        }

        public void ReloadProjectSetting()
        {
            // Keeps the kind of the last view model: if it edited the default rate, a new default
            // view model is built, and its constructor selects the entry matching the stored
            // default again, dropping any unsaved pick.
            _projectEditRateModifierViewModel = _projectEditRateModifierViewModel is ProjectDefaultEditRateModifierViewModel
                ? new ProjectDefaultEditRateModifierViewModel(_projectEditRateAppContext)
                : new ProjectEditRateModifierViewModel(_projectEditRateAppContext);
            _projectEditRateModifierControl.DataContext = _projectEditRateModifierViewModel;
        }

        public FrameworkElement GetNewProjectEditRatePreferencesControl()
        {
            var projectEditRatePreferencesControl = _projectEditRatePreferencesControlFactory.CreateProjectEditRatePreferencesControl();
            // Each call gets a new view model, which reads the stored preference and the high rate
            // in its constructor.
            projectEditRatePreferencesControl.DataContext = new ProjectEditRatePreferencesControllerViewModel(_projectEditRateAppContext);
            return projectEditRatePreferencesControl;
        }

        public bool ShowHighFrameRateMediaAddedWnd(
            ref bool rememberSelection,
            int priorEditingRate,
            int potentialNewEditingRate)
        {
            var content = new IncreaseEditingRateContent(priorEditingRate, potentialNewEditingRate);
            ReusableDialog.ShowModal(content, false);
            var vm = (WPFCommonFiles.ProjectEditRate.IncreaseEditingRateViewModel)content.DataContext;
            // Copied whatever the choice, so a caller can store the flag with either answer.
            rememberSelection = vm.RememberSelection;
            // True only when the user picked IncreaseEditingRate; any other value of the choice
            // counts as keeping the rate.
            return vm.IncreaseRateChoice == WPFCommonFiles.ProjectEditRate.IncreaseEditingRateChoice.IncreaseEditingRate;
        }
    }
}
