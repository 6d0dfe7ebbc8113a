/*
 * Hosts the editor's main window. The constructor takes its panels, view model, message hook and
 * services, wires window and service events, and registers the taskbar jump list before
 * InitializeComponent builds the XAML. Undo, deactivation, closing, window placement and canvas
 * sizing all call into the view model. Visibility changes are mirrored onto detached canvas and
 * container windows, and project loads hide the window and then restore it maximized. A
 * ShowEditorEvent subscription shows or hides the editor until an accepted close unsubscribes it,
 * and the Win32 message hook is attached once the window handle exists.
 */
using System;
using System.Windows;
using WPFCamtasia.EditorWindow;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCamtasia.DetachableContainer;
using WPFCamtasia.UI;
using WPFCamtasia.ViewModel;
using WPFCamtasia.ToolPanel;
using Prism.Commands;
using WPFCamtasia.Canvas;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.OnboardingToolTips;
using WPFCommonFiles.ShareUI;
using WPFCommonFiles.WindowPlacement;
using WPFCamtasia.MessageHook;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using InteropDependencies.ApplicationInfo;
using WPFCamtasia.Project;
using Prism.Events;
using WPFCommonFiles.Events;
using System.Windows.Controls.Primitives;
using WPFSharedFiles.AttachedBehaviors;
using WPFSharedFiles.Wrappers;
using NeverTranslateNS;
using PropertiesPanelUI = WPFPropertiesPanel.PropertiesPanelUI;

