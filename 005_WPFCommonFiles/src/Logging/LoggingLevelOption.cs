/*
 * Immutable pairing of a logging level with the text shown for it in a selection list.
 */
namespace WPFCommonFiles.Logging
{
    public class LoggingLevelOption
    {
        public LoggingLevelOption(LoggingLevel level, string displayString)
        {
            Level = level;
            DisplayString = displayString;
        }

        public LoggingLevel Level { get; }
        public string DisplayString { get; }
    }
}
