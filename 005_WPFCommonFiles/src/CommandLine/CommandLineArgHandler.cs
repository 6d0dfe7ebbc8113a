/*
 * Parses raw command-line arguments into a new CommandLineParser on each HandleArgs call, then
 * passes that parser to the injected executor. The executor is required at construction, so a null
 * one fails immediately rather than on first use.
 */
using System;
using WPFSharedFiles.CommandLine;

namespace WPFCommonFiles.CommandLine
{
    public class CommandLineArgHandler : ICommandLineArgHandler
    {
        private readonly ICommandLineExecutor _commandLineExecutor;

        public CommandLineArgHandler(ICommandLineExecutor commandLineExecutor)
        {
            _commandLineExecutor = commandLineExecutor ??
                throw new ArgumentNullException
                    (nameof(commandLineExecutor));
        }

        public void HandleArgs(string[] args)
        {
            //parse the command line arguments
            var parser = new CommandLineParser();
            parser.ParseArgs(args);
            _commandLineExecutor.ExecuteCommands(parser);
        }
    }
}
