/*
 * View model for a progress window: title and body text, a progress value with a maximum, and
 * events for completion and cancellation.
 */
using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    public class ProgressViewModel : ViewModelBase
    {
        private int _progress;
        private ICommand _cancelCommand;

        public string TitleText { get; set; }

        public string BodyText { get; set; }

        public event EventHandler ProgressCompleted;
        public event EventHandler ProgressCanceled;

        /// <summary>
        /// Defaults to 100; Progress values at or above it count as complete.
        /// </summary>
        public int ProgressMaximum { get; set; } = 100;

        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                // The completion check runs after every assignment, so setting 100 twice raises
                // ProgressCompleted twice.
                SetProperty(ref _progress, value, nameof(Progress));

                if (value >= ProgressMaximum)
                {
                    ProgressCompleted?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Cancel()
        {
            ProgressCanceled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Created lazily and cached. The command can run only while Progress is below
        /// ProgressMaximum, so cancelling is disabled once progress is complete.
        /// </summary>
        public ICommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, () => !(Progress >= ProgressMaximum)));
    }
}
