using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Zoom.Authentication;
using Zoom.Controllers;
using Zoom.DataTypes;
using Zoom.EventArgs;
using Zoom.Import;
using Zoom.Model;

namespace Zoom.ViewModel
{
    /// <summary>
    /// View model of the import dialog: signs in through the import's authentication manager, lists
    /// the meetings of the chosen span through the meetings controller (those whose topic holds the
    /// search term are shown), and queues a recording group's files on the import's downloader,
    /// keeping the groups' and files' download states.
    /// </summary>
    public class ZoomImportViewModel : ViewModelBase
    {
        private readonly IZoomAuthenticationManager _authenticationManager;
        private readonly IMeetingsController _meetingsController;
        private readonly IMeetingsModel _meetingsModel;
        private readonly IDownloader _downloader;
        private readonly List<MeetingViewModel> _allMeetings = new List<MeetingViewModel>();
        private bool _isSignedIn;
        private ResultState _resultState;
        private SearchDuration _searchDuration;
        private string _searchTerm = string.Empty;

        public ZoomImportViewModel(IZoomAuthenticationManager authenticationManager, IMeetingsController meetingsController,
            IMeetingsModel meetingsModel, IDownloader downloader, DownloadManager downloadManager)
        {
            _authenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
            _meetingsController = meetingsController ?? throw new ArgumentNullException(nameof(meetingsController));
            _meetingsModel = meetingsModel ?? throw new ArgumentNullException(nameof(meetingsModel));
            _downloader = downloader ?? throw new ArgumentNullException(nameof(downloader));
            DownloadsInProgress = downloadManager.DownloadsInProgress;

            _meetingsModel.MeetingsUpdated += OnMeetingsUpdated;
            _meetingsModel.MeetingRetrievalStateChanged += (sender, retrieving) => ResultState = _meetingsModel.ResultState;
            _downloader.DownloadingStarted += (sender, e) => UpdateGroupDownloadStatus(e.DownloadInformationSet.GroupId, DownloadStatus.CurrentlyDownloading);
            _downloader.UpdateFileDownload += (sender, e) => UpdateRecordingFileDownloadStatus(e.FileId, e.DownloadStatus);
            _downloader.DownloadingFinished += OnDownloadingFinished;

            SignInCommand = new RelayCommand(async () => await SignInAsync());
            SearchCommand = new RelayCommand(async () => await SearchAsync());
            ImportCommand = new RelayCommand<RecordingsGroupViewModel>(Import, group => group?.DownloadStatus == DownloadStatus.ReadyToDownload);
        }

        public RelayCommand SignInCommand { get; }

        public RelayCommand SearchCommand { get; }

        public RelayCommand<RecordingsGroupViewModel> ImportCommand { get; }

        public bool IsSignedIn { get => _isSignedIn; private set => SetProperty(ref _isSignedIn, value); }

        public ResultState ResultState { get => _resultState; private set => SetProperty(ref _resultState, value); }

        /// <summary>
        /// Where the chosen recordings are placed; the import sets it from the preferences.
        /// </summary>
        public ImportType ImportType { get; set; }

        public IEnumerable<SearchDuration> SearchDurations => Enum.GetValues<SearchDuration>();

