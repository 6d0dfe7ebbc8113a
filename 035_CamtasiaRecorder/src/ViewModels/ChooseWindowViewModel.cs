/*
 * Backs a Prism dialog in which the user picks one window from a list that is enumerated once,
 * when the view model is constructed. The OK command stays disabled until a window is selected. OK
 * closes the dialog with an OK result whose parameters carry the selection under the
 * NeverTranslate-wrapped "SelectedWindow" key, while Cancel closes it with no parameters.
 */
using System;
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using NeverTranslateNS;
using CamtasiaRecorder.Properties;

namespace CamtasiaRecorder.ViewModels
{
    public class ChooseWindowViewModel : BindableBase, IDialogAware
    {
        private WindowInformation _selectedWindow;

        public string Title => Resources.IDS_Choose_Window;
        public event Action<IDialogResult> RequestClose;
        public ObservableCollection<WindowInformation> RecordableWindows { get; }
        public WindowInformation SelectedWindow
        {
            get => _selectedWindow;
            // CanExecuteChanged is raised only when SetProperty reports a real change, so OK's
            // predicate is checked again: it becomes enabled on the first selection and disabled
            // if the selection goes back to null.
            set { if (SetProperty(ref _selectedWindow, value)) OKCommand.RaiseCanExecuteChanged(); }
        }
        public DelegateCommand OKCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public ChooseWindowViewModel(IWindowEnumerator windowEnumerator)
        {
            OKCommand = new DelegateCommand(OnOK, () => SelectedWindow != null);
            CancelCommand = new DelegateCommand(OnCancel);
            // The list is a snapshot, so windows opened or closed later do not show up or vanish
            // while the dialog is open.
            var windowInfoWindows = windowEnumerator.EnumerateWindows();
            RecordableWindows = new ObservableCollection<WindowInformation>(windowInfoWindows);
        }

        public bool CanCloseDialog()
        {
            // Closing is never vetoed.
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
        }
        
        private void OnOK()
        {
            // Return a dialog parameter containing the selected window
            var parameters = new DialogParameters
            {
                {
                    NeverTranslateClass.NeverTranslate("SelectedWindow"),
                    SelectedWindow
                }
            };
            // If nothing has subscribed to RequestClose, the null-conditional call does nothing
            // and the dialog stays open.
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }

        private void OnCancel()
        {
            // This result carries no parameters, so callers must check the ButtonResult before
            // they read a selected window.
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }
    }
}
