using System;
using WPFCommonViewModel.ViewModel;
using Zoom.DataTypes;
using Zoom.Helpers;

namespace Zoom.ViewModel
{
    /// <summary>
    /// View model for an individual file recording (MP4, M4A, etc.)
    /// </summary>
    public class RecordingFileViewModel : ViewModelBase
    {
        private string _fileId;
        private long _fileSize;
        private FileType _fileType;
        private string _fileExtension;
        private RecordingType _recordingType;
        private DateTime _recordingStart;
        private string _downloadURL;
        private DownloadStatus _downloadStatus;

        /// <summary>
        /// Initializes the individual recording file view model with the recording information
        /// </summary>
        public RecordingFileViewModel(string fileId, long fileSize, FileType fileType, string fileExtension, RecordingType recordingType, DateTime recordingStart, string downloadURL)
        {
            // Values go through the property setters, so the backing fields are set via
            // SetProperty.
            FileId = fileId;
            FileSize = fileSize;
            FileType = fileType;
            FileExtension = fileExtension;
            RecordingStart = recordingStart;
            RecordingType = recordingType;
            DownloadURL = downloadURL;
            // Every new file starts as ReadyToDownload whatever its real state; later events move
            // it on.
            DownloadStatus = DownloadStatus.ReadyToDownload;
        }

        /// <summary>
        /// Unique file id for the recording
        /// </summary>
        public string FileId { get => _fileId; set => SetProperty(ref _fileId, value); }

        /// <summary>
        /// File size in bytes of the recording
        /// </summary>
        public long FileSize { get => _fileSize; set => SetProperty(ref _fileSize, value); }

        /// <summary>
        /// FileType of the recording (Video, Transcript, Audio, etc.)
        /// </summary>
        public FileType FileType { get => _fileType; set => SetProperty(ref _fileType, value); }

        /// <summary>
        /// Extension of the recording (mp4, m4a, vtt, etc.)
        /// </summary>
        public string FileExtension { get => _fileExtension; set => SetProperty(ref _fileExtension, value); }

        /// <summary>
        /// RecordingType of the recording (SharedScreenWithSpeakerView, etc.)
        /// </summary>
        public RecordingType RecordingType { get => _recordingType; set => SetProperty(ref _recordingType, value); }

        /// <summary>
        /// Start time of the recording (local time zone)
        /// </summary>
        public DateTime RecordingStart { get => _recordingStart; set => SetProperty(ref _recordingStart, value); }

        /// <summary>
        /// URL to download the file
        /// </summary>
        public string DownloadURL { get => _downloadURL; set => SetProperty(ref _downloadURL, value); }


        /// <summary>
        /// A display name is the RecordingType + FileType (i.e Shared screen with speaker view (Video))
        /// </summary>
        public string DisplayName => RecordingFileNameHelper.GetRecordingFileName(RecordingType, FileType);

        /// <summary>
        /// Download status of the individual file
        /// </summary>
        public DownloadStatus DownloadStatus
        {
            // Changes arrive through RecordingsGroupViewModel.UpdateRecordingFileDownloadStatus
            // when an event's FileId matches this file.
            get { return _downloadStatus; }
            set { SetProperty(ref _downloadStatus, value); }
        }
    }
}
