/*
 * Opens the Bridge window for a media file, a Rev media item or a screen/camera file pair, and
 * closes or re-shows it in response to Prism events. Each Launch method does the same steps. If a
 * window already exists, it tells the shared view model to wrap up. It then records the initiator,
 * asks the view model to build a project, and creates the window through the factory only when
 * that returns true. The `_bridgeWindow` field is the launcher's only changing state. It is set in
 * LaunchBridgeWindow and cleared when the window closes, which also publishes ShowEditorEvent. The
 * initiator decides whether the window is modal over the main window or shown on its own.
 */
namespace WPFCommonFiles.Bridge
{
    using Prism.Events;
    using System;
    using System.ComponentModel;
    using WPFSharedFiles;
    using WPFSharedFiles.Wrappers;
    using WPFCommonFiles.Events;

    public class BridgeLauncher : IBridgeLauncher
    {
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IBridgeWindowFactory _bridgeWindowFactory;
        private readonly IBridgeInitiator _bridgeInitiator;
        private readonly IBridgeViewModel _bridgeViewModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBridgeAnalyticsEventTracker _bridgeAnalyticsEventTracker;

        /// <summary>
        /// Null while no Bridge window exists. LaunchBridgeWindow sets it and OnBridgeWindowClosed
        /// resets it, so the Launch methods test it to learn whether a previous session is still
        /// open.
        /// </summary>
        private IWindow _bridgeWindow;

        public BridgeLauncher(
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IBridgeWindowFactory bridgeWindowFactory,
            IBridgeInitiator bridgeInitiator,
            IBridgeViewModel bridgeViewModel,
            IEventAggregator eventAggregator,
            IBridgeAnalyticsEventTracker bridgeAnalyticsEventTracker)
        {
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _bridgeWindowFactory = bridgeWindowFactory ?? throw new ArgumentNullException(nameof(bridgeWindowFactory));
            _bridgeInitiator = bridgeInitiator ?? throw new ArgumentNullException(nameof(bridgeInitiator));
            _bridgeViewModel = bridgeViewModel ?? throw new ArgumentNullException(nameof(bridgeViewModel));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _bridgeAnalyticsEventTracker = bridgeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(bridgeAnalyticsEventTracker));

            // Both an explicit close request and the editor closing go to CloseBridge, while
            // ShowBridgeEvent re-shows the current window through ShowBridgeWindow.
            _eventAggregator.GetEvent<BridgeCloseEvent>().Subscribe(CloseBridge);
            _eventAggregator.GetEvent<ShowBridgeEvent>().Subscribe(ShowBridgeWindow);
            _eventAggregator.GetEvent<EditorClosingEvent>().Subscribe(CloseBridge);
        }

        /// <summary>
        /// Because of the null-conditional call, a close request arriving when no window exists is
        /// ignored.
        /// </summary>
        private void CloseBridge()
        {
            // Closes the Bridge window if it happens to be visible.
            _bridgeWindow?.Close();
        }

        #region IBridgeLauncher

        public void Launch(BridgeInitiatorId bridgeInitiatorId, string mediaFilePath)
        {
            // The same view model instance serves every launch, so an open session must be wrapped
            // up before a new project is created in it.
            if (_bridgeWindow != null)
            {
                _bridgeViewModel.WrapUpForNewBridge();
            }

            // Set before project creation because the initiator object is passed to the view
            // model, and LaunchBridgeWindow later reads InitiatorId to choose how the window is
            // shown.
            _bridgeInitiator.InitiatorId = bridgeInitiatorId;

            // A false result ends the launch here: no window is created and no window analytics
            // are sent.
            if (_bridgeViewModel.CreateProjectFromFile(_bridgeInitiator, mediaFilePath) == false)
            {
                return;
            }

            LaunchBridgeWindow();
        }

        public void LaunchForRevMedia(ObjectId mediaId)
        {
            // Tracked first, so the event is recorded even when project creation then fails.
            _bridgeAnalyticsEventTracker.ModifyRevMedia();

            if (_bridgeWindow != null)
            {
                _bridgeViewModel.WrapUpForNewBridge();
            }

            // Always Timeline for Rev media, which makes LaunchBridgeWindow show the window
            // modally, owned by the main window.
            _bridgeInitiator.InitiatorId = BridgeInitiatorId.Timeline;

            if (_bridgeViewModel.CreateProjectFromRevMedia(_bridgeInitiator, mediaId) == false)
            {
                return;
            }

            LaunchBridgeWindow();
        }

