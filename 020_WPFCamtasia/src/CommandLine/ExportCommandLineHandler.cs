/*
 * Starts an export of a file given on the command line with a Produce action. The base class first
 * records the file as a recent recording.
 */
using Prism.Events;
using System;
using System.IO;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Production;
using Infrastructure = InteropDependencies;
using SharedManagedTypes.SupportedFileExtensions;

namespace WPFCamtasia.CommandLine
{
    public class ExportCommandLineHandler : ImportableMediaCommandLineHandlerBase
    {
        private readonly ShareManager _shareManager;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;

        public ExportCommandLineHandler(ShareManager shareManager, ISupportedFileExtensionChecker supportedFileExtensionChecker, IEventAggregator eventAggregator, WPFCommonFiles.Interfaces.IEditorInterop editorInterop) : base(eventAggregator, editorInterop)
        {
            _shareManager = shareManager ?? throw new ArgumentNullException(nameof(shareManager));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
        }

        public override bool ShouldBringWindowToFront => true;

        public override bool CanHandleCommandLine(CommandLineArgs args)
        {
            // The whole path is lowercased before the extension is taken, so .MP4 and .mp4 are
            // treated alike. The timeline extension check and a Produce action must both hold.
            var fileExtension = Path.GetExtension(args.FileName.ToLower());
            return _supportedFileExtensionChecker.IsExtensionSupportedOnTimeline(fileExtension) &&
                args.CommandLineAction == CommandLineAction.Produce;
        }

        /// <summary>
        /// Runs only after the base class has updated the recent recordings.
        /// </summary>
        protected override void HandleImportableFile(CommandLineArgs args)
        {
            _shareManager.ExportWithCommandLine(args.FileName);
        }
    }
}
