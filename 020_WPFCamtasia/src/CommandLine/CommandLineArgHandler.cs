/*
 * Routes parsed command-line arguments to whichever handler can act on them. HandleArgs parses the
 * raw strings, announces them, and queues HandleArgsAsync on the dispatcher. HandleArgsAsync runs
 * a protocol directly. Otherwise it waits for license validation and then either gives the args to
 * the first matching ICommandLineHandler or, while the editor cannot take commands, offers them to
 * the home window and keeps them in a deferred list. Deferred args are replayed, oldest first, the
 * next time args arrive while the editor is ready. A missing file or an unmatched file brings the
 * main window forward with a modal error.
 */
using InteropDependencies;
using NeverTranslateNS;
using Prism.Events;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WPFCamtasia.Initialization;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Services;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineArgHandler : IEditorCommandLineArgHandler
    {
        private readonly IEditorState _editorState;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProtocolHandlerRegistry _protocolHandlerRegistry;
        private readonly ICommandLineHandlerProvider _commandLineHandlerProvider;
        private readonly IFile _fileWrapper;
        private readonly IReusableDialogWrapper _reusableDialog;
        private readonly CommandLineParser _commandLineParser;
        private readonly IDispatcherService _dispatcherService;
        private readonly IErrorLogger _errorLogger;
        private readonly ILicenseStateValidator _licenseStateValidator;

        /// <summary>
        /// Args that neither the editor nor the home window could take yet, in arrival order. They
        /// are drained only inside HandleArgsAsync, so they wait until some later call finds the
        /// editor ready.
        /// </summary>
        private List<CommandLineArgs> _deferredArgs = new List<CommandLineArgs>();

        public CommandLineArgHandler(
            IEditorState editorState,
            IEventAggregator eventAggregator,
            IProtocolHandlerRegistry protocolHandlerRegistry,
            ICommandLineHandlerProvider commandLineHandlerProvider,
            IFile fileWrapper,
            IReusableDialogWrapper reusableDialog,
            CommandLineParser commandLineParser,
            IDispatcherService dispatcherService,
            ILicenseStateValidator licenseStateValidator,
            IErrorLogger errorLogger)
        {
            _editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _protocolHandlerRegistry = protocolHandlerRegistry ?? throw new ArgumentNullException(nameof(protocolHandlerRegistry));
            _commandLineHandlerProvider = commandLineHandlerProvider ?? throw new ArgumentNullException(nameof(commandLineHandlerProvider));
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _reusableDialog = reusableDialog ?? throw new ArgumentNullException(nameof(reusableDialog));
            _commandLineParser = commandLineParser ?? throw new ArgumentNullException(nameof(commandLineParser));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _licenseStateValidator = licenseStateValidator ?? throw new ArgumentNullException(nameof(licenseStateValidator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// An empty array only brings the main window forward. Otherwise the work is posted with
        /// BeginInvoke, so this method returns before any handler runs.
        /// </summary>
        public void HandleArgs(string[] args)
        {
            var commandLineArgs = _commandLineParser.ParseArgs(args);

            if (!args.Any())
            {
                _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
                return;
            }

            // Subscribers see the args before any handling starts, including args that later end
            // up deferred.
            _eventAggregator.GetEvent<CommandLineArgsReceivedEvent>().Publish(commandLineArgs);
            _dispatcherService.BeginInvoke(async () => await HandleArgsAsync(commandLineArgs));
        }

        public async Task HandleArgsAsync(CommandLineArgs args)
        {
            if (!args.Any())
            {
                _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
                return;
            }

            // Protocols are tested before the license wait, so a protocol action runs without
            // waiting on license validation.
            if (CanExecuteProtocol(args.Protocol))
            {
                ExecuteProtocol(args.Protocol);
                return;
            }

            await _licenseStateValidator.WaitUntilReadyAsync();

            if (_editorState.CanEditorExecuteCommand())
            {
                // Replay keeps the order in which args were deferred, and all of them run before
                // the current args.
                foreach (var argsInDeferredList in _deferredArgs)
                {
                    _errorLogger.LogInformation(NeverTranslateClass.NeverTranslate("Handling previously deferred args"));
                    TryHandleCommandLineArgs(argsInDeferredList);
                }
                // Cleared after the loop rather than per item, so an entry whose handling ends in
                // an error dialog is dropped, not retried.
                _deferredArgs.Clear();

                TryHandleCommandLineArgs(args);
            }
            else
            {
                var eventArgs = new StartEditorWithCommandLineEventArgs {
                    CommandLineArgs = args
                };
                _eventAggregator.GetEvent<StartEditorWithCommandLineArgsFromHomeWindowEvent>().Publish(eventArgs);

                // Handled stays false unless a subscriber sets it, so with no subscriber, or none
                // accepting, the args are deferred.
                if(!eventArgs.Handled)
                {
                    _errorLogger.LogInformation(NeverTranslateClass.NeverTranslate("Unable to handle command line args immediately, adding to deferred list"));
                    _deferredArgs.Add(args);
                }
            }
        }

        /// <summary>
        /// Checks the file name, then gives the args to the first handler in provider order whose
        /// CanHandleCommandLine returns true. Later handlers are not asked once one matches.
        /// </summary>
        private void TryHandleCommandLineArgs(CommandLineArgs args)
        {
            if(!string.IsNullOrEmpty(args.FileName))
            {
                // A named file that doesn't exist stops here with an error, and no handler sees
                // the args.
                if (!_fileWrapper.Exists(args.FileName))
                {
                    BringToFrontAndShowError(string.Format(WPFElementsRes.Properties.Resources.IDS_File_Not_Found, args.FileName));
                    return;
                }
                // Relative names are resolved against the current directory, e.g. clip.mp4 becomes
                // a full path. The args object is changed in place, so the caller's copy changes
                // too.
                args.FileName = System.IO.Path.GetFullPath(args.FileName);
            }

            foreach (var handler in _commandLineHandlerProvider.CommandLineHandlers)
            {
                if (handler.CanHandleCommandLine(args))
                {
                    if (handler.ShouldBringWindowToFront)
                    {
                        _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
                    }

                    handler.HandleCommandLine(args);
                    return;
                }
            }

            // Reached when no handler matched. This includes args with no file name, in which case
            // the formatted name is empty.
            BringToFrontAndShowError(string.Format(WPFElementsRes.Properties.Resources.IDS_Invalid_Media_Import, System.IO.Path.GetFileName(args.FileName)));
        }

        private bool CanExecuteProtocol(string protocol)
        {
            return _protocolHandlerRegistry
                .RegisteredHandlers
                .Any(h => {
                    return h.CanExecuteProtocol(protocol);
                });
        }

        /// <summary>
        /// Unlike the file handlers, every matching protocol handler runs, not just the first.
        /// </summary>
        private void ExecuteProtocol(string protocol)
        {
            foreach (var protocolHandler in _protocolHandlerRegistry.RegisteredHandlers)
            {
                if (protocolHandler.CanExecuteProtocol(protocol))
                {
                    protocolHandler.ExecuteProtocolAction(protocol);
                }
            }
        }

        private void BringToFrontAndShowError(string error)
        {
            _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
            _reusableDialog.ShowModal(error, MessageBoxContentImage.Error);
        }
    }
}