        public SearchDuration SearchDuration { get => _searchDuration; set => SetProperty(ref _searchDuration, value); }

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                if (SetProperty(ref _searchTerm, value ?? string.Empty))
                    ShowMeetings();
            }
        }

        public ObservableCollection<MeetingViewModel> Meetings { get; } = new ObservableCollection<MeetingViewModel>();

        public ObservableCollection<DownloadViewModel> DownloadsInProgress { get; }

        /// <summary>
        /// Signs in through the browser, then lists the meetings of the chosen span.
        /// </summary>
        public async Task SignInAsync()
        {
            IsSignedIn = await _authenticationManager.AuthenticateAndSetCredentialsAsync();
            if (IsSignedIn)
                await SearchAsync();
        }

        public async Task SearchAsync()
        {
            await _meetingsController.RefreshMeetingsAsync(SearchDuration);
            ResultState = _meetingsModel.ResultState;
        }

        /// <summary>
        /// Queues the group's files as one set, named for its meeting, each file saved under its
        /// recording and file type.
        /// </summary>
        public void Import(RecordingsGroupViewModel group)
        {
            var meeting = _allMeetings.First(m => m.RecordingGroups.Contains(group));
            var downloadInformationSet = new DownloadInformationSet { GroupId = group.GroupId, DisplayText = meeting.Topic, ImportType = ImportType };
            downloadInformationSet.DownloadInformations.AddRange(group.RecordingFiles.Select(file => new DownloadInfomation
            {
                FileId = file.FileId,
                DownloadURL = file.DownloadURL,
                FileNameNoPath = file.DisplayName + "." + file.FileExtension,
                RecordingType = file.RecordingType
            }));
            group.DownloadStatus = DownloadStatus.DownloadQueued;
            _downloader.QueueForDownloading(downloadInformationSet);
        }

        /// <summary>
        /// The model tells of each window's meetings, and of being cleared with none.
        /// </summary>
        private void OnMeetingsUpdated(object sender, List<MeetingWithRecordings> meetings)
        {
            if (_meetingsModel.GetMeetings().Count == 0)
                _allMeetings.Clear();
            _allMeetings.AddRange(meetings.Select(CreateMeetingViewModel));
            ResultState = _meetingsModel.ResultState;
            ShowMeetings();
        }

        private void ShowMeetings()
        {
            Meetings.Clear();
            foreach (var meeting in _allMeetings.Where(m => (m.Topic ?? string.Empty).IndexOf(SearchTerm, StringComparison.CurrentCultureIgnoreCase) >= 0))
                Meetings.Add(meeting);
        }

        /// <summary>
        /// A meeting's files that started together form one recording group; groups are numbered
        /// from 1 when the meeting has more than one, else 0.
        /// </summary>
        private static MeetingViewModel CreateMeetingViewModel(MeetingWithRecordings meeting)
        {
            var meetingViewModel = new MeetingViewModel(meeting.Uuid, meeting.Id, meeting.Topic, meeting.StartTime.ToLocalTime());
            var groups = meeting.Recordings.GroupBy(r => r.RecordingStart).OrderBy(g => g.Key).ToList();
            for (int i = 0; i < groups.Count; i++)
            {
                var files = groups[i].Select(r => new RecordingFileViewModel(r.FileId, r.FileSize, r.FileType, r.FileExtension,
                    r.RecordingType, r.RecordingStart.ToLocalTime(), r.DownloadURL)).ToList();
                meetingViewModel.RecordingGroups.Add(new RecordingsGroupViewModel($"{meeting.Uuid}/{i}", groups.Count > 1 ? i + 1 : 0, files));
            }
            return meetingViewModel;
        }

        /// <summary>
        /// A finished set's downloaded files are finished; a file that failed is left ready to download.
        /// </summary>
        private void OnDownloadingFinished(object sender, DownloadInformationEventArgs e)
        {
            foreach (var download in e.DownloadInformationSet.DownloadInformations)
                UpdateRecordingFileDownloadStatus(download.FileId, download.FilePath != null ? DownloadStatus.DownloadFinished : DownloadStatus.ReadyToDownload);
            UpdateGroupDownloadStatus(e.DownloadInformationSet.GroupId, DownloadStatus.DownloadFinished);
        }

        private void UpdateGroupDownloadStatus(string groupId, DownloadStatus downloadStatus)
        {
            foreach (var meeting in _allMeetings)
                meeting.UpdateGroupDownloadStatus(new GroupDownloadStatusChangedEventArgs(groupId, downloadStatus));
        }

        private void UpdateRecordingFileDownloadStatus(string fileId, DownloadStatus downloadStatus)
        {
            foreach (var meeting in _allMeetings)
                meeting.UpdateRecordingFileDownloadStatus(new RecordingFileDownloadStatusChangedEventArgs(fileId, downloadStatus));
        }
    }
}
