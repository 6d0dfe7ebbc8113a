/*
 * Backs the files-in-use dialog: it lists names taken from the bootstrapper's file list and
 * records the chosen FilesInUseOption. Its OK and Cancel commands close the dialog by setting
 * DialogResult.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CSBA.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CSBA.ViewModel
{
    public class FilesInUseViewModel : ViewModelBase
    {
        private bool? _dialogResult;
        protected ICamtasiaBootstrapperApplication _bootstrapper;
        
        public FilesInUseViewModel(ICamtasiaBootstrapperApplication bootstrapper, IList<string> files)
        {
            _bootstrapper = bootstrapper;
            FilesInUse = new ObservableCollection<string>();

            // Reads the list as pairs and keeps the second item of each. With five entries only
            // indices 1 and 3 are kept, and a list of zero or one entries gives an empty
            // collection.
            for (int i = 1; i < files.Count; i += 2)
            {
                FilesInUse.Add(files[i]);
            }
        }

        public ObservableCollection<string> FilesInUse { get; set; }

        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value);
        }

        private FilesInUseOption _filesInUseOption;

        public FilesInUseOption FilesInUseOption
        {
            get => _filesInUseOption;
            set => SetProperty(ref _filesInUseOption, value);
        }

        private void OK()
        {
            DialogResult = true;
        }

        public ICommand OKCommand => _okCommand ?? (_okCommand = new RelayCommand(OK, () => true));

        private void Cancel()
        {
            // The dialog closes with false only if the bootstrapper accepts the cancel; if Cancel
            // returns false, the dialog stays open.
            if (_bootstrapper.Cancel())
            {
                DialogResult = false;
            }
        }

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, () => true));

        private ICommand _okCommand;
        private ICommand _cancelCommand;
    }
}
