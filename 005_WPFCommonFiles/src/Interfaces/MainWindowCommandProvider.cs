using System;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.MediaBin;
using WPFCommonViewModel.Command;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The main window's commands that the media bin offers: media imported from a file, online
    /// help for a topic, and quizzes and markers added at the playhead that the timeline reports or
    /// to the selected media; a shortcut adds them as its command does.
    /// </summary>
    public class MainWindowCommandProvider : IMainWindowCommandProvider
    {
        private readonly ITimeline _timeline;
        private long _playheadPosition;

        public MainWindowCommandProvider(ITimeline timeline, IMediaImporter mediaImporter, IUrlLauncherGate urlLauncherGate)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            if (mediaImporter == null) throw new ArgumentNullException(nameof(mediaImporter));
            if (urlLauncherGate == null) throw new ArgumentNullException(nameof(urlLauncherGate));

            _timeline.PlayHeadChanged += (sender, args) => _playheadPosition = args.Position;

            ImportMediaFromFileCommand = mediaImporter.ImportMediaFromFileCommand;
            OnlineHelpCommand = new RelayCommand<HelpTopics>(urlLauncherGate.LaunchOnlineHelp);
            AddQuizToTimelineCommand = new RelayCommand(AddQuizToTimeline);
            AddQuizWithShortcutCommand = AddQuizToTimelineCommand;
            AddQuizToSelectedMediaCommand = new RelayCommand(_timeline.AddQuizToSelectedMedia, _timeline.CanAddQuizToSelectedMedia);
            AddMarkerToTimelineCommand = new RelayCommand(AddMarkerToTimeline);
            AddMarkerWithShortcutCommand = AddMarkerToTimelineCommand;
        }

        public ICommand ImportMediaFromFileCommand { get; }
        public ICommand OnlineHelpCommand { get; }
        public ICommand AddQuizToTimelineCommand { get; }
        public ICommand AddQuizWithShortcutCommand { get; }
        public ICommand AddQuizToSelectedMediaCommand { get; }
        public ICommand AddMarkerToTimelineCommand { get; }
        public ICommand AddMarkerWithShortcutCommand { get; }

        private void AddQuizToTimeline() => _timeline.AddQuizToTimeline(_playheadPosition);

        private void AddMarkerToTimeline() => _timeline.AddMarkerToTimeline(_playheadPosition);
    }
}
