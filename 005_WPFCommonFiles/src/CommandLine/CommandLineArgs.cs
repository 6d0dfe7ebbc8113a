/*
 * Carries the values taken from the command line; Any reports whether at least one of the file
 * name, protocol, script command or script log file holds non-blank text.
 */
using System;

namespace WPFCommonFiles.CommandLine
{
    public class CommandLineArgs
    {
        public string FileName { get; set; } = string.Empty;
        public CommandLineAction CommandLineAction { get; set; }
        public string Protocol { get; set; } = string.Empty;
        public string ScriptCommand { get; set; } = string.Empty;
        public string SavePath { get; set; } = string.Empty;
        public string ScriptLogFile { get; set; } = string.Empty;
        public bool ExitOnScriptCompletion { get; set; }
        public bool ShowJobsToBeDoneSurvey { get; set; }

        /// <summary>
        /// SavePath, the action and the two flags are not checked, so args with only those set
        /// count as empty.
        /// </summary>
        public bool Any()
        {
            return !String.IsNullOrWhiteSpace(FileName) || !String.IsNullOrWhiteSpace(Protocol) || !String.IsNullOrWhiteSpace(ScriptCommand) || !String.IsNullOrWhiteSpace(ScriptLogFile);
        }
    }
}
