/*
 * Backs the dialog that lists files in use. It keeps every second entry of the incoming list and
 * records the chosen handling option. DialogResult becomes true on OK, or false on cancel once the
 * bootstrapper accepts the cancellation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class FilesInUseViewModel : ViewModelBase
    {
        protected ICamtasiaBootstrapperApplication _bootstrapper;

        public ObservableCollection<string> FilesInUse { get; } = new ObservableCollection<string>();

        public FilesInUseViewModel(ICamtasiaBootstrapperApplication bootstrapper, IList<string> files)
        {
            this._bootstrapper = bootstrapper;
            // Starts at index 1 and steps by 2, so only odd positions are kept. For example,
            // entries [a,b,c,d,e] yield b and d. An empty list or a list with one entry adds
            // nothing.
            for (var i = 1; i < files.Count; i += 2)
            {
                       this.FilesInUse.Add(files[i]);
            }
        }

        /// <summary>
        /// Null means no decision has been made yet.
        /// </summary>
        private bool? _dialogResult = null;
        public bool? DialogResult
        {
            get => this._dialogResult;
            set => SetProperty(ref this._dialogResult, value);
        }

        private FilesInUseOption _filesInUseOption;
        
        public FilesInUseOption FilesInUseOption
        {
            get => this._filesInUseOption;
            set => SetProperty(ref this._filesInUseOption, value);
        }

        private ICommand _okCommand;

        private void OK()
        {
            this.DialogResult = true;
        }

        public ICommand OKCommand => this._okCommand ?? (this._okCommand = new RelayCommand(() => this.OK(), () => true));

        private ICommand _cancelCommand;

        private void Cancel()
        {
            // If the bootstrapper refuses the cancel, DialogResult is left unchanged.
            if (this._bootstrapper.Cancel())
            {
                this.DialogResult = false;
            }
        }

        public ICommand CancelCommand => this._cancelCommand ?? (this._cancelCommand = new RelayCommand(() => this.Cancel(), () => true));
    }
}
