/*
 * Imports a media file named on the command line into the media bin. Unless the args asked for
 * bin-only import, it also asks the timeline mediator to add the file to an empty timeline. It
 * claims files the importer accepts when the action is None, AddToMediaBinOnly or
 * StartFromRecorder, leaving Produce and the bridge actions to other handlers. Files ending in
 * .snagx are given a matching import source and report one of two analytics events.
 */
using Prism.Events;
using Infrastructure = InteropDependencies;
using System;
using System.IO;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.MediaBin;
using WPFTimeline.Mediators;

namespace WPFCamtasia.CommandLine
{
    public class MediaBinCommandLineHandler : ImportableMediaCommandLineHandlerBase
    {
        private readonly IMediaImporter _mediaImporter;
        private readonly WPFCommonFiles.Interfaces.IMediaBinGate _mediaBinGate;
        private readonly ITimelineMediaMediator _timelineMediaMediator;
        private readonly ISnagXAnalyticsEventTracker _snagXAnalyticsEventTracker;

        public MediaBinCommandLineHandler(
            IMediaImporter mediaImporter,
            WPFCommonFiles.Interfaces.IMediaBinGate mediaBinGate,
            ITimelineMediaMediator timelineMediaMediator,
            IEventAggregator eventAggregator,
            WPFCommonFiles.Interfaces.IEditorInterop editorInterop,
            ISnagXAnalyticsEventTracker snagXAnalyticsEventTracker) : base(eventAggregator, editorInterop)
        {
            _mediaImporter = mediaImporter ?? throw new ArgumentNullException(nameof(mediaImporter));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _timelineMediaMediator = timelineMediaMediator ?? throw new ArgumentNullException(nameof(timelineMediaMediator));
            _snagXAnalyticsEventTracker = snagXAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(snagXAnalyticsEventTracker));
        }

        public override bool ShouldBringWindowToFront => true;

        /// <summary>
        /// Produce and both bridge actions fall to the default arm. A Produce request for a
        /// timeline-supported file can therefore go to the export handler instead.
        /// </summary>
        private bool CanHandleAction(CommandLineAction action) => action switch
        {
            CommandLineAction.None => true,
            CommandLineAction.AddToMediaBinOnly => true,
            CommandLineAction.StartFromRecorder => true,
            _ => false
        };

        public override bool CanHandleCommandLine(CommandLineArgs args)
        {
            return _mediaImporter.CanImportFile(args.FileName) && CanHandleAction(args.CommandLineAction);
        }

        protected override void HandleImportableFile(CommandLineArgs args)
        {
            // The extension comparison ignores case, so clip.SNAGX counts.
            var isSnagx = string.Equals(Path.GetExtension(args.FileName), ".snagx", StringComparison.CurrentCultureIgnoreCase);

            _mediaImporter.ImportFiles(new[] { args.FileName },
                Infrastructure.Analytics.ImportOrigin.CommandLine,
                isSnagx ? Infrastructure.Analytics.ImportSource.Snagit : Infrastructure.Analytics.ImportSource.Unknown);

            if (isSnagx)
            {
                // The gate decides which of the two analytics events fires. The import has already
                // been requested by then.
                if (_mediaBinGate.IsSnagxMediaCollection(args.FileName))
                {
                    _snagXAnalyticsEventTracker.TrackStepCaptureReceivedFromSnagit();
                }
                else
                {
                    _snagXAnalyticsEventTracker.SnagXReceivedFromSnagit();
                }
            }

            // AddToMediaBinOnly is left out here, so -b clip.mp4 only imports. A plain file name,
            // -r and -e also request the timeline add.
            if (args.CommandLineAction == CommandLineAction.None ||
                args.CommandLineAction == CommandLineAction.StartFromRecorder)
            {
                _timelineMediaMediator.RequestAddMediaToEmptyTimeline(args.FileName);
            }
        }
    }
}
