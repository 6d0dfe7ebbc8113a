using System;
using WPFCamtasia.Interfaces;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Creates the canvas windows; they show the main window's view model. The full-screen window
    /// opens where it is placed, on the screen of the detached window it replaces.
    /// </summary>
    public class CanvasWindowCreator : ICanvasWindowCreator
    {
        private readonly Lazy<IMainWindowViewModel> _mainWindowViewModel;

        public CanvasWindowCreator(Lazy<IMainWindowViewModel> mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel ?? throw new ArgumentNullException(nameof(mainWindowViewModel));
        }

        public IWindow CreateDetachedCanvasWindow()
        {
            return new DetachedCanvasWindow(_mainWindowViewModel.Value);
        }

        public IWindow CreateFullscreenCanvasWindow(double left, double top)
        {
            return new FullscreenCanvasWindow(_mainWindowViewModel.Value) { Left = left, Top = top };
        }
    }
}
