/*
 * Brings the editor's main window to the front, either when the editor interop raises its event or
 * when a BringMainWindowToFrontEvent is published. Code that hides the window for recording can
 * store the prior state in PreRecordingWindowState; bringing the window to front restores that
 * state once and then clears it. The same call asks the canvas mediator to restore a detached
 * canvas and un-minimizes each minimized detached container window.
 */
using System;
using System.ComponentModel;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using Prism.Events;
using WPFCamtasia.Canvas;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.Events;
using WPFSharedFiles;
using WindowState = System.Windows.WindowState;

namespace WPFCamtasia.AppMainWindow
{
    public class MainWindowStateManager : IMainWindowStateManager
    {
        readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        readonly ICanvasMediator _canvasMediator;
        readonly IDetachableContainersProvider _detachableContainersProvider;
        readonly IEditorInterop _editorInterop;

        /// <summary>
        /// Null means no saved state; BringWindowToFront uses it once and then clears it.
        /// </summary>
        public WindowState? PreRecordingWindowState { get; set; }

        /// <summary>
        /// Every argument must be non-null, or ArgumentNullException is thrown.
        /// </summary>
        public MainWindowStateManager( IApplicationMainWindowWrapper applicationMainWindowWrapper, ICanvasMediator canvasMediator, IDetachableContainersProvider detachableContainersProvider, IEditorInterop editorInterop, IEventAggregator eventAggregator )
        {
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _canvasMediator = canvasMediator ?? throw new ArgumentNullException(nameof(canvasMediator));
            _detachableContainersProvider = detachableContainersProvider ?? throw new ArgumentNullException(nameof(detachableContainersProvider));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            _editorInterop.BringWindowToFront += ( _, _ ) => BringWindowToFront();
            eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Subscribe( BringWindowToFront );
        }

        public void BringWindowToFront()
        {
            System.Windows.Window appWindow = _applicationMainWindowWrapper.Window;
            // While no main window exists, nothing happens and any saved state is kept.
            if ( appWindow == null )
            {
                return;
            }

            //If the Editor window was being recorded, restore it to its pre-record window state and remove the state from the IMainWindowStateManager.
            if (PreRecordingWindowState != null && PreRecordingWindowState != WindowState.Minimized)
            {
                // A saved Minimized state is not restored, so the window still becomes visible.
                // For example, a saved Maximized state is restored as Maximized, while a saved
                // Minimized state falls through to the branch below.
                appWindow.WindowState = (WindowState) PreRecordingWindowState;
            }
            else
            {
                // Without a usable saved state, only a minimized window is changed, to Normal; a
                // maximized window stays maximized.
                if (appWindow.WindowState == WindowState.Minimized)
                {
                    appWindow.WindowState = WindowState.Normal;
                }
            }
            PreRecordingWindowState = null; 
            
            // Taskbar visibility is set back on before the window is activated.
            appWindow.ShowInTaskbar = true;
            appWindow.Activate();

            _canvasMediator.RequestRestoreDetachedCanvas();

            // Only minimized detached windows are set to Normal and activated; all others are left
            // as they are.
            foreach (var detachableContainer in _detachableContainersProvider.DetachableContainers.Values )
            {
                if ( detachableContainer.DetachedWindowState == WindowState.Minimized )
                {
                    detachableContainer.DetachedWindowState = WindowState.Normal;
                    detachableContainer.ActivateDetachedWindow();
                }
            }
        }
    }
}
