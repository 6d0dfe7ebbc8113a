/*
 * Shared logging defaults: Warning as the default level, plus the fixed list of selectable levels
 * with localized labels, ordered from Off through Verbose.
 */
using System.Collections.Generic;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Logging
{
    public static class LoggingDefaults
    {
        public static LoggingLevel LoggingLevelDefault => LoggingLevel.Warning;

        /// <summary>
        /// Built once on first use of the class, so the labels keep the resource text of the
        /// culture active at that moment.
        /// </summary>
        public static IEnumerable<LoggingLevelOption> AvailableLoggingLevels { get; } = new List<LoggingLevelOption>
        {
            new LoggingLevelOption(LoggingLevel.Off, Resources.IDS_Logging_Level_Off),
            new LoggingLevelOption(LoggingLevel.Error, Resources.IDS_Logging_Level_Error),
            new LoggingLevelOption(LoggingLevel.Warning, Resources.IDS_Logging_Level_Warning),
            new LoggingLevelOption(LoggingLevel.Information, Resources.IDS_Logging_Level_Information),
            new LoggingLevelOption(LoggingLevel.Verbose, Resources.IDS_Logging_Level_Verbose)
        };
    }
}
