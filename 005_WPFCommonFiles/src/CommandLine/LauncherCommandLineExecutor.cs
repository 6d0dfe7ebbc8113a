/*
 * Copies the launcher's parsed command-line arguments into the injected parser, then publishes
 * LaunchEditorFromLauncherEvent through Prism's event aggregator.
 */
using Prism.Events;
using System;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.CommandLine
{
    public class LauncherCommandLineExecutor : ICommandLineExecutor
    {
        private readonly ICommandLineParser _commandLineParser;
        private readonly IEventAggregator _eventAggregator;

        public LauncherCommandLineExecutor(ICommandLineParser commandLineParser, IEventAggregator eventAggregator)
        {
            _commandLineParser = commandLineParser ?? throw new ArgumentNullException(nameof(commandLineParser));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public void ExecuteCommands(ICommandLineParser commands)
        {
            // Copying happens before publishing so that subscribers, which can run synchronously
            // inside Publish, read the updated parser.
            _commandLineParser.AssignFrom(commands);
            _eventAggregator.GetEvent<LaunchEditorFromLauncherEvent>().Publish();
        }
    }
}