namespace WPFCamtasia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IWindow, IMainWindow
    {
        /// <summary>
        /// Receives each Win32 message sent to this window once OnSourceInitialized adds its
        /// HookProc to the window's HwndSource.
        /// </summary>
        private IMessageHook _mainWindowMessageHook;
        private ToolPanelContainer _ToolContainerUI;
        /// <summary>
        /// Supplies the executable paths that CreateJumpLists puts into the taskbar jump list.
        /// </summary>
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IProjectLoadService _projectLoadService;
        private readonly IEventAggregator _eventAggregator;

        
        /// <summary>
        /// Always 300; the property has no setter.
        /// </summary>
        public double CanvasMinHeight
        {
            get { return 300; }
        }

        public MainWindow(PropertiesPanelUI.PropertiesPanel propertiesUI, ToolPanelContainer toolPanelContainer, IMainWindowViewModel mainWindowViewModel, IMessageHook messageHook, IProgramInfoGate programInfoGate, IProjectLoadService projectLoader, IEventAggregator eventAggregator)
        {
            PropertiesUI = propertiesUI;
            ToolContainerUI = toolPanelContainer;
            _mainWindowMessageHook = messageHook;
            _programInfoGate = programInfoGate;
            // The project loader and event aggregator are null-checked because both are subscribed
            // to below, so a null fails here with the parameter name rather than at the
            // subscription.
            _projectLoadService = projectLoader ?? throw new ArgumentNullException("projectLoader");
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException("eventAggregator");

            // Setting ViewModel assigns DataContext, so it must come before the next line, which
            // reads ViewModel.ToolManager.
            ViewModel = mainWindowViewModel;
            ToolContainerUI.DataContext = ViewModel.ToolManager;

            // Handlers are attached and the jump list is created before InitializeComponent;
            // CreateJumpLists reads _programInfoGate, which is assigned above.
            Closing += OnClosing;
            Deactivated += OnDeactivated;
            IsVisibleChanged += OnIsVisibleChanged;
            PreviewKeyDown += OnMainWindowPreviewKeyDown;

            CreateJumpLists();
            
            InitializeComponent();

            // int.MaxValue milliseconds is about 24.8 days, so a tooltip using this window's show
            // duration does not time out in practice.
            ToolTipService.SetShowDuration(this, int.MaxValue);
                        
            // A project load hides and minimizes the window, and completion makes it visible
            // again.
            _projectLoadService.ProjectLoadStarted += ViewModelOnLoadProjectDialogShowing;
            _projectLoadService.ProjectLoadComplete += ViewModelOnLoadProjectDialogClosed;

            // Stays subscribed until OnClosing accepts the close and unsubscribes it.
            _eventAggregator.GetEvent<ShowEditorEvent>().Subscribe(ToggleEditor);
        }

        /// <summary>
        /// The record button opens the recorder fly-out, whose buttons launch the recorder and its
        /// companion tools.
        /// </summary>
        private void OnRecordButtonClick(object sender, RoutedEventArgs e)
        {
            ViewModel.RecorderFlyOut.IsEditorRecorderFlyoutExpanded = true;
        }

        void OnMainWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled, and the event is not marked handled, so the key still routes
            // to the focused element after the active popup closes.
            if (e.Key == Key.Escape)
            {
                EscapeClosesPopupBehavior.CloseActivePopup();
            }
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue carries the new IsVisible. Showing re-shows the detached and fullscreen
            // canvas windows, where they exist, and every detached container window; hiding hides
            // them all, so they follow the main window.
            if ((bool)e.NewValue)
            {
                CanvasViewModel.DetachedCanvasWindow?.Show();
                CanvasViewModel.FullscreenCanvasWindow?.Show();

                foreach (var detachableContainer in ViewModel.DetachableContainers.Values)
                {
                    detachableContainer.ShowDetachedWindow();
                }
            }
            else
            {
                CanvasViewModel.DetachedCanvasWindow?.Hide();
                CanvasViewModel.FullscreenCanvasWindow?.Hide();

                foreach (var detachableContainer in ViewModel.DetachableContainers.Values)
                {
                    detachableContainer.HideDetachedWindow();
                }
            }
        }

        private void ViewModelOnLoadProjectDialogShowing(object sender, EventArgs eventArgs)
        {
            Visibility = Visibility.Hidden;
            WindowState = WindowState.Minimized;
        }

        private void ViewModelOnLoadProjectDialogClosed(object sender, EventArgs eventArgs)
        {
            // The window is always restored maximized after a load, whatever state it had before;
            // Activate brings it to the foreground.
            Visibility = Visibility.Visible;
            Activate();
            WindowState = WindowState.Maximized;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HWND exists only from SourceInitialized on, so this is the earliest point to
            // fetch its HwndSource and add the hook. Restoring placement here applies the saved
            // size and position before the window is first shown.
            var src = (HwndSource)PresentationSource.FromVisual(this);
            src.AddHook(_mainWindowMessageHook.HookProc);

            ViewModel.WindowPlacementRestorer.RestoreWindowPlacement(this, RestorableWindowType.MainWindow);
        }

        private void OnApplicationUndo(object sender, ExecutedRoutedEventArgs e)
        {
            // Focus moves to the window before the timeline undo executes, so any element that
            // holds keyboard focus loses it first.
            ForceLostFocusBehavior.SetFocusToWindow(this);
            ViewModel.TimelineCommandProvider.UndoCommand.Execute(e.Parameter);
        }

        private void CreateJumpLists()
        {
            var jumpList = new System.Windows.Shell.JumpList();
            

            // Each task launches its executable directly and also uses it as its icon source.
            string recorderPath = _programInfoGate.GetRecorderPath();

            // The recorder task passes --minimizeeditor to the recorder, and its description fills
            // the resource's format placeholder with a fixed recorder name.
            jumpList.JumpItems.Add(new System.Windows.Shell.JumpTask()
            {
                ApplicationPath = recorderPath,
                IconResourcePath = recorderPath,
                Arguments = "--minimizeeditor".NeverTranslate(),
                Title = WPFElementsRes.Properties.Resources.IDS_Jumplist_RecordScreen_Title,
                Description = string.Format(WPFElementsRes.Properties.Resources.IDS_Jumplist_RecordScreen_Description, "Camtasia Editor Recorder")
            });

            // Double-quote characters are removed, so a quoted path becomes a plain
            // ApplicationPath. When the result is empty, the second task is skipped and the list
            // holds only the recorder task.
            string powerPointPath = _programInfoGate.GetPowerPointPath().Replace("\"".NeverTranslate(), string.Empty);

            if (!string.IsNullOrEmpty(powerPointPath))
            {
                jumpList.JumpItems.Add(new System.Windows.Shell.JumpTask()
                {
                    ApplicationPath = powerPointPath,
                    IconResourcePath = powerPointPath,
                    Title = WPFElementsRes.Properties.Resources.IDS_Jumplist_RecordPowerPoint_Title,
                    Description = WPFElementsRes.Properties.Resources.IDS_Jumplist_RecordPowerPoint_Description
                });
            }

            // Apply commits the list to the application's taskbar entry; none of the tasks show
            // until it is called.
            jumpList.Apply();
        }

        public ToolPanelContainer ToolContainerUI
        {
            get
            {
                return _ToolContainerUI;
            }
            set
            {
                // Assigning the same instance returns early. A different instance just replaces
                // the field, with no change notification.
                if (ReferenceEquals(_ToolContainerUI, value))
                {
                    return;
                }
                _ToolContainerUI = value;
            }
        }

        private PropertiesPanelUI.PropertiesPanel _PropertiesUI;
        public PropertiesPanelUI.PropertiesPanel PropertiesUI
        {
            get
            {
                return _PropertiesUI;
            }
            set
            {
                // As with ToolContainerUI, a same-instance assignment is ignored and no change is
                // raised.
                if (ReferenceEquals(_PropertiesUI, value))
                {
                    return;
                }
                _PropertiesUI = value;
            }
        }

        public IMainWindowViewModel ViewModel
        {
            // The getter casts DataContext with as. It returns null if DataContext is cleared or
            // holds another type, and the calls in this class would then throw.
            get { return DataContext as IMainWindowViewModel; }
            set
            {
                DataContext = value;
            }
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            // Open popups are given the chance to close before the view model is told that the
            // window lost activation.
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
            ViewModel.WindowDeactivated();
        }


        public void SetEditorWnd()
        {
            // Handle is IntPtr.Zero until the window's HWND is created, so this must run after
            // SourceInitialized for the view model to get a real handle.
            var wih = new WindowInteropHelper(this);
            ViewModel.SetEditorWnd(wih.Handle);
        }

        public void AdjustWindowPropertiesOnFirstShow()
        {
            // Both steps read ActualWidth and ActualHeight, which are 0 before the first layout
            // pass, so this is meant to run once the window has been shown.
            SetMinWidth();
            ResizeCanvasAterStartupTasks();
        }

        private void ResizeCanvasAterStartupTasks()
        {
            //this is needed to make sure the Canvas gets redrawn after startup so that scenic loads properly            
            var actualWidth = CanvasBorder.ActualWidth;
            var actualHeight = CanvasBorder.ActualHeight;
            // Sizes round up to whole pixels: 799.2 by 450.6 becomes 800 by 451. checked throws
            // OverflowException instead of wrapping when a size exceeds the int range. The same
            // size goes to both the canvas object and the host size.
            int width = checked((int)(Math.Ceiling(actualWidth)));
            int height = checked((int)(Math.Ceiling(actualHeight)));
            ViewModel.CanvasVM.ResizeCanvasObject(width, height);
            ViewModel.CanvasVM.SetMainWindowCanvasHostSize(width, height);
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Placement is saved before the view model is asked, so it is stored even when the
            // close is then cancelled.
            ViewModel.WindowPlacementRestorer.SaveWindowPlacement(this, RestorableWindowType.MainWindow);

            // A false result cancels the close and leaves the subscriptions and settings as they
            // are. Only an accepted close reaches the teardown below, which unsubscribes,
            // announces EditorClosingEvent, cleans up, and then persists the profile and config in
            // that order.
            if (!ViewModel.OnClosing())
            {
                e.Cancel = true;
                return;
            }

            _eventAggregator.GetEvent<ShowEditorEvent>().Unsubscribe(ToggleEditor);
            _eventAggregator.GetEvent<EditorClosingEvent>().Publish();
            ViewModel.CleanUp();
            ViewModel.CacheUserProfile();
            ViewModel.SaveConfig();
        }

        private double GetTitleBarControlWidth()
        {
            // The main menu width is counted twice. A 40-wide menu, a 200-wide title and a 60-wide
            // recovery title give 340.
            return MainMenuElement.ActualWidth * 2 + WindowTitle.ActualWidth + RecoveryTitle.ActualWidth;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // The project title gets whatever width is left, clamped at 0, and is trimmed with an
            // ellipsis. The base method is called first.
            base.OnRenderSizeChanged(sizeInfo);
            // A 1000-wide window with 340 of controls leaves 660 for the project title. A 300-wide
            // one gives -40, so MaxWidth becomes 0.
            var availableSizeRemaining = ActualWidth - GetTitleBarControlWidth();
            ProjectTitle.MaxWidth = availableSizeRemaining >= 0 ? availableSizeRemaining : 0;
        }

        private void SetMinWidth()
        {
            var controlWidth = GetTitleBarControlWidth();
            // MinWidth can only grow here. With MinWidth 200 and controls of 340 it becomes 340,
            // while an existing 500 stays.
            MinWidth =  MinWidth > controlWidth ? MinWidth : controlWidth;
        }

        public IntPtr GetHwnd()
        {
            // Returns IntPtr.Zero if called before the HWND is created.
            var wih = new WindowInteropHelper(this);
            return wih.Handle;
        }

        private void ToggleEditor(bool show)
        {
            // Showing also publishes BringMainWindowToFrontEvent so that a listener can raise the
            // window; hiding publishes nothing.
            if(show)
            {
                mainWindow.Show();
                _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
                return;
            }

            mainWindow.Hide();
        }
    }
}
