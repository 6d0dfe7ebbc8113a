/*
 * Stores parsed command-line commands as a map from name to argument. A command given without an
 * argument maps to null.
 */
using System.Collections.Generic;

namespace CamtasiaRecorder.CommandLine;

public class CommandLineParameters
{
    public void AddCommand(string commandLineIdentifier)
    {
        // Adding an existing command again resets its argument to null.
        _commands[commandLineIdentifier] = null;
    }

    public void AddCommandArgument(string commandLineIdentifier, string argument)
    {
        _commands[commandLineIdentifier] = argument;
    }

    public bool HasCommand(string commandLineIdentifier)
    {
        return _commands.ContainsKey(commandLineIdentifier);
    }

    public string CommandValue(string commandLineIdentifier)
    {
        // Returns null both for an absent command and for one given without an argument; use
        // HasCommand to tell the two apart.
        return HasCommand(commandLineIdentifier) ? _commands[commandLineIdentifier] : null;
    }

    /// <summary>
    /// Count of commands in the command dictionary
    /// </summary>
    public int CommandCount => _commands.Count;

    private readonly Dictionary<string, string> _commands = new Dictionary<string, string>();
}
