using System.Windows.Controls;
using System.Windows.Input;
using WPFCamtasia.Extensibility.Contexts;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Extensibility;
using WPFCommonViewModel.Command;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// Welcome window button that opens the guide and hides the welcome window while the guide is
    /// open.
    /// </summary>
    public class WelcomeWindowShotListLauncherButtonModule : IWelcomeWindowActionButtonModule
    {
		private readonly IWelcomeWindowAppContext _welcomeWindowAppContext;
		private readonly IShotListWindowProvider _shotListWindowProvider;

        private const string _shotlistLaunchedFromWelcomeWindow = "ShotlistCreatedFromWelcomeWindow";
        private ICommand _Command;
        private bool _welcomeWindowHiddenForShotList;
        private readonly IAnalyticsAppContext _revulyticsAppContext;

        /// <summary>
        /// Initializes a new instance of the WelcomeWindowShotListLauncherButtonModule class
        /// </summary>
        public WelcomeWindowShotListLauncherButtonModule(IShotListWindowProvider shotlistWindowProvider, IWelcomeWindowAppContext welcomeWindowAppContext, 
            IAnalyticsAppContext revulyticsAppContext, int tabIndex, string label, string glyphName, ControlTemplate glyphControlTemplate, string automationId = "", bool isPrimaryElement =false)
        {
            _shotListWindowProvider = shotlistWindowProvider;
            // The provider raises Closed every time a window closes, whichever entry point opened
            // it. So the welcome window is shown again only if this button hid it.
            _shotListWindowProvider.Closed += OnShotListWindowClosed;

            _revulyticsAppContext = revulyticsAppContext;
			_welcomeWindowAppContext = welcomeWindowAppContext;
            TabIndex = tabIndex;
            Label = label; 
            GlyphName = glyphName;
            GlyphControlTemplate = glyphControlTemplate;
            AutomationId = automationId;
            IsPrimaryElement = isPrimaryElement;
        }

        /// <summary>
        /// the tab index indicating the ordering of this button when more than one is added to a tab
        /// </summary>
        public int TabIndex { get; }

        /// <summary>
        /// the resource name for the glyph to be displayed, or null if no glyph should be displayed
        /// </summary>
        public string GlyphName { get; }

        /// <summary>
        /// a ControlTemplate to be used for visual display
        /// </summary>
        public ControlTemplate GlyphControlTemplate { get; }

        public string AutomationId { get; }

        /// <summary>
        /// the button label
        /// </summary>
        public string Label { get; }

        public bool IsPrimaryElement { get; }

        /// <summary>
        /// Shows the shot list window and hides the welcome window
        /// </summary>
        public void LaunchShotListWindow()
        {
            // The guide window is shown before the welcome window is hidden, so the app always has
            // a visible window.
            _shotListWindowProvider.Show();
            _welcomeWindowAppContext.HideWelcomeWindow();
            _welcomeWindowHiddenForShotList = true;
        }

        //Welcome Window is shown again when the shot list window closes
        private void OnShotListWindowClosed(object sender, System.EventArgs e)
        {
            if (!_welcomeWindowHiddenForShotList)
                return;
            _welcomeWindowHiddenForShotList = false;
            _welcomeWindowAppContext.ShowWelcomeWindow();
        }

        public ICommand Command
        {
            get
            {
                // Created once. Each use also sends the welcome window analytics event.
                return _Command ?? (_Command = new TrackedCommand(_revulyticsAppContext,
                    new RelayCommand(LaunchShotListWindow, () => true), _shotlistLaunchedFromWelcomeWindow));
            }
        }
    }
}
