/*
 * Applies the logging level from the editor's general configuration to the shared trace log. The
 * constructor subscribes to PreferencesUpdatedEvent, and the settings are reapplied on every
 * publish. UpdateLoggingSettings can also be called directly. The chosen level sets both the trace
 * source switch and the listener filter.
 */
using Prism.Events;
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using ObsaDex.Logging;
using System.Diagnostics;

namespace WPFCommonFiles.Logging
{
    public class TraceLoggingModifier : ITraceLoggingModifier
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IEditorConfig _editorConfig;

        public TraceLoggingModifier(IEventAggregator eventAggregator,
                                    IEditorConfig editorConfig)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));

            // The constructor only subscribes; nothing is applied until the event is published or
            // the method is called.
            _eventAggregator.GetEvent<PreferencesUpdatedEvent>().Subscribe(UpdateLoggingSettings);
        }

        public void UpdateLoggingSettings()
        {
            var sourceLevel = LoggingLevelToTraceSourceLevel(_editorConfig.GeneralConfig.LoggingLevel);
            // Both the source switch and the listener filter use the same threshold; for example,
            // Warning lets warnings, errors and critical messages through.
            Log.Instance.TraceSource.Switch.Level = sourceLevel;
            Log.Instance.TraceListener.Filter = new EventTypeFilter(sourceLevel);
        }

        private static SourceLevels LoggingLevelToTraceSourceLevel(LoggingLevel loggingLevel)
        {
            switch (loggingLevel)
            {
                case LoggingLevel.Off:
                    return SourceLevels.Off;
                case LoggingLevel.Error:
                    return SourceLevels.Error;
                case LoggingLevel.Warning:
                    return SourceLevels.Warning;
                case LoggingLevel.Information:
                    return SourceLevels.Information;
                case LoggingLevel.Verbose:
                    return SourceLevels.Verbose;
                // Any unlisted value falls back to Information, not to the Warning default in
                // LoggingDefaults.
                default:
                    return SourceLevels.Information;
            }
        }
    }
}
