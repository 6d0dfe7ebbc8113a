using System;
using WPFCommonViewModel.ViewModel;
using Zoom.DataTypes;

namespace Zoom.ViewModel
{
    /// <summary>
    /// View model for an individual download
    /// </summary>
    public class DownloadViewModel : ViewModelBase
    {
        private readonly DownloadInformationSet _downloadingInformationSet;
        private string _displayText;
        private string _fileNumberText;
        private double _progress;

        /// <summary>
        /// Initializes the download view model with the information about the download
        /// </summary>
        public DownloadViewModel(DownloadInformationSet downloadingInformationSet)
        {
            // A null set is rejected here, so GetDownloadInformationSet never returns null.
            _downloadingInformationSet = downloadingInformationSet ??
                                         throw new ArgumentNullException(nameof(downloadingInformationSet));
        }

        /// <summary>
        /// Method to retrieve the download information set
        /// </summary>
        public DownloadInformationSet GetDownloadInformationSet()
        {
            // Returns the same instance given to the constructor, so callers share it with this
            // view model.
            return _downloadingInformationSet;
        }

        /// <summary>
        /// Display text for the download (generated from recording info)
        /// </summary>
        public string DisplayText
        {
            get => _displayText;
            // SetProperty raises change notification, so bindings to the label refresh when it is
            // reassigned.
            set => SetProperty(ref _displayText, value);
        }

        /// <summary>
        /// Text to show the file count information next to the download 
        /// </summary>
        public string FileNumberText
        {
            get => _fileNumberText;
            set => SetProperty(ref _fileNumberText, value);
        }

        /// <summary>
        /// Download progress (between 0 and 100)
        /// </summary>
        public double Progress
        {
            // Nothing here clamps the value; callers are expected to keep it within 0 to 100.
            get => _progress;
            set => SetProperty(ref _progress, value);
        }
    }
}
