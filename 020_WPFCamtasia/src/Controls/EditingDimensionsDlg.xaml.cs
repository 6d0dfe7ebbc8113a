/*
 * Hosts the project settings dialog. It builds a ProjectSettingsDlgViewModel from the injected
 * services and seeds the keep-aspect-ratio choice. Getters read back the selected dimension
 * category, the aspect-ratio flag and the frame rate. The constructor subscribes to
 * CommandLineArgsReceivedEvent, and any command line that arrives closes the window.
 * OnReusableDialogClosed removes that subscription again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using Prism.Events;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Dialogs;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCamtasia.Controls
{
    public partial class EditingDimensionsDlg : ReusableDialogContent
    {
        readonly IEventAggregator _eventAggregator;

        public EditingDimensionsDlg(IEditingDimensionsDlg pEditingDimensions,
            IUrlLauncherGate urlLauncherGate,
            Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
            IProjectSettingsAutoNormalizationModifierViewModel projectSettingsAutoNormalizationModifierViewModel,
            IProjectRatesProvider projectRatesProvider,
            IEventAggregator eventAggregator, bool maintainAspectRatio, bool isTimelineEmpty)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            ViewModel = new ProjectSettingsDlgViewModel(themeColorPaletteFactory, pEditingDimensions, urlLauncherGate, projectRatesProvider, projectSettingsAutoNormalizationModifierViewModel, isTimelineEmpty);
            // ProjectSettingsVM is an as-cast of ViewModel, so this line depends on the assignment
            // just above it. Without that assignment it would be null.
            this.ProjectSettingsVM.EditingDimensionsVM.KeepAspectRatio = maintainAspectRatio;

            _eventAggregator.GetEvent<CommandLineArgsReceivedEvent>().Subscribe(OnCommandLineArgsReceived);
            InitializeComponent();
        }

        void OnCommandLineArgsReceived(CommandLineArgs commandLineArgs)
        {
            // The arguments are not inspected; any incoming command line closes the dialog.
            Window.Close();
        }

        public override void OnReusableDialogClosed()
        {
            _eventAggregator.GetEvent<CommandLineArgsReceivedEvent>().Unsubscribe(OnCommandLineArgsReceived);
        }

        public ProjectDimensionType GetSelectedCategory()
        {
            // Returns the enum value behind the currently chosen canvas dimension entry.
            return ProjectSettingsVM.EditingDimensionsVM.CanvasDimensionChoice.enumVal;
        }

        public bool GetMaintainAspectRatio()
        {
            return ProjectSettingsVM.EditingDimensionsVM.KeepAspectRatio;
        }

        public int GetFrameRate()
        {
            return ProjectSettingsVM.EditingDimensionsVM.FrameRateChoice.FrameRate;
        }

        public ProjectSettingsDlgViewModel ProjectSettingsVM
        {
            // If ViewModel holds any other type, this returns null and every getter above throws
            // NullReferenceException.
            get => ViewModel as ProjectSettingsDlgViewModel;
        }
    }
}
