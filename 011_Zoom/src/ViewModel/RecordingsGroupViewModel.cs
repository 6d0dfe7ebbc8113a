using System;
using System.Collections.Generic;
using System.Linq;
using CommonManagedRes;
using WPFCommonViewModel.ViewModel;
using Zoom.DataTypes;
using Zoom.EventArgs;

namespace Zoom.ViewModel
{
    /// <summary>
    /// One recording group in a meeting, holding its files plus a download status for the group as
    /// a whole.
    /// </summary>
    public class RecordingsGroupViewModel : ViewModelBase
    {
        private DownloadStatus _downloadStatus;
        private bool _shouldShowImportToRevMenu;

        public RecordingsGroupViewModel(string uniqueRecordingGroupId, int groupNumber, List<RecordingFileViewModel> recordingFiles)
        {
            GroupId = uniqueRecordingGroupId;
            GroupNumber = groupNumber;
            // A null list is rejected, so RecordingFiles is never null and the meeting totals can
            // sum over it.
            RecordingFiles = recordingFiles ?? throw new ArgumentNullException(nameof(recordingFiles));
        }

        /// <summary>
        /// Update the download status of the recording file that matches the FileId passed in from the event args.
        /// </summary>
        public void UpdateRecordingFileDownloadStatus(RecordingFileDownloadStatusChangedEventArgs e)
        {
            // Matching is by FileId with ordinal string equality; a duplicate id means only the
            // first file gets the new status.
            var recordingFileToUpdate = RecordingFiles.FirstOrDefault(recordingFile => recordingFile.FileId == e.FileId);
            if (recordingFileToUpdate is null)
            {
                // Files outside this group are skipped quietly, since the meeting sends every
                // event to every group.
                return;
            }
            recordingFileToUpdate.DownloadStatus = e.DownloadStatus;
        }

        /// <summary>
        /// Display name of the recording group, formatted with the group number
        /// </summary>
        public string DisplayName => string.Format(PluginResources.Zoom_IDS_RecordingLabel, GroupNumber);

        /// <summary>
        /// Unique string representing the groupId.
        /// </summary>
        public string GroupId { get; }

        /// <summary>
        /// Index of the group. Should only be > 0 if there are multiple groups of recordings within a single meeting
        /// </summary>
        public int GroupNumber { get; }

        /// <summary>
        /// List of recording files corresponding to this recording group
        /// </summary>
        public List<RecordingFileViewModel> RecordingFiles { get; }

        /// <summary>
        /// High-level download status for the recording group. Does not include file information
        /// </summary>
        public DownloadStatus DownloadStatus
        {
            // Kept apart from the per-file statuses and never worked out from them; it changes
            // only when assigned.
            get => _downloadStatus;
            set => SetProperty(ref _downloadStatus, value);
        }

        /// <summary>
        /// Whether or not to only show the import media button for this recording group (instead of showing make decisions / download options)
        /// Used when downloading the scanned recordings for the manual import path
        /// </summary>
        public bool ShouldShowImportToRevMenu
        {
            get => _shouldShowImportToRevMenu;
            set => SetProperty(ref _shouldShowImportToRevMenu, value);
        }
    }
}
