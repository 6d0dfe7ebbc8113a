/*
 * Handles a file named on the command line. The name is validated, turned into a full path, and
 * offered to the registered handlers in order, and the first handler that accepts it takes over.
 * If no handler accepts it, the file is added to the recent recordings and a
 * RecentRecordingsUpdatedEvent is published. The FromRecorder, PowerPointImport, Produce and Flag
 * settings then decide whether the file is imported, added to the timeline or exported. The parser
 * passed in is changed along the way: FileName becomes the full path, and a PowerPoint import
 * overwrites Flag.
 */
using InteropDependencies;
using InteropDependencies.Analytics;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using Prism.Events;
using System;
using System.IO;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.MediaBin;
using WPFCommonFiles.Production;
using WPFCommonFiles.UserContent;
using WPFTimeline.Mediators;

using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineProcessor : ICommandLineProcessor
    {
        readonly IEditorInterop _editorInterop;
        readonly IEventAggregator _eventAggregator;
        readonly IMediaImporter _mediaImporter;
        readonly ITimelineMediaMediator _timelineMediaMediator;
        private readonly ICommandLineValidator _commandLineValidator;
        private readonly ICommandLineHandlerProvider _commandLineHandlerProvider;
        private readonly ShareManager _shareManager;

        /// <summary>
        /// Every dependency is checked here, so a missing one fails when the processor is built
        /// rather than on its first command.
        /// </summary>
        public CommandLineProcessor(
            IEditorInterop editorInterop, IEventAggregator eventAggregator, IMediaImporter mediaImporter,
            ITimelineMediaMediator timelineMediaMediator, ICommandLineValidator commandLineValidator,
            ICommandLineHandlerProvider commandLineHandlerProvider, ShareManager shareManager)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _mediaImporter = mediaImporter ?? throw new ArgumentNullException(nameof(mediaImporter));
            _timelineMediaMediator = timelineMediaMediator ?? throw new ArgumentNullException(nameof(timelineMediaMediator));
            _commandLineValidator = commandLineValidator ?? throw new ArgumentNullException(nameof(commandLineValidator));
            _commandLineHandlerProvider = commandLineHandlerProvider ?? throw new ArgumentNullException(nameof(commandLineHandlerProvider));
            _shareManager = shareManager ?? throw new ArgumentNullException(nameof(shareManager));
        }

        public void ProcessBasicCommands(ICommandLineParser commands)
        {
            // An invalid name ends processing, and nothing is recorded, imported or exported.
            if(!_commandLineValidator.Validate(commands.FileName))
            {
                return;
            }

            // The full path is written back into the parser, so the handlers, the recent list, the
            // importer and the exporter all get the same absolute path, and so does any later
            // reader of commands.FileName.
            commands.FileName = Path.GetFullPath(commands.FileName);

            var args = new CommandLineArgs { FileName = commands.FileName };
            // Only the first handler whose CanHandleCommandLine returns true runs, and returning
            // here skips the recent-recordings update and every import or export below.
            foreach (var handler in _commandLineHandlerProvider.CommandLineHandlers)
            {
                if (handler.CanHandleCommandLine(args))
                {
                    handler.HandleCommandLine(args);
                    return;
                }
            }

            _editorInterop.UpdateRecentRecording(commands.FileName);
            // The event carries no payload, so it is published only after the recent recording has
            // been stored.
            _eventAggregator.GetEvent<RecentRecordingsUpdatedEvent>().Publish();

            if (commands.FromRecorder || commands.PowerPointImport)
            {
                // A PowerPoint import replaces whatever Flag was given, using "h" when Produce is
                // set and "e" otherwise. A recorder launch keeps its own Flag.
                if (commands.PowerPointImport)
                {
                    if (commands.Produce)
                        commands.Flag = NeverTranslate("h");
                    else
                        commands.Flag = NeverTranslate("e");
                }

                // For example, with PowerPointImport set, Produce unset and FromRecorder unset,
                // Flag becomes "e" and the file is imported but not placed on the timeline. A Flag
                // matching none of the three values does nothing past the recent-recordings
                // update.
                if (commands.Flag == NeverTranslate("e"))
                {
                    _mediaImporter.ImportFiles(new[] { commands.FileName }, ImportOrigin.CommandLine, ImportSource.Unknown);

                    if (commands.FromRecorder)
                        _timelineMediaMediator.RequestAddMediaToEmptyTimeline(commands.FileName);
                }
                else if (commands.Flag == NeverTranslate("h"))
                {
                    // This branch exports the file and does not import it.
                    _shareManager.ExportWithCommandLine(commands.FileName);
                }
                else if (commands.Flag == NeverTranslate("b"))
                {
                    // The file is imported but, unlike the "e" case from the recorder, not added
                    // to the timeline.
                    _mediaImporter.ImportFiles(new[] { commands.FileName }, ImportOrigin.CommandLine, ImportSource.Unknown);
                }
            }
            else
            {
                // A plain launch, with neither FromRecorder nor PowerPointImport set, both imports
                // the file and asks for it on an empty timeline.
                _mediaImporter.ImportFiles(new[] { commands.FileName }, ImportOrigin.CommandLine, ImportSource.Unknown);
                _timelineMediaMediator.RequestAddMediaToEmptyTimeline(commands.FileName);
            }
        }
    }
}
