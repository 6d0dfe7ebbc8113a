/*
 * Dispatches a parsed command line. A file name that a registered protocol handler accepts is
 * given to every handler that accepts it, and nothing else runs. Otherwise, when the editor can
 * take commands, the main window is brought forward, the basic commands are processed and the
 * script settings are passed on to run a Lua script. When the editor cannot take commands, they
 * are copied into the injected parser and StartNewProjectFromHomeWindowEvent is published instead.
 */
using Prism.Events;
using SystemInterface.IO;
using WPFCamtasia.AppMainWindow;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using WPFElementsRes;
using InteropDependencies;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineExecutor : ICommandLineExecutor
    {
        private readonly IMainWindowStateManager _mainWindowStateManager;
        private readonly ICommandLineProcessor _commandLineProcessor;
        private readonly IDebugMenuViewModel _debugMenuViewModel;
        private readonly IEditorState _editorState;
        private readonly ICommandLineParser _commandLineParser;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProtocolHandlerRegistry _protocolHandlerRegistry;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException at
        /// construction.
        /// </summary>
        public CommandLineExecutor(IMainWindowStateManager mainWindowStateManager, ICommandLineProcessor commandLineProcessor, IDebugMenuViewModel debugMenuViewModel, IEditorState editorState, ICommandLineParser commandLineParser, IEventAggregator eventAggregator, IProtocolHandlerRegistry protocolHandlerRegistry)
        {
            _mainWindowStateManager = mainWindowStateManager ?? throw new System.ArgumentNullException(nameof(mainWindowStateManager));
            _commandLineProcessor = commandLineProcessor ?? throw new System.ArgumentNullException(nameof(commandLineProcessor));
            _debugMenuViewModel = debugMenuViewModel ?? throw new System.ArgumentNullException(nameof(debugMenuViewModel));
            _editorState = editorState ?? throw new System.ArgumentNullException(nameof(editorState));
            _commandLineParser = commandLineParser ?? throw new System.ArgumentNullException(nameof(commandLineParser));
            _eventAggregator = eventAggregator ?? throw new System.ArgumentNullException(nameof(eventAggregator));
            _protocolHandlerRegistry = protocolHandlerRegistry ?? throw new System.ArgumentNullException(nameof(protocolHandlerRegistry));
        }

        public void ExecuteCommands(ICommandLineParser commands)
        {
            // FileName is tried as a protocol first; when any handler consumes it, the editor
            // branches are skipped entirely.
            bool protocoleExecuted = ExecuteProtocol(commands.FileName);

            if (!protocoleExecuted)
            {
                if (_editorState.CanEditorExecuteCommand())
                {
                    // The window is brought to the front before any command runs. The Lua step
                    // receives only the three script-related values copied from commands.
                    _mainWindowStateManager.BringWindowToFront();
                    _commandLineProcessor.ProcessBasicCommands(commands);
                    _debugMenuViewModel.RunCommandLineLua(new CommandLineArgs { ScriptCommand = commands.ScriptCommand, ScriptLogFile = commands.ScriptLogFile, ExitOnScriptCompletion = commands.ExitOnScriptCompletion });
                }
                else
                {
                    // The commands are copied into the injected parser instance rather than
                    // executed, and the event is published only after the copy.
                    _commandLineParser.AssignFrom(commands);
                    _eventAggregator.GetEvent<StartNewProjectFromHomeWindowEvent>().Publish();
                }
            }
        }

        /// <summary>
        /// This does not stop at the first match: every registered handler whose CanExecuteProtocol
        /// accepts the string runs. The result is true if at least one did, and an empty registry
        /// returns false.
        /// </summary>
        private bool ExecuteProtocol(string protocol)
        {
            bool protocolHasExecuted = false;
            foreach (var protocolHandler in _protocolHandlerRegistry.RegisteredHandlers)
            {
                if (protocolHandler.CanExecuteProtocol(protocol))
                {
                    protocolHasExecuted = true;
                    protocolHandler.ExecuteProtocolAction(protocol);
                }
            }
            return protocolHasExecuted;
        }
    }
}
