/*
 * Declares a factory for detached and fullscreen canvas windows, both returned as IWindow.
 */
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.Interfaces
{
    public interface ICanvasWindowCreator
    {
        IWindow CreateDetachedCanvasWindow();
        IWindow CreateFullscreenCanvasWindow(double left, double top);
    }
}
