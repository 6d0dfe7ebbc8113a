/*
 * A window that can be shown modal or modeless, parented by a native handle, bound to a view
 * model, and reporting how it ended through ModalResult.
 */
using System;
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.Interfaces
{
    public interface IWindow
    {
        event EventHandler Closed;

        IntPtr ParentHwnd { get; set; }

        ViewModelBase ViewModel { get; set; }

        Outcome ModalResult { get; set; }

        bool ShowModal();

        void ShowModeless();

        void Shutdown();

        void InvokeOnMainThread(Action action);
    }
}
