/*
 * Shared flow for handlers that take a media file. HandleCommandLine records the file as a recent
 * recording, publishes RecentRecordingsUpdatedEvent, then calls the subclass's
 * HandleImportableFile. Subclasses decide matching and the actual work. Deriving from this type
 * also places a handler after the non-derived ones in the provider's order.
 */
using Infrastructure = InteropDependencies;
using Prism.Events;
using System;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Events;
using WPFCommonFiles.UserContent;

namespace WPFCamtasia.CommandLine
{
    public abstract class ImportableMediaCommandLineHandlerBase : ICommandLineHandler
    {
        private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;
        private readonly IEventAggregator _eventAggregator;

        protected ImportableMediaCommandLineHandlerBase(IEventAggregator eventAggregator, WPFCommonFiles.Interfaces.IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public abstract bool ShouldBringWindowToFront { get; }

        public abstract bool CanHandleCommandLine(CommandLineArgs args);

        /// <summary>
        /// Virtual: an override that skips the base call also skips the recent-recordings update.
        /// </summary>
        public virtual void HandleCommandLine(CommandLineArgs args)
        {
            _editorInterop.UpdateRecentRecording(args.FileName);

            _eventAggregator.GetEvent<RecentRecordingsUpdatedEvent>().Publish();

            HandleImportableFile(args);
        }

        protected abstract void HandleImportableFile(CommandLineArgs args);
    }
}