        public void LaunchForMultiFiles(BridgeInitiatorId bridgeInitiatorId, string screenFile, string cameraFile)
        {
            if (_bridgeWindow != null)
            {
                _bridgeViewModel.WrapUpForNewBridge();
            }

            _bridgeInitiator.InitiatorId = bridgeInitiatorId;

            // Same flow as Launch, except the project is built from a screen file and a camera
            // file together.
            if (_bridgeViewModel.CreateProjectFromMultiFiles(_bridgeInitiator, screenFile, cameraFile) == false)
            {
                return;
            }

            LaunchBridgeWindow();
        }

        #endregion

        /// <summary>
        /// Lets the view model react before the window goes away; the cancel arguments are left
        /// untouched, so this handler never stops the close.
        /// </summary>
        private void OnBridgeWindowClosing(object sender, CancelEventArgs e)
        {
            _bridgeViewModel.OnBridgeClosing();
        }

        /// <summary>
        /// After asking for the editor to be shown, both handlers are detached and the field is
        /// cleared, so this window's events stop reaching the launcher and the next launch starts
        /// without an existing window.
        /// </summary>
        private void OnBridgeWindowClosed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<ShowEditorEvent>().Publish(true);
            _bridgeWindow.Closing -= OnBridgeWindowClosing;
            _bridgeWindow.Closed -= OnBridgeWindowClosed;
            _bridgeWindow = null;
        }

        private void LaunchBridgeWindow()
        {
            _bridgeWindow = _bridgeWindowFactory.CreateWindow(_bridgeViewModel);
            // Published before the handlers are attached and before the window is shown, so
            // subscribers receive the window while it is not yet displayed.
            _eventAggregator.GetEvent<BridgeWindowCreatedEvent>().Publish(_bridgeWindow);

            _bridgeWindow.Closing += OnBridgeWindowClosing;
            _bridgeWindow.Closed += OnBridgeWindowClosed;

            _bridgeAnalyticsEventTracker.WindowDisplayed();

            if (_bridgeInitiator.InitiatorId == BridgeInitiatorId.Zoom)
            {
                // Runs only after project creation succeeded, so a failed import from this
                // initiator is not counted as completed.
                _bridgeAnalyticsEventTracker.CompletedZoomImportToRev();
            }

            // Example: with CommandLine, Timeline or Zoom, the window is owned by the main window
            // and shown with ShowDialog; any other initiator goes through ShowBridgeWindow and is
            // then activated.
            if (_bridgeInitiator.InitiatorId == BridgeInitiatorId.CommandLine ||
                _bridgeInitiator.InitiatorId == BridgeInitiatorId.Timeline ||
                _bridgeInitiator.InitiatorId == BridgeInitiatorId.Zoom)
            {
                _bridgeWindow.Owner = _applicationMainWindowWrapper.Window;
                _bridgeWindow.ShowDialog();
            }
            else
            {
                ShowBridgeWindow();
                _bridgeWindow.Activate();
            }
        }

        /// <summary>
        /// Also the ShowBridgeEvent handler, so it can run with whatever initiator the last launch
        /// set. Example: Timeline leaves the main window alone, while Zoom hides and minimizes it
        /// before showing the Bridge.
        /// </summary>
        private void ShowBridgeWindow()
        {
            // HACK: If the Bridge is launched from the Project window, the Bridge will place behind the
            // Project window.  This is a WPF bug where
            // 1.  The Bridge is a child window of the Project window
            // 2.  The Bridge is launched from the project window
            // 3.  The Bridge is minimized
            // 4.  The Bridge is restored
            // This simple order of operations causes the Bridge to restore behind the Project window.
            // There are other utlitarian sequences that also exhibit the problem
            // The overall effect is that the user has to hunt for the window
            if (_bridgeInitiator.InitiatorId is not BridgeInitiatorId.CommandLine
                && _bridgeInitiator.InitiatorId != BridgeInitiatorId.Timeline)
            {
                _applicationMainWindowWrapper.Hide();
                _applicationMainWindowWrapper.Minimize();
            }

            _bridgeWindow.Show();
        }
    }
}
