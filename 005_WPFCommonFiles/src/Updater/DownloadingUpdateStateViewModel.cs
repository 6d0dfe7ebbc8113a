/*
 * Exposes the download progress of one downloading state to the view.
 */
using System.ComponentModel;
using WPFCommonFiles.Updater.States;

namespace WPFCommonFiles.Updater
{
    public class DownloadingUpdateStateViewModel : UpdaterStateViewModelBase
    {
        private readonly DownloadingUpdaterState _downloadingState;

        public DownloadingUpdateStateViewModel(DownloadingUpdaterState downloadingState)
        {
            _downloadingState = downloadingState ?? throw new ArgumentNullException(nameof(downloadingState));
            _downloadingState.PropertyChanged += OnPropertyChanged;
        }
        
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Progress changes are forwarded, re-raised under this view model's own property
            // name. Other property changes on the state are ignored.
            if (e.PropertyName == nameof(DownloadingUpdaterState.Progress))
            {
                RaisePropertyChanged(nameof(Progress));
            }
        }

        public int Progress
        {
            // The value is read live from the state each time, not cached.
            get { return _downloadingState.Progress; }
        }
    }
}
