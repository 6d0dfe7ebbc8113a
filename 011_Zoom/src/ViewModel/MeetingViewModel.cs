/*
 * Holds one meeting's identity, topic, local recording time and selection state along with its
 * recording groups, and adds up file counts and byte sizes across every file in every group to
 * build a localized summary string. Status events are passed down: file-level events go to each
 * group, which matches them by file id, while group-level events update only the first group whose
 * id matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using CommonManagedRes;
using WPFCommonControls.Converters;
using WPFCommonViewModel.ViewModel;
using Zoom.EventArgs;

namespace Zoom.ViewModel
{
    public class MeetingViewModel : ViewModelBase
    {
        private readonly string _uuid;
        private long _id;
        private string _topic;
        private DateTime _localRecordingTime;
        private bool _isSelected;
        private readonly ObservableCollection<RecordingsGroupViewModel> _recordingGroups;

        public MeetingViewModel(string uuid, long id, string topic, DateTime localRecordingTime)
        {
            _uuid = uuid;
            _id = id;
            _topic = topic;
            _localRecordingTime = localRecordingTime;
            // The group collection starts empty and is filled through RecordingGroups, so with no
            // groups the totals below are zero files and zero bytes.
            _recordingGroups = new ObservableCollection<RecordingsGroupViewModel>();
        }

        public string UUID => _uuid;
        public long ID { get => _id; private set => SetProperty(ref _id, value); }
        public string Topic { get => _topic; private set => SetProperty(ref _topic, value); }
        public DateTime RecordingTime { get => _localRecordingTime; private set => SetProperty(ref _localRecordingTime, value); }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        public string FilesSummary
        {
            get
            {
                // The byte converter turns the long total into display text; the "as string" cast
                // passes null to the format call if the converter returns anything other than a
                // string.
                var converter = new ByteFormattingConverter();
                var totalBytesInRecording = TotalBytesInAllRecordings();
                var totalFileSizeString = converter.Convert(totalBytesInRecording, null, null, CultureInfo.CurrentCulture) as string;
                // The resource string receives the file count as its first argument and the
                // formatted size as its second.
                return string.Format(PluginResources.Zoom_IDS_FileSummary, TotalNumFilesInAllRecordings(), totalFileSizeString);
            }
        }

        /// <summary>
        /// Get the number of files in all recordings
        /// </summary>
        public int TotalNumFilesInAllRecordings()
        {
            // Counts files per group and sums them, so groups holding 2 and 3 files give 5.
            return _recordingGroups.Sum(group => group.RecordingFiles.Count);
        }

        /// <summary>
        /// Get the total size of all the recordings in bytes
        /// </summary>
        public long TotalBytesInAllRecordings()
        {
            // Flattens all groups' files before summing, so the total is taken as a long across
            // the whole meeting.
            return _recordingGroups
                .SelectMany(group => group.RecordingFiles)
                .Sum(recording => recording.FileSize);
        }

        /// <summary>
        /// Update the download status for the matching recording file (if found in this meeting)
        /// </summary>
        public void UpdateRecordingFileDownloadStatus(RecordingFileDownloadStatusChangedEventArgs e)
        {
            // Every group gets the event, and a group with no matching file id ignores it.
            foreach (var recordingGroup in _recordingGroups)
            {
                recordingGroup.UpdateRecordingFileDownloadStatus(e);
            }
        }

        /// <summary>
        /// Update the download status of the matching recording group (if found in this meeting)
        /// </summary>
        public void UpdateGroupDownloadStatus(GroupDownloadStatusChangedEventArgs e)
        {
            // An unknown group id leaves every group unchanged.
            var groupToUpdate = _recordingGroups.FirstOrDefault(group => group.GroupId == e.GroupId);
            if (groupToUpdate is null)
            {
                return;
            }
            groupToUpdate.DownloadStatus = e.DownloadStatus;
        }

        public ObservableCollection<RecordingsGroupViewModel> RecordingGroups => _recordingGroups;
    }
}
