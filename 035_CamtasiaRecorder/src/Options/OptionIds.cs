namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Ids of the recorder options; each is also the registry value the option is kept under.
    /// </summary>
    public static class OptionIds
    {
        public const string DefaultOutputFolder = nameof(DefaultOutputFolder);
        public const string TemporaryStorageFolder = nameof(TemporaryStorageFolder);
        public const string RecordingSavePreference = nameof(RecordingSavePreference);
        public const string OpenEditorOnStop = nameof(OpenEditorOnStop);
        public const string ExitRecorderOnStop = nameof(ExitRecorderOnStop);
        public const string MirrorCamera = nameof(MirrorCamera);
        public const string RecordPauseResumeShortcut = nameof(RecordPauseResumeShortcut);
        public const string StopShortcut = nameof(StopShortcut);
        public const string AddMarkerShortcut = nameof(AddMarkerShortcut);
    }
}
