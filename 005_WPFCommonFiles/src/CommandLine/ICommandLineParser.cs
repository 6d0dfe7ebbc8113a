/*
 * Contract for the parsed command-line settings, plus parsing into them, checking whether any were
 * set, and copying them from another instance.
 */
namespace WPFCommonFiles.CommandLine
{
    public interface ICommandLineParser
    {
        string FileName { get; set; }
        bool FromRecorder { get; set; }
        bool Produce { get; set; }
        bool PowerPointImport { get; set; }
        string Flag { get; set; }
        string ScriptCommand { get; set; }
        bool ExitOnScriptCompletion { get; set; }
        string ScriptLogFile { get; set; }
        bool Any();
        void AssignFrom(ICommandLineParser rhs);
        void ParseArgs(string[] args);
    }
}
