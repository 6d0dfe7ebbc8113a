/*
 * Actions for a file given on the command line; None comes first, so it is the zero default.
 */
namespace WPFCommonFiles.CommandLine
{
    public enum CommandLineImportFileAction
    {
        None,

        AddToMediaBin,
        AddToMediaBinAndTimelineIfEmpty,
        Produce,
        Bridge,
    }
}
