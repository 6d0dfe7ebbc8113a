/*
 * Handles command lines that open or import media. A file whose extension is a supported recording
 * type goes to the bridge launcher, and any other file gets the unsupported-file-type dialog.
 * HandleImportableFile is the base-class override that does this routing. The launcher is told
 * whether the request came from an import or an open action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Prism.Events;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.CommandLine;
using WPFCamtasia.Project;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCamtasia.CommandLine
{
    public class BridgeCommandLineHandler : ImportableMediaCommandLineHandlerBase
    {
        readonly IBridgeLauncher _bridgeLauncher;
        readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;

        public BridgeCommandLineHandler(IBridgeLauncher bridgeLauncher,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            IBridgeDialogDisplayer bridgeDialogDisplayer,
            IEventAggregator eventAggregator,
            IEditorInterop editorInterop)
            : base(eventAggregator, editorInterop)
        {
            _bridgeLauncher = bridgeLauncher ?? throw new ArgumentNullException(nameof(bridgeLauncher));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
        }

        /// <summary>
        /// These open or import requests leave the main window where it is instead of raising it.
        /// </summary>
        public override bool ShouldBringWindowToFront => false;

        public override bool CanHandleCommandLine(CommandLineArgs args)
        {
            // Only the action is tested here; the file type is checked later in
            // HandleImportableFile. An OpenMedia or ImportMedia request for an unsupported file is
            // still accepted, and it ends in the unsupported-type dialog.
            return args.CommandLineAction == CommandLineAction.OpenMedia || args.CommandLineAction == CommandLineAction.ImportMedia;
        }

        protected override void HandleImportableFile(CommandLineArgs args)
        {
            // The name is lowercased first, so a name ending in ".ABC" yields ".abc" with its
            // leading dot. A name with no extension yields an empty string. A null FileName throws
            // at ToLower.
            var extension = Path.GetExtension(args.FileName.ToLower());
            if (_supportedFileExtensionChecker.IsSupportedRecordingExtension(extension))
            {
                // ImportMedia maps to ImportedFile. Every other action maps to OpenedFile, and
                // CanHandleCommandLine lets through only OpenMedia besides ImportMedia.
                var initiator = args.CommandLineAction == CommandLineAction.ImportMedia ? BridgeInitiatorId.ImportedFile : BridgeInitiatorId.OpenedFile;
                _bridgeLauncher.Launch(initiator, args.FileName);
            }
            else
            {
                _bridgeDialogDisplayer.DisplayUnsupportedFileTypeDialog(args.FileName);
            }
        }
    }
}
