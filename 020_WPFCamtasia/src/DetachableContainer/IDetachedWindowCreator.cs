/*
 * Declares a factory contract that puts detached content into an IWindow at a given screen point.
 */
using System.Windows;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.DetachableContainer;

public interface IDetachedWindowCreator
{
    IWindow CreateDetachedWindow(FrameworkElement content, DetachedWindowProperties detachedWindowProperties, Point initialScreenPosition);
}
