using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Extensibility;
using WPFCommonViewModel.Command;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// A timeline button to open the shotlist window when the opened project has a selected shot list.
    /// </summary>
    public class TimelineShotListLauncherButtonModule : ITimelineButtonModule
    {
        private readonly IShotListWindowProvider _shotListWindowProvider;
        private const string _shotlistLaunchedFromTimelineButton = "ShotlistRelaunchedFromTimelineButton";
        IAnalyticsAppContext _revulyticsAppContext;
        private ICommand _Command;

        /// <summary>
        /// Initializes a new instance of the TimelineShotListLauncherButtonModule class
        /// </summary>
        public TimelineShotListLauncherButtonModule(IShotListWindowProvider shotlistWindowProvider,
            IAnalyticsAppContext revulyticsAppContext, string label,
            string glyphName, ControlTemplate glyphControlTemplate)
        {
            _shotListWindowProvider = shotlistWindowProvider;

            Label = label;
            GlyphName = glyphName;
            GlyphControlTemplate = glyphControlTemplate;

            _revulyticsAppContext = revulyticsAppContext;

            // Reading Command here creates it, so the view model always holds the tracked command.
            ViewModel = new TimelineButtonViewModel(Label, GlyphName, Command);
        }

        /// <summary>
        /// the resource name for the glyph to be displayed, or null if no glyph should be displayed
        /// </summary>
        public string GlyphName { get; }

        /// <summary>
        /// a ControlTemplate to be used for visual display
        /// </summary>
        public ControlTemplate GlyphControlTemplate { get; }

        /// <summary>
        /// the button label
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// the button viewmodel
        /// </summary>
        public TimelineButtonViewModel ViewModel { get; }

        /// <summary>
        /// Shows the shot list window
        /// </summary>
        public void LaunchShotListWindow()
        {
            _shotListWindowProvider.Show();
        }

        /// <summary>
        /// The command that launches this feature
        /// </summary>
        public ICommand Command
        {
            get
            {
                // Built once. The RelayCommand is wrapped so that each use also sends the timeline
                // analytics event.
                if (_Command == null) 
                {
                    _Command = new TrackedCommand(_revulyticsAppContext,
                        new RelayCommand(LaunchShotListWindow, () => true), _shotlistLaunchedFromTimelineButton);
                }
                return _Command;
            }
        }

        /// <summary>
        /// Raised by the project monitor whenever the selected-guide state changes.
        /// </summary>
        public void ProjectStateUpdatedHandler(bool projectHasSelectedShotList)
        {
            ViewModel.IsVisible = projectHasSelectedShotList;
        }
    }
}
