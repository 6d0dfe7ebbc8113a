/*
 * Turns an argument array into CommandLineParameters. Arguments that start with / or - are
 * options, kept only when they match a known identifier. Any other argument becomes the value of
 * the most recently matched option.
 */
using System;
using NeverTranslateNS;
using WPFSharedFiles.CommandLine;

namespace CamtasiaRecorder.CommandLine;

public class RecorderCommandLineParser
{
    public CommandLineParameters Commands { get; set; }

    public void ParseArgs(string[] args)
    {
        // Commands is replaced before the empty check, so an empty array still leaves an empty,
        // non-null result.
        Commands = new CommandLineParameters();

        if (args.Length == 0) return;

        foreach (var arg in args)
        {
            if (IsCommandOption(arg))
            {
                HandleCommandOption(arg);
            }
            else
            {
                HandleCommandArgument(arg);
            }
        }
    }

    private static bool IsCommandOption(string arg)
    {
        return arg.StartsWith(NeverTranslateClass.NeverTranslate("/")) ||
               arg.StartsWith(NeverTranslateClass.NeverTranslate("-"));
    }

    private void HandleCommandOption(string arg)
    {
        // Strips any mix of leading dashes, slashes and quotes; for example, --Record gives
        // Record. An unrecognised name is dropped, and the previously matched option remains the
        // target for values that follow.
        string commandWithoutIdentifier = arg.TrimStart('-', '/', '"');

        string matchedCommand = RecorderCommandLineIdentifiers.ValidIdentifier(commandWithoutIdentifier);
        if (matchedCommand != null)
        {
            Commands.AddCommand(matchedCommand);
            _currentCommandIdentifier = matchedCommand;
        }
    }

    private void HandleCommandArgument(string arg)
    {
        // Quotes are trimmed from both ends. A value that comes before any recognised option is
        // discarded, and a second value for the same option overwrites the first.
        string argument = arg.TrimStart('"');
        argument = argument.TrimEnd('"');

        if (_currentCommandIdentifier != null)
        {
            Commands.AddCommandArgument(_currentCommandIdentifier, argument);
        }
    }

    private string _currentCommandIdentifier;
}
