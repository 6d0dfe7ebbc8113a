/*
 * A view model whose content can be attached in its host or detached. It exposes a command to
 * switch between the two, the detached window's WindowState, and calls to activate, show or hide
 * that window.
 */
using System.Windows;
using System.Windows.Input;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.DetachableContainer
{
    public interface IDetachableContainerViewModel
    {
        public bool IsAttached { get; }
        public ICommand AttachOrDetachCommand { get; }
        public WindowState DetachedWindowState { get; set; }
        public void ActivateDetachedWindow();
        public void ShowDetachedWindow();
        public void HideDetachedWindow();
    }
}
